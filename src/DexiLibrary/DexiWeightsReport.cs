/*
 * Builds one table of average weights for the attributes of a weight tree built from Root.
 * TabColumns fills three parallel lists (weight type, head text and local-or-global flag) while
 * adding table columns. TabHead writes the head row from those lists, and TabAtt reads one weight
 * per list entry from fWeights. TabColumns must therefore run before TabHead and TabAtt. When no
 * weight option is on, nothing is written after BeginReport.
 */
using System;
using System.Collections.Generic;
using DexiUtils;

namespace DexiLibrary {
	public partial class DexiWeightsReport : DexiReport {

		private DexiWeightTree fWeights;
		/// <summary>
		/// Entry i of fWeightTypes, fHeaders and fLocal describes table column i+1, the one after
		/// Attribute.
		/// </summary>
		private List<DexiWeightType> fWeightTypes;
		private List<String>         fHeaders;
		private List<Boolean>        fLocal;
			
		protected override String GetReportType() {
			return "WEIGHTS";
		}
		
		protected void AddColumn(DexiUtils.RptTable aTable, DexiWeightType aType, String aHead, Boolean aLocal) {
			fWeightTypes.Add(aType);
			fHeaders.Add(aHead);
			fLocal.Add(aLocal);
			// The table column is named by the weight type, while the head row shows aHead.
			aTable.AddColumn(aType.ToString());
		}
	
		/// <summary>
		/// A local and/or a global column of one weight type; a null global head becomes the local
		/// head with " (glob.)".
		/// </summary>
		protected void AddWeight(DexiUtils.RptTable aTable, DexiWeightType aType, String aLocalHead, String aGlobalHead, Boolean aLocal, Boolean aGlobal) {
			if (aLocal) AddColumn(aTable, aType, aLocalHead, true);
			if (aGlobal) AddColumn(aTable, aType, aGlobalHead ?? aLocalHead + " (glob.)", false);
		}

		protected void TabColumns(DexiUtils.RptTable aTable) {
			// The lists are recreated, so a repeated MakeReport does not append to columns from an
			// earlier run.
			fWeightTypes = new List<DexiWeightType>();
			fHeaders     = new List<String>();
			fLocal       = new List<Boolean>();
			aTable.AddColumn("Attribute");
			AddWeight(aTable,DexiWeightType.Linear,   "Local",    "Global",    Parameters.WeightsLocal,      Parameters.WeightsGlobal);
			AddWeight(aTable,DexiWeightType.LinNorm,  "Loc.norm.","Glob.norm.",Parameters.WeightsLocalNormalized,Parameters.WeightsGlobalNormalized);
			// The four extra types share the same two flags, so they appear or vanish together.
			// With only ExtraWeightsLocal on, they add four local columns.
			AddWeight(aTable,DexiWeightType.InfGain,  "Inf.Gain", null,        Parameters.ExtraWeightsLocal, Parameters.ExtraWeightsGlobal);
			AddWeight(aTable,DexiWeightType.GainRatio,"GainRatio",null,        Parameters.ExtraWeightsLocal, Parameters.ExtraWeightsGlobal);
			AddWeight(aTable,DexiWeightType.GiniGain, "GiniGain", null,        Parameters.ExtraWeightsLocal, Parameters.ExtraWeightsGlobal);
			AddWeight(aTable,DexiWeightType.ChiSquare,"Chi2",     null,        Parameters.ExtraWeightsLocal, Parameters.ExtraWeightsGlobal);
		}

		protected void TabHead(DexiUtils.RptTable aTable) {
			DexiUtils.RptRow lRow = aTable.NewRow();
			lRow.Liner(1);
			lRow.NewCell().Wr("Attribute",FormatTableHead);
			if (fHeaders != null) foreach (String lH in fHeaders) {
				lRow.NewCell().Wr(lH,FormatTableHead).HIntAlign = DexiUtils.RptAlign.Last;
			}
			lRow.EndLiner();
		}
		
		protected void TabAtt(DexiUtils.RptTable aTable, DexiAttribute aAtt) {
			DexiUtils.RptRow lRow = aTable.NewRow();
			DexiUtils.RptCell lCell = lRow.NewCell();
			WrTreeAttribute(lCell,aAtt,true,true);
			// Weights are relative to the parent's function. A missing parent function gives a
			// spanned message, unless the parent is the model root, which gets one empty cell.
			if (aAtt?.Parent?.Funct == null) {
				if (aAtt?.Parent != Model.Root) {
					lRow.NewMultiCell(aTable.ColCount-1).Wr("Undefined parent function").HIntAlign = DexiUtils.RptAlign.Middle;
				}
				else {
					lRow.NewCell().NewLine().Wr("");
				}
			}
			else if (!(aAtt.Parent.Funct is DexiTabularFunction)) {
				lRow.NewCell().Wr("");
			}
			else {
				/* weights*/
				for (int I = 0; I < fWeightTypes.Count; I++) {
					WrWeight(lRow,fWeights.Weight(aAtt,fWeightTypes[I],fLocal[I]));
				}
			}
		}
		
		public override void MakeReport(Boolean aClear = true) {
			BeginReport(aClear);
			if (!(Parameters.WeightsLocal || Parameters.WeightsGlobal || Parameters.WeightsLocalNormalized || 
			    Parameters.WeightsGlobalNormalized || Parameters.ExtraWeightsLocal || Parameters.ExtraWeightsGlobal)) {
				return;
			}
			// An unset Root is filled in on the shared Parameters, so the change outlasts this
			// report.
			if (Root == null) Root = Model.Root;
			fWeights = new DexiWeightTree(Root);
			String Title = "Average weights";
			DexiUtils.RptSection lSection = Report.NewSection(Title, Report.SectionBreak);
			lSection.NewLine().Wr(Title,FormatSection);
			lSection.NewLine();
			DexiUtils.RptTable lTable = lSection.NewTable(Title);
			TabColumns(lTable);
			TabHead(lTable);
			// Rows come from the weight tree's attributes, not from Rooted as in the other
			// reports.
			DexiList<DexiAttribute> lAtts = fWeights?.Attributes;
			if (lAtts != null) foreach(DexiAttribute lAtt in lAtts) {
				// The model root is skipped because it has no parent function to be weighted by.
				if (lAtt != Model.Root) TabAtt(lTable,lAtt);
			}	
			lSection.NewLine();
		}

		public DexiAttribute Root {
			get => Parameters?.Root;
			set => Parameters.Root = value;
		}

		public DexiWeightsReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null): 
		base(aParameters,aFormat) { }

		public DexiWeightsReport(String aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null): 
		base(aTitle,aParameters,aFormat) { }
			
		private void WrWeight(DexiUtils.RptRow lRow, Double aWeight) {
			DexiUtils.RptCell lCell = lRow.NewCell();
			// Negative weights are shown as blank cells. A weight of 0.25 with WeiDecimals 0
			// becomes "25".
			if ( aWeight < 0 ) {
				lCell.Wr("");
			}
			else {
				lCell.Wr(DexiUtils.Utils.FltToStr(100*aWeight,Parameters.WeiDecimals,false));
				lCell.HIntAlign = DexiUtils.RptAlign.Last;
			}
		}
		
	}
}
