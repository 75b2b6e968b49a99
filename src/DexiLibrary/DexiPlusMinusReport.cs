/*
 * Builds a plus/minus table for one alternative, with one column for each step from -MinusSteps to
 * +PlusSteps. Column 0 is the alternative itself, and every other column is the alternative
 * returned by Model.PlusMinus for that step at Root. MakeReport first builds the step range and
 * the matching list of alternatives, then fills the table with TabColumns, TabHead, TabRoot and
 * TabAtt in that order. TabAtt recurses down from Root and marks with "[" or "]" the steps that go
 * one position past the ends of an attribute's scale.
 */
using System.Collections.Generic;

namespace DexiLibrary;

public class DexiPlusMinusReport : DexiReport {

	#region Inside

	protected override string GetReportType() {
		return "PLUS/MINUS";
	}

	protected override bool GetNeedsRoot() {
		return true;
	}

	protected void TabColumns(DexiUtils.RptTable aTable, int[] aRange) {
		aTable.AddColumn("Attribute");
		// A null range gives a bound of -1, so the loop does nothing.
		for (int i = 0; i <= (aRange?.Length ?? 0) - 1; i++)
			aTable.AddColumn(DexiUtils.Utils.IntToStr(aRange[i]));
	}

	protected void TabHead(DexiUtils.RptTable aTable, int[] aRange) {
		DexiUtils.RptRow row = aTable.NewRow();
		row.Liner(1);
		row.NewCell().Wr("Attribute", this.FormatTableHead);
		for (int i = 0; i <= (aRange?.Length ?? 0) - 1; i++) {
			// Headings are labelled by step, for example range {-2,-1,0,1} gives "-2", "-1", the
			// alternative's name and "+1"; negatives already carry their sign.
			if (aRange[i] == 0)
				row.NewCell().Wr(this.Model[this.Alternative].Name, this.FormatTableHead);
			else if (aRange[i] > 0)
				row.NewCell().Wr("+" + DexiUtils.Utils.IntToStr(aRange[i]), this.FormatTableHead);
			else
				row.NewCell().Wr(DexiUtils.Utils.IntToStr(aRange[i]), this.FormatTableHead);
		}
		row.EndLiner();
	}

	protected void TabRoot(DexiUtils.RptTable aTable, int[] aRange) {
		DexiUtils.RptRow row = aTable.NewRow();
		row.Liner(1);
		DexiUtils.RptCell cell = row.NewCell();
		cell.Tree(this.Root.TreeIndent());
		cell.Wr(this.Root.Name, this.AttFormat(this.Root));
		// In the root row only the step-0 column gets a value, and the other cells stay empty.
		for (int i = 0; i <= (aRange?.Length ?? 0) - 1; i++) {
			cell = row.NewCell();
			if (aRange[i] == 0) {
				cell.Wr(fScaleStrings.ValueOnScaleComposite(Model[Alternative][Root], this.Root?.Scale));
			}
		}
		row.EndLiner();
	}

	protected void TabAtt(DexiUtils.RptTable aTable, int[] aRange, List<IDexiAlternative> aColumns, DexiAttribute aAtt) {
		// A linked attribute is replaced by its link, so both its values and the recursion into
		// inputs come from the link.
		DexiAttribute att = aAtt.IsLinked ? aAtt.Link : aAtt;
		// Rows are made only for basic attributes that have a discrete scale and are selected; any
		// other attribute adds no row but is still recursed into.
		if ((att?.IsBasic == true) && att.Scale is DexiDiscreteScale scale && (this.Parameters.IsSelected(att) || this.Parameters.IsSelected(att)) ) {
			DexiUtils.RptRow row = aTable.NewRow();
			DexiUtils.RptCell cell = row.NewCell();
			DexiValue valRoot = Model[Alternative][Root];
			DexiValue valAtt = Model[Alternative][att];
			// When the attribute's value is undefined the row stays empty.
			if (DexiValue.ValueIsDefined(valAtt)) {
				WrTreeAttribute(cell, att, true, true);
				int minval = valAtt.LowInt;
				int maxval = valAtt.HighInt;
				for (int i = 0; i <= (aRange?.Length ?? 0) - 1; i++) {
					cell = row.NewCell();
					if (aRange[i] == 0) {
						cell.Wr(fScaleStrings.ValueOnScaleComposite(valAtt, scale));
					}
					else {
						DexiValue value = aColumns[i][att];
						// Scale positions run from 0 to Count-1. With LowInt 0 and step -1 the sum
						// is -1, so "[" is written, aligned last to sit against the next cell.
						// With HighInt 2 on a 3-value scale and step +1 the sum is 3, which gives
						// "]".
						if (minval + aRange[i] == -1) {
							cell.HIntAlign = DexiUtils.RptAlign.Last;
							cell.Wr("[");
						}
						else if (maxval + aRange[i] == scale.Count) {
							cell.Wr("]");
						}
						else if ((value != null) && !DexiValue.ValuesAreEqual(valRoot, value)) {
							cell.Wr(fScaleStrings.ValueOnScaleComposite(value, this.Root?.Scale));
						}
					}
				}
			}
		} 
		for (int i = 0; i <= (att?.InpCount ?? 0)-1; i++)
			this.TabAtt(aTable, aRange, aColumns, att[i]);
	}

	#endregion

	#region Interface

	/// <summary>
	/// Accepts only attributes whose scale is discrete and has at least two values.
	/// </summary>
	public static bool ValidAttribute(DexiAttribute aAtt) {
		return aAtt?.Scale != null && aAtt.Scale.IsDiscrete && aAtt.Scale.Count >= 2;
	}

	public DexiAttribute Root { 
		get { return this.Parameters.Root; } 
		set { this.Parameters.Root = value; }
	}

	public int Alternative { 
		get { return this.Parameters.Alternative; } 
		set { this.Parameters.Alternative = value; }
	}

	public override void MakeReport(bool aClear = true) {
		this.BeginReport(aClear);
		// Asks for MinusSteps + PlusSteps + 1 values starting at -MinusSteps, for example 4 values
		// starting at -2 when MinusSteps is 2 and PlusSteps is 1.
		int[] range = DexiUtils.Utils.RangeArray(this.Parameters.MinusSteps + this.Parameters.PlusSteps + 1, -this.Parameters.MinusSteps);
		List<IDexiAlternative> columns = new List<IDexiAlternative>();
		foreach (var i in range) {
			// Step 0 reuses the model's alternative. The list stays index-aligned with range, so
			// TabAtt can read aColumns[i] for step aRange[i].
			IDexiAlternative alt = i == 0 ? this.Model[this.Parameters.Alternative] : this.Model.PlusMinus(this.Parameters.Alternative, i, this.Root);
			columns.Add(alt);
		}
		string sectionTitle = "Plus/Minus analysis";
		DexiUtils.RptSection section = this.Report.NewSection(sectionTitle, this.Report.SectionBreak);
		section.NewLine().Wr(sectionTitle, this.FormatSection);
		section.NewLine();
		DexiUtils.RptTable table = section.NewTable(sectionTitle);
		this.TabColumns(table, range);
		this.TabHead(table, range);
		this.TabRoot(table, range);
		this.TabAtt(table, range, columns, this.Root);
		section.NewLine();
	}

	#endregion

	#region Construction
	public DexiPlusMinusReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat) {
		
	}

	public DexiPlusMinusReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat) {
	}

	#endregion
}
