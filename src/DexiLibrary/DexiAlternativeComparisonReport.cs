/*
 * Builds a report that compares one main alternative with other selected alternatives, attribute
 * by attribute. The other alternatives are split into column groups, and each group gets its own
 * section and table. For each group, MakeReport first fills fDeepComparisons when DeepCompare is
 * on, then writes the columns and head row, then walks each rooted attribute tree recursively
 * through TabAtt. Because TabAtt reads fDeepComparisons by column position, MakeComparisons must
 * run for the same column array before the rows are written.
 */
using System;
using System.Collections.Generic;
using DexiUtils;

namespace DexiLibrary {
	public class DexiAlternativeComparisonReport : DexiReport {

		/// <summary>
		/// Holds one dictionary per column of the current group, in the same order as that group's
		/// column array. It is null when DeepCompare is off.
		/// </summary>
		private List<Dictionary<DexiAttribute,DeepComparison>> fDeepComparisons;
		
		protected override String GetReportType() {
			return "COMPARE";
		}
		
		protected void TabColumns(DexiUtils.RptTable aTable, Int32[] aColumns) {
			aTable.AddColumn("Attribute");
			aTable.AddColumn("Main alternative");
			// A null column array counts as zero columns. The captions number columns by their
			// position in the group, not by alternative index.
			for (int I = 0; I < (aColumns == null ? 0 : aColumns.Length); I++) {
				aTable.AddColumn($"Alternative {I}");
			}
		}

		protected void TabHead(DexiUtils.RptTable aTable, Int32[] aColumns) {
			DexiUtils.RptRow lRow = aTable.NewRow();
			lRow.Liner(1);
			lRow.NewCell().Wr("Attribute",FormatTableHead);
			lRow.NewCell().Wr(Model[Parameters.Alternative].Name,FormatTableHead);
			for (int I = 0; I < (aColumns == null ? 0 : aColumns.Length); I++) {
				lRow.NewCell().Wr(Model[aColumns[I]].Name,FormatTableHead);
			}
			lRow.EndLiner();
		}
		
		protected void TabAtt(DexiUtils.RptTable aTable, Int32[] aColumns, DexiAttribute aAtt) {
			// An unselected attribute gets no row, but the loop below still walks its inputs, so
			// selected descendants still appear.
			if (aAtt != null && Parameters.IsSelected(aAtt)) { 
				DexiUtils.RptRow lRow; DexiUtils.RptCell lCell; DexiValue lVal;
				lRow = aTable.NewRow();
				lCell = lRow.NewCell();
				WrTreeAttribute(lCell,aAtt, true, true);
				lCell = lRow.NewCell();
				lVal = Model[Parameters.Alternative,aAtt];
				lCell.Wr(fScaleStrings.ValueOnScaleComposite(lVal,aAtt?.Scale));
				for (int I = 0; I < (aColumns == null ? 0 : aColumns.Length); I++) {
					lCell = lRow.NewCell();
					if (Parameters.DeepCompare) {
						// The comparison text goes first in the cell, and the differing value, if
						// any, follows it in the same cell.
						DeepComparison lC = fDeepComparisons[I][aAtt] ?? default(DeepComparison);
						lCell.Wr(CompareString(lC));
					}
					Int32 lInt = aColumns[I];
					DexiValue lVal2 = Model[lInt,aAtt];
					// Values on discrete scales, or with no scale, are compared in normalized
					// form; other scales compare original values.
					PrefCompare lCmp = DexiScale.MetaClass.Instance.CompareValues(lVal,lVal2,aAtt?.Scale,(aAtt?.Scale == null || aAtt.Scale.IsDiscrete ? DexiValueMethod.dvmNormalized : DexiValueMethod.dvmOriginal));
					// Equal values leave the value out, so only differences show. For example,
					// main "high" against "high" leaves the cell blank apart from any comparison
					// text, while "low" is written.
					if (lCmp != PrefCompare.Equal) {
						lCell.Wr(fScaleStrings.ValueOnScaleComposite(lVal2,aAtt?.Scale));
					}
				}
			}
			// Depth-first recursion in input order keeps the rows in tree order beneath each
			// attribute.
			for (int I = 0; I < aAtt.InpCount; I++) {
				TabAtt(aTable,aColumns,aAtt[I]);
			}
		}
		
