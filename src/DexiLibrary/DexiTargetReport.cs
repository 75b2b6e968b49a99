/*
 * Runs a target analysis: a DexiGenerator starts from a copy of the chosen alternative and
 * searches in the direction given by the Improve flag. Selected aggregate attributes are passed to
 * it as pruned, and unselected non-aggregate attributes are passed as constants. The results in
 * fGenerated are shown in one or more tables, each with an attribute column, the main alternative
 * and a group of generated alternatives. Generate has to run before the table methods, which read
 * fGenerated, fConstants and fPruned.
 */
using System;
using System.Collections.Generic;

namespace DexiLibrary;

public class DexiTargetReport : DexiReport {

	/// <summary>
	/// Counts the candidates checked in the current run; Generate resets it to zero before each
	/// search.
	/// </summary>
	private long fEmitCount;
	private DexiList<DexiAttribute> fPruned;
	private DexiList<DexiAttribute> fConstants;
	private DexiAlternatives fGenerated;

	#region Inside
	
	protected override string GetReportType() {
		return "TARGET";
	}

	protected override bool GetNeedsRoot() {
		return true;
	}

	/// <summary>
	/// The generator calls this for each candidate, and once the count passes MaxGenerate it
	/// returns Terminate; for example, with MaxGenerate 100 the 101st call stops the search.
	/// </summary>
	protected DexiGenCheck OnEmitCheck(int[] aAssignment, List<int[]> aFound) {
		this.fEmitCount++;
		return this.fEmitCount > this.Parameters.MaxGenerate ?  DexiGenCheck.Terminate : DexiGenCheck.Proceed;
	}

	/// <summary>
	/// Rebuilt on every run. A selected aggregate attribute is pruned, and an unselected
	/// non-aggregate attribute is a constant together with its link. Unselected aggregates and
	/// selected non-aggregates go in neither list.
	/// </summary>
	protected void PrepareAttributeLists() {
		fPruned = new DexiList<DexiAttribute>();
		fConstants = new DexiList<DexiAttribute>();
		DexiList<DexiAttribute> inputs = this.Parameters.Root.CollectInputs();
		if (inputs != null) {
			foreach (DexiAttribute att in inputs) {
				if (att.IsAggregate) {
					if (this.Parameters.IsSelected(att)) { 
						fPruned.Add(att);
					}
				}
				else if (!this.Parameters.IsSelected(att)) { 
					fConstants.Add(att);
					if (att.Link != null) {
						fConstants.Add(att.Link);
					}
				}
			}
		}
	}


	protected DexiAlternatives Generate() {
		this.PrepareAttributeLists();
		DexiGenerator generator = new DexiGenerator(this.Root, fPruned);
		// The search starts from Copy() of the chosen alternative, not from the model's own
		// object.
		generator.Alternative = this.Model[this.Parameters.Alternative].Copy();
		generator.Constants = fConstants;
		generator.Unidirectional = this.Parameters.Unidirectional;
		generator.MaxSteps = this.Parameters.MaxSteps;
		generator.OnEmitCheck = this.OnEmitCheck;
		// The reset comes before the search so that MaxGenerate limits each run separately.
		fEmitCount = 0;
		fGenerated = !this.Parameters.Improve ? generator.Degrade() : generator.Improve();
		return default;
	}


	protected void TabColumns(DexiUtils.RptTable aTable, int[] aColumns) {
		aTable.AddColumn("Attribute");
		aTable.AddColumn("Main alternative");
		foreach (var i in aColumns) {
			aTable.AddColumn($"Alternative {i}");
		}
	}


	protected void TabHead(DexiUtils.RptTable aTable, int[] aColumns) {
		DexiUtils.RptRow row = aTable.NewRow();
		row.Liner(1);
		row.NewCell().Wr("Attribute", this.FormatTableHead);
		row.NewCell().Wr(this.Model[this.Parameters.Alternative].Name, this.FormatTableHead);
		foreach (var i in aColumns) {
			// Headings number the results from 1, so the alternative at index 0 is labelled "1".
			row.NewCell().Wr(DexiUtils.Utils.IntToStr(i + 1), this.FormatTableHead);
		}
		row.EndLiner();
	}


	protected void TabAtt(DexiUtils.RptTable aTable, int[] aColumns, DexiAttribute aAtt) {
		// Values and the scale come from the link target, while the tree label and the recursion
		// use aAtt itself.
		DexiAttribute att = aAtt.IsLinked ? aAtt.Link : aAtt;
		DexiUtils.RptRow row = aTable.NewRow();
		DexiUtils.RptCell cell = row.NewCell();
		this.WrTreeAttribute(cell, aAtt, true, true);
		cell = row.NewCell();
		DexiValue curValue = this.Model[this.Parameters.Alternative, att];
		cell.Wr(fScaleStrings.ValueOnScaleComposite(curValue, att?.Scale));
		foreach (var i in aColumns) {
			cell = row.NewCell();
			DexiValue value = fGenerated[i, att];
			// An unchanged value leaves the cell blank, or shows "." for a constant so a fixed
			// attribute stands out; a changed value is written out.
			if (DexiValue.ValuesAreEqual(curValue, value)) {
				if (fConstants.Contains(att))
					cell.Wr(".");
			}
			else
				cell.Wr(fScaleStrings.ValueOnScaleComposite(value, att?.Scale));
		}
		// The recursion stops at pruned attributes, so their subtrees are not listed.
		if (!fPruned.Contains(aAtt)) {
			for (int i = 0; i <= (aAtt?.InpCount ?? 0)-1; i++)
				this.TabAtt(aTable, aColumns, aAtt[i]);
		}
	}

	#endregion

	#region Interface

	public static bool ValidAttribute(DexiAttribute aAtt) {
		return aAtt?.Scale != null && aAtt.Scale.IsDiscrete && aAtt.Scale.Count >= 2;
	}

	public DexiAttribute Root { 
		get { return this.Parameters?.Root; } 
		set { this.Parameters.Root = value; }
	}

	public override void MakeReport(bool aClear = true) {
		this.BeginReport(aClear);
		this.Generate();
		string sectionTitle = "Target analysis";
		DexiUtils.RptSection section = this.Report.NewSection(sectionTitle, this.Report.SectionBreak);
		section.NewLine().Wr(sectionTitle, this.FormatSection);
		section.NewLine();
		// A null result and an empty result both give "No results found".
		if ((fGenerated?.AltCount ?? 0) == 0)
			section.NewLine().Wr("No results found");
		else {
			int found = fGenerated.AltCount;
			// At most MaxShow results are shown; for example, 12 found with MaxShow 10 gives 10
			// indices.
			int[] range = DexiUtils.Utils.RangeArray(Math.Min(found, this.Parameters.MaxShow));
			// MaxColumns-1 is used as the group size because the main-alternative column takes one
			// of the columns in every table.
			List<int[]> columnsLists = BreakColumns(range, this.Parameters.MaxColumns-1);
			if (columnsLists != null)
				foreach (int[] columns in columnsLists) {
					DexiUtils.RptTable table = section.NewTable(sectionTitle);
					this.TabColumns(table, columns);
					this.TabHead(table, columns);
					this.TabAtt(table, columns, this.Root);
					section.NewLine();
				}
		}
	}


	#endregion

	#region Construction
	public DexiTargetReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat) {
		
	}

	public DexiTargetReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat) {
	}

	#endregion
}
