/*
 * For each selected alternative, writes a section listing its weak points and then its strong
 * points. A weak or strong point is an attribute from the rooted trees that is selected, has a
 * scale, and whose value for the alternative that scale judges bad or good. CollectAttributes
 * gathers matching attributes recursively into a list first. Selective then writes a table only
 * when that list is non-empty, and otherwise writes "None".
 */
using System;
using System.Collections.Generic;
using DexiUtils;

namespace DexiLibrary {
	public class DexiSelectiveExplanationReport : DexiReport {

		protected override String GetReportType() {
			return "SELECTIVE";
		}
		
		protected void TabColumns(DexiUtils.RptTable aTable) {
			aTable.AddColumn("Attribute");
			aTable.AddColumn("Alternative");
		}

		protected void TabHead(DexiUtils.RptTable aTable, Int32 aAlt) {
			DexiUtils.RptRow lRow = aTable.NewRow();
			lRow.Liner(1);
			lRow.NewCell().Wr("Attribute",FormatTableHead);
			lRow.NewCell().Wr(Model[aAlt].Name,FormatTableHead);
			lRow.EndLiner();
		}
		
		protected void TabAtt(DexiUtils.RptTable aTable, DexiAttribute aAtt, Int32 aAlt) {
			// Reads the alternative's value for this attribute. The same lookup decides membership
			// in CollectAttributes.
			DexiValue lVal = Model[aAlt][aAtt];
			DexiUtils.RptRow lRow = aTable.NewRow();
			DexiUtils.RptCell lCell = lRow.NewCell();
			WrTreeAttribute(lCell,aAtt, true, false);
			lCell = lRow.NewCell();
			lCell.Wr(fScaleStrings.ValueOnScaleComposite(lVal,aAtt.Scale));
		}
		
		protected void CollectAttributes(DexiAttribute aAtt, Int32 aAlt, DexiList<DexiAttribute> aList, Boolean aGood) {
			// Attributes without a scale, or not selected, are never listed, but the loop below
			// still walks their inputs.
			if (Parameters.IsSelected(aAtt) && aAtt?.Scale != null) { 
				DexiValue lVal = Model[aAlt][aAtt];
				// The aGood flag picks the test, so an attribute whose value is neither good nor
				// bad appears in neither listing.
				if ((aGood ? aAtt.Scale.IsGood(lVal) : aAtt.Scale.IsBad(lVal))) {
					aList.Add(aAtt);
				}
			}
			for (int I = 0; I < aAtt.InpCount; I++) {
				CollectAttributes(aAtt[I], aAlt, aList, aGood);
			}
		}
		
		protected void Selective(DexiUtils.RptSection aSection, Int32 aAlt, Boolean aGood, String aHead) {
			ClearParents();
			aSection.NewLine().Wr(aHead);
			aSection.NewLine();
			var lList = new DexiList<DexiAttribute>();
			List<DexiAttribute> lAtts = Rooted(Root);
			if (lAtts != null) foreach(DexiAttribute lAtt in lAtts) {
				CollectAttributes(lAtt,aAlt,lList,aGood);
			}	
			// An empty list produces the text "None" instead of a table.
			if (lList.Count == 0) {
				aSection.NewLine().Wr("None");
			}
			else {
				// The table is named by the alternative's index, so its two tables, weak and
				// strong, share a name.
				DexiUtils.RptTable lTable = aSection.NewTable($"Alternative {aAlt}");
				TabColumns(lTable);
				TabHead(lTable,aAlt);
				if (lList != null) foreach(DexiAttribute lAtt in lList) {
					TabAtt(lTable,lAtt,aAlt);
				}	
			}
			aSection.NewLine();
		}
		
		public override void MakeReport(Boolean aClear = true) {
			BeginReport(aClear);
			String Title = "Selective explanation";
			DexiUtils.RptSection lSection = Report.NewSection(Title, Report.SectionBreak);
			lSection.NewLine().Wr(Title,FormatSection);
			lSection.NewLine();
			// Unselected alternatives are skipped, and each selected one starts its own section
			// after the title section.
			for (int Alt = 0; Alt < Model.AltCount; Alt++) {
				if (Parameters.IsSelected(Alt)) {
					lSection = Report.NewSection($"Alternative {Alt}", Report.SectionBreak);
					DexiUtils.RptLine lLine = lSection.NewLine();
					lLine.Wr("Alternative: ");
					lLine.Wr(Model[Alt].Name,DexiUtils.RptFormatSettings.BoldFormat);
					lSection.NewLine();
					// Weak points are always written before strong points for each alternative.
					Selective(lSection,Alt,false,"Weak points");
					Selective(lSection,Alt,true, "Strong points");
				}
			}
		}
		public DexiAttribute Root {
			get {
				return Parameters.Root;
			}
			set {
				Parameters.Root = value;
			}
		}
		public DexiSelectiveExplanationReport(DexiReportParameters aParameters, DexiReportFormat aFormat= null): 
			base(aParameters,aFormat) { }
		
		public DexiSelectiveExplanationReport(String aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null): 
			base(aTitle,aParameters,aFormat) { }
	}
}
