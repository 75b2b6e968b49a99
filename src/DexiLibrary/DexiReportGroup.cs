/*
 * Holds an ordered list of child reports and combines their output. MakeReport first drops
 * children that no longer adapt to the model's current attributes. It then rebuilds each selected
 * child and appends that child's report elements to this report. Format changes and alternative
 * edits (add, delete, move, exchange) are passed on to every child or to its parameters. For undo,
 * snapshots copy the list itself while the child report objects are shared, and the children are
 * collected recursively as undoable objects.
 */
using System.Collections.Generic;
using System.Linq;

namespace DexiLibrary;

public class DexiReportGroup : DexiReport {

	/// <summary>
	/// Stays null until the first AddReport; the count, lookup and alternative methods treat null
	/// as an empty group.
	/// </summary>
	private List<DexiReport> fReports;

	#region Inside

	protected override string GetReportType() {
		return "REPORTS";
	}

	/// <summary>
	/// Pushes the new format to every child so they render alike; AddReport and InsertReport do the
	/// same for new children.
	/// </summary>
	protected override void SetFormat(DexiReportFormat aFormat) {
		base.SetFormat(aFormat);
		for (int i = 0; i <= this.RptCount-1; i++)
			this[i].Format = aFormat;
	}

	protected int GetRptCount() {
		int results = fReports != null ? fReports.Count : 0;
		return results;
	}

	/// <summary>
	/// A bad index throws from the list indexer.
	/// </summary>
	protected DexiReport GetReport(int aIdx) {
		DexiReport results = this.fReports[aIdx];
		return results;
	}

	#endregion
	
	#region Interface

	public int RptCount { 
		get { return this.GetRptCount(); }
	}

	/// <summary>
	/// Gives the indexer the name "Report" for languages that access it as a named indexed
	/// property.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Report")]
	public DexiReport this[int aIdx] { 
		get { return this.GetReport(aIdx); }
	}

	/// <summary>
	/// Exposes the live list, which may be null; edits made through it skip the format assignment
	/// and the Modified flag.
	/// </summary>
	public List<DexiReport> Reports { 
		get { return this.fReports; }
	}


	public int ReportIndex(DexiReport aRpt) {
		int results = fReports != null ? fReports.IndexOf(aRpt) : -1;
		return results;
	}

	public void AddReport(DexiReport aRpt) {
		if (this.fReports == null)
			this.fReports = new List<DexiReport>();
		this.fReports.Add(aRpt);
		aRpt.Format = this.Format;
		this.Model.Modified = true;
	}

	public void InsertReport(int aIdx, DexiReport aRpt) {
		// An index outside 0..count-1 appends instead, for example index 3 with 3 reports, or any
		// negative index.
		if ((aIdx >= 0) && (aIdx < this.RptCount)) {
			this.fReports.Insert(aIdx, aRpt);
			aRpt.Format = this.Format;
			this.Model.Modified = true;
		}
		else
			this.AddReport(aRpt);
	}

	/// <summary>
	/// The model is marked modified even when nothing was removed or the list is null.
	/// </summary>
	public void RemoveReport(DexiReport aRpt) {
		bool removed = fReports?.Remove(aRpt) ?? false;
		this.Model.Modified = true;
	}

	/// <summary>
	/// Throws on an index out of range, or when the list is null.
	/// </summary>
	public DexiReport RemoveReport(int aIdx) {
		DexiReport removed = this.fReports[aIdx];
		this.fReports.RemoveAt(aIdx);
		this.Model.Modified = true;
		return removed;
	}

	public void MoveReport(int aFrom, int aTo) {
		DexiUtils.Utils.MoveList<DexiReport>(fReports, aFrom, aTo);
		this.Model.Modified = true;
	}

	public void MoveReport(DexiReport aRpt, int aTo) {
		int index = this.ReportIndex(aRpt);
		this.MoveReport(index, aTo);
	}

	public void MoveReportPrev(DexiReport aRpt) {
		int index = this.ReportIndex(aRpt);
		this.MoveReportPrev(index);
	}

	public void MoveReportPrev(int aIdx) {
		this.MoveReport(aIdx, aIdx-1);
	}

	public void MoveReportNext(DexiReport aRpt) {
		int index = this.ReportIndex(aRpt);
		this.MoveReportNext(index);
	}

	public void MoveReportNext(int aIdx) {
		this.MoveReport(aIdx, aIdx+1);
	}

	public void AddAlternative(int aAlt) {
		if (fReports != null)
			foreach (DexiReport report in fReports)
				if (report.Parameters != null)
					report.Parameters.AddAlternative(aAlt);
	}