		/// <summary>
		/// The main alternative against the other one as an operator ("&lt;": the main one is worse,
		/// "=", "&gt;", "?" incomparable), followed in parentheses by the comparison of the
		/// attributes below when that differs. Empty when all is equal or nothing was compared.
		/// </summary>
		protected String CompareString(DeepComparison aComparison) {
			String Op(PrefCompare aCmp) => aCmp == PrefCompare.Equal ? "=" : aCmp == PrefCompare.Lower ? "<" : aCmp == PrefCompare.Greater ? ">" : "?";
			if (aComparison == null || (aComparison.Here == PrefCompare.Equal && aComparison.Below == PrefCompare.Equal)) return "";
			// Here=Lower with Below=Greater gives "<(>) ", while Here=Greater with Below=Greater
			// gives "> ". The trailing space separates the text from the value written after it.
			return Op(aComparison.Here) + (aComparison.Below != aComparison.Here ? "(" + Op(aComparison.Below) + ")" : "") + " ";
		}

		protected void MakeComparisons(Int32[] aColumns) {
			// The field is reset first, so dictionaries from a previous group are never read.
			fDeepComparisons = null;
			if (!Parameters.DeepCompare) {
				return;
			}
			fDeepComparisons = new List<Dictionary<DexiAttribute,DeepComparison>>();
			for (int I = 0; I < (aColumns == null ? 0 : aColumns.Length); I++) {
				var lDict = Model.DeepCompare(Model[Parameters.Alternative],Model[aColumns[I]]);
				fDeepComparisons.Add(lDict);
			}
		}
		
		public override void MakeReport(Boolean aClear = true)  {
			BeginReport(aClear);
			Int32[] lSels = PrepareColumns(Parameters.SelectedColumns,Alternative);
			// The limit is one less than MaxColumns, which leaves room for the main alternative's
			// column.
			List<Int32[]> lBreaks = DexiReport.BreakColumns(lSels,Parameters.MaxColumns-1);
			if (lBreaks == null || lBreaks.Count == 0) { return; }
			if (lBreaks != null) foreach (Int32[] lColumns in lBreaks) {
				// This must come before the TabAtt calls, which index fDeepComparisons by the
				// columns of this group.
				MakeComparisons(lColumns);
				String Title = "Compare alternatives";
				DexiUtils.RptSection lSection = Report.NewSection(Title, Report.SectionBreak);
				lSection.NewLine().Wr(Title,FormatSection);
				lSection.NewLine();
				DexiUtils.RptTable lTable = lSection.NewTable(Title);
				TabColumns(lTable,lColumns);
				TabHead(lTable,lColumns);
				List<DexiAttribute> lAtts = Rooted(Root);
				if (lAtts != null) foreach(DexiAttribute lAtt in lAtts) {
					TabAtt(lTable,lColumns,lAtt);
				}	
				lSection.NewLine();
			}
		}
		/// <summary>
		/// Reads and writes the shared Parameters object, so setting it affects any later report
		/// built with the same parameters.
		/// </summary>
		public DexiAttribute Root {
			get {
				return Parameters.Root;
			}
			set {
				Parameters.Root = value;
			}
		}
		public Int32 Alternative {
			get {
				return Parameters.Alternative;
			}
			set {
				Parameters.Alternative = value;
			}
		}
		public DexiAlternativeComparisonReport(DexiReportParameters aParameters, DexiReportFormat aFormat= null): 
			base(aParameters,aFormat) { }
		
		public DexiAlternativeComparisonReport(String aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null): 
			base(aTitle,aParameters,aFormat) { }
	}
}
