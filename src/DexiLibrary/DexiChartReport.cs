/*
 * Builds a chart report that holds its own chart parameters and writes one section whose content
 * is an image from a pluggable ChartImageMaker delegate. Setting the chart parameters also copies
 * their selection into the shared report parameters. Width, height and auto-scale are passed
 * through to the delegate and to the writer. Copy carries these settings onto the duplicate that
 * the base class creates.
 */
namespace DexiLibrary;

public class DexiChartReport : DexiReport {

	DexiChartParameters fChartParameters;

	protected override DexiChartParameters GetChartParameters() {
		return fChartParameters;
	}

	protected override void SetChartParameters(DexiChartParameters aParameters) {
		// Stores a new DexiChartParameters built from the argument, and null clears it; the model
		// is marked modified in both cases.
		fChartParameters = aParameters != null ? new DexiChartParameters(aParameters) : null;
		this.Model.Modified = true;
		// The selection is copied only when parameters are present, so clearing them leaves the
		// report's current selection as it is.
		if (fChartParameters != null)
			this.Parameters.AssignSelection(fChartParameters);
	}

	#region Inside

	protected override string GetReportType() {
		return "CHART";
	}

	/// <summary>
	/// Returns false when there is no chart selection; otherwise returns true only if every
	/// selected attribute of the report parameters is still in aAttList.
	/// </summary>
	protected override bool AdaptSelectedAttributes(DexiList<DexiAttribute> aAttList) {
		if (this.ChartParameters?.SelectedAttributes == null)
			return false;
		DexiAttribute[] attsToTest = this.Parameters.SelectedAttributes.ToArray();
		foreach (DexiAttribute att in attsToTest)
			if (!aAttList.Contains(att))
				return false;
		return true;
	}


	#endregion
	
	#region Interface

	int fWidth;
	int fHeight;
	bool fAutoScale;
	ChartImageMaker fMakeImage;

	public int Width { 
		get { return fWidth; } 
		set {  fWidth = value;}
	}

	public int Height { 
		get { return fHeight; } 
		set {  fHeight = value;}
	}

	public ChartImageMaker MakeImage { 
		get { return fMakeImage; } 
		set {  fMakeImage = value;}
	}

	public bool AutoScale { 
		get { return fAutoScale; } 
		set {  fAutoScale = value;}
	}

	public override void MakeReport(bool aClear = true) {
		this.BeginReport(aClear);
		DexiUtils.RptSection section = this.Report.NewSection("Model description", this.Report.SectionBreak);
		section.NewLine().Wr("Chart Report", this.FormatSection);
		section.NewLine();
		// The delegate runs only when it is set, and both a missing delegate and a null image
		// produce the "Undefined image" text.
		DexiUtils.IRptImage image = fMakeImage == null ? null : this.MakeImage(this.Parameters.Model, this.ChartParameters, fWidth, fHeight);
		if (image != null)
			section.NewLine().Wr(image, fAutoScale, (string)null);
		else
			section.NewLine().Wr("Undefined image");
		section.NewLine();
	}


	public override DexiReport Copy() {
		DexiReport results = base.Copy();
		// A copy that is not a DexiChartReport is returned as is, without the chart settings; the
		// delegate reference is shared with the copy.
		if (!(results is DexiChartReport result))
			return results;
		result.fWidth = fWidth;
		result.fHeight = fHeight;
		result.fAutoScale = fAutoScale;
		result.fMakeImage = fMakeImage;
		return results;
	}

	#endregion

	#region Construction
	public DexiChartReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat) {
		
	}

	public DexiChartReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat) {
	}

	#endregion
}