	/// <summary>
	/// Children whose main Alternative is the deleted one are removed, and the others update their
	/// references through their parameters. The removals are collected first because removing
	/// inside the foreach would break the enumeration.
	/// </summary>
	public void DeleteAlternative(int aAlt) {
		List<DexiReport> toDelete = new List<DexiReport>();
		if (fReports != null) {
			foreach (DexiReport report in fReports)
				if (report.Parameters != null)
					if (report.Parameters.Alternative == aAlt)
						toDelete.Add(report);
					else
						report.Parameters.DeleteAlternative(aAlt);
		}
		if (toDelete != null)
			foreach (DexiReport report in toDelete)
				fReports.Remove(report);

	}

	public void MoveAlternative(int aFrom, int aTo) {
		if (fReports != null)
			foreach (DexiReport report in fReports)
				if (report.Parameters != null)
					report.Parameters.MoveAlternative(aFrom, aTo);
	}

	public void MoveAlternativePrev(int aAlt) {
		if (fReports != null)
			foreach (DexiReport report in fReports)
				if (report.Parameters != null)
					report.Parameters.MoveAlternativePrev(aAlt);
	}

	public void MoveAlternativeNext(int aAlt) {
		if (fReports != null)
			foreach (DexiReport report in fReports)
				if (report.Parameters != null)
					report.Parameters.MoveAlternativeNext(aAlt);
	}

	public void ExchangeAlternatives(int aIdx1, int aIdx2) {
		if (fReports != null)
			foreach (DexiReport report in fReports)
				if (report.Parameters != null)
					report.Parameters.ExchangeAlternatives(aIdx1, aIdx2);
	}

	/// <summary>
	/// Children for which AdaptToAttributes fails on the model root's current inputs are dropped,
	/// again after the loop so the enumeration stays valid.
	/// </summary>
	public void UpdateAttributeSelection() {
		DexiList<DexiAttribute> atts = this.Model.Root.CollectInputs(true);
		List<DexiReport> toDelete = new List<DexiReport>();
		if (fReports != null) {
			foreach (DexiReport report in fReports) {
				if (!report.AdaptToAttributes(atts)) {
					toDelete.Add(report);
				}
			}
		}
		if (toDelete != null)
			foreach (DexiReport report in toDelete)
				fReports.Remove(report);
	}

	public override void SettingsChanged() {
		base.SettingsChanged();
		if (fReports != null)
			foreach (DexiReport report in fReports)
				report.SettingsChanged();
	}

	public override void MakeReport(bool aClear = true) {
		// Runs before rendering so that children which no longer fit the model are removed and
		// produce no output.
		this.UpdateAttributeSelection();
		this.BeginReport(aClear);
		if (fReports != null)
			foreach (var report in fReports) {
				if (report.Selected) {
					// Each selected child is rebuilt with clearing, and its elements are then
					// appended in list order; unselected children add nothing.
					report.MakeReport(true);
					var elements = report.Report.Elements;
					if (elements != null)
						foreach (var element in elements) {
							this.Report.Add(element);
						}
				}
			}
	}


	public override void CollectUndoableObjects(List<DexiUtils.IUndoable> aList) {
		base.CollectUndoableObjects(aList);
		DexiUtils.UndoUtils.IncludeRecursive(aList, fReports);
	}

	public override bool EqualStateAs(DexiUtils.IUndoable aObj) {
		if (!(aObj is DexiReportGroup obj))
			return false;
		// The type is checked before identity, so a non-group argument returns false even in that
		// case.
		if (aObj == this)
			return true;
		if (!base.EqualStateAs(obj))
			return false;
		bool results = DexiUtils.Utils.EqualLists(obj.fReports, fReports);
		return results;
	}

	public override DexiUtils.IUndoable GetUndoState() {
		// The snapshot is a new group made through the factory with the same type and parameters
		// and a new format built from the current one. ToList copies the list so later edits here
		// don't change the snapshot.
		var result = (DexiReportGroup)DexiReport.NewReport(this.ReportType, this.Parameters, this.ChartParameters, new DexiReportFormat(this.Format));
		result.Title = this.Title;
		result.fReports = fReports != null ? fReports.ToList() : null;
		return result;
	}

	public override void SetUndoState(DexiUtils.IUndoable aState) {
		base.SetUndoState(aState);
		var state = (DexiReportGroup)aState;
		// A fresh copy of the saved list is restored, so later edits don't change the stored
		// state.
		fReports = state.Reports != null ? state.fReports.ToList() : null;
	}

	#endregion

	#region Construction
	public DexiReportGroup(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat) {
		
	}

	public DexiReportGroup(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat) {
	}

	#endregion
}
