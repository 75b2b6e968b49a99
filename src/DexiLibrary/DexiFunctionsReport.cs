/*
 * Produces a single table with one row for each attribute of the rooted trees, showing figures
 * from that attribute's function. The columns are the item ratio, the defined and determined
 * percentages, an optional status column and the value distribution. TabColumns, TabHead and
 * TabAtt all check FncStatus, so the number of cells in each row matches the columns. TabAtt
 * writes a row and then recurses into the attribute's inputs.
 */
using System;
using System.Collections.Generic;
using DexiUtils;

namespace DexiLibrary {
	public class DexiFunctionsReport : DexiReport {

		protected override String GetReportType() {
			return "FUNCTIONS";
		}
		
		protected void TabColumns(DexiUtils.RptTable aTable) {
			aTable.AddColumn("Attribute");
			aTable.AddColumn("Items");
			aTable.AddColumn("Defined");
			aTable.AddColumn("Determined");
			// The same FncStatus test appears in TabHead and TabAtt, and the three must stay in
			// step or the cells will shift.
			if (Parameters.FncStatus){
				aTable.AddColumn("Status");
			}
			aTable.AddColumn("Values");
		}

		protected void TabHead(DexiUtils.RptTable aTable) {
			DexiUtils.RptRow lRow = aTable.NewRow();
			lRow.Liner(1);
			lRow.NewCell().Wr("Attribute",FormatTableHead);
			lRow.NewCell().Wr("Items",FormatTableHead).HIntAlign = DexiUtils.RptAlign.Last;
			lRow.NewCell().Wr("Defined",FormatTableHead).HIntAlign = DexiUtils.RptAlign.Last;
			lRow.NewCell().Wr("Determined",FormatTableHead).HIntAlign = DexiUtils.RptAlign.Last;
			if (Parameters.FncStatus) {
				lRow.NewCell().Wr("Status",FormatTableHead);
			}
			lRow.NewCell().Wr("Values",FormatTableHead);
			lRow.EndLiner();
		}
		
		protected void TabAtt(DexiUtils.RptTable aTable, DexiAttribute aAtt) {
			DexiUtils.RptRow lRow = aTable.NewRow();
			DexiUtils.RptCell lCell = lRow.NewCell();
			WrTreeAttribute(lCell,aAtt, true, true);
			if (aAtt?.Funct == null) {
				// The model root and non-aggregate attributes get one empty cell. An aggregate
				// attribute with no function gets a single cell spanning every column except
				// Attribute.
				if (aAtt == Model.Root || !aAtt.IsAggregate) {
					lRow.NewCell().NewLine().Wr("");
				}
				else {
					lRow.NewMultiCell(aTable.ColCount-1).Wr("Undefined function").HIntAlign = DexiUtils.RptAlign.Middle;
				}
			}
			else {
				DexiFunction lFunc = aAtt.Funct;
				// Revision is run before any of the figures below are read.
				lFunc.ReviseFunction(true);
				lCell = lRow.NewCell();
				lCell.Wr(lFunc.ItemRatio);
				lCell.HIntAlign = DexiUtils.RptAlign.Last;
				// Defined and Determined are fractions that WrPercent turns into percentages.
				WrPercent(lRow,lFunc.Defined);
				WrPercent(lRow,lFunc.Determined);
				if (Parameters.FncStatus){
					lRow.NewCell().Wr(lFunc.FunctStatus);
				}
				lRow.NewCell().Wr(lFunc.FunctClassDistr);
			}
			// Inputs are visited even when this attribute has no function.
			for (int I = 0; I < aAtt.InpCount; I++) {
				TabAtt(aTable,aAtt[I]);
			}
		}
		
		public override void MakeReport(Boolean aClear = true) {
			BeginReport(aClear);
			String Title = "Function information";
			DexiUtils.RptSection lSection = Report.NewSection(Title, Report.SectionBreak);
			lSection.NewLine().Wr(Title,FormatSection);
			lSection.NewLine();
			DexiUtils.RptTable lTable = lSection.NewTable(Title);
			TabColumns(lTable);
			TabHead(lTable);
			List<DexiAttribute> lAtts = Rooted(Root);
			if (lAtts != null) foreach(DexiAttribute lAtt in lAtts) {
				TabAtt(lTable,lAtt);
			}	
			lSection.NewLine();
		}

		public DexiAttribute Root {
			// The getter tolerates null Parameters, but the setter needs Parameters to exist.
			get => Parameters?.Root;
			set => Parameters.Root = value;
		}

		public DexiFunctionsReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null): 
		base(aParameters,aFormat) { }

		public DexiFunctionsReport(String aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null): 
		base(aTitle,aParameters,aFormat) { }
			
		private void WrPercent(DexiUtils.RptRow lRow, Double aPercent) {
			DexiUtils.RptCell lCell = lRow.NewCell();
			// Scales the fraction to percent, so 0.875 becomes 87.5 before it is formatted with
			// DefDetDecimals decimals.
			lCell.Wr(DexiUtils.Utils.FltToStr(100*aPercent,Parameters.DefDetDecimals,false));
			lCell.HIntAlign = DexiUtils.RptAlign.Last;
		}
		
	}
}
