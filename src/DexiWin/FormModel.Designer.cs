using System.Windows.Forms;

namespace DexiWin {
	/// <summary>
	/// Основная форма для редактирования дерева модели и ввода оценок (наследник формы MDI-документа)
	/// </summary>
	partial class FormModel : System.Windows.Forms.Form {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private StatusStrip StatusBar;
		private ToolStripStatusLabel StatusBarText;
		private SaveFileDialog ExportModelDialog;
		private OpenFileDialog ImportFncDialog;
		private SaveFileDialog ExportFncDialog;
		private OpenFileDialog ImportAltDialog;
		private SaveFileDialog ExportAltDialog;
		private SaveFileDialog ExportTreeDialog;
		private SaveFileDialog FileSaveAsDialog;
		private CtrlTabs ModelTabs;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			StatusBar = new StatusStrip();
			StatusBarText = new ToolStripStatusLabel();
			FileSaveAsDialog = new SaveFileDialog();
			ExportTreeDialog = new SaveFileDialog();
			ExportAltDialog = new SaveFileDialog();
			ImportAltDialog = new OpenFileDialog();
			ExportFncDialog = new SaveFileDialog();
			ImportFncDialog = new OpenFileDialog();
			ExportModelDialog = new SaveFileDialog();
			ModelTabs = new CtrlTabs();
			StatusBar.SuspendLayout();
			SuspendLayout();
			// 
			// StatusBar
			// 
			StatusBar.Items.AddRange(new ToolStripItem[] { StatusBarText });
			StatusBar.LayoutStyle = ToolStripLayoutStyle.Flow;
			StatusBar.Location = new System.Drawing.Point(0, 352);
			StatusBar.Name = "StatusBar";
			StatusBar.Size = new System.Drawing.Size(723, 20);
			StatusBar.TabIndex = 1;
			StatusBar.Text = "StatusBar";
			// 
			// StatusBarText
			// 
			StatusBarText.Name = "StatusBarText";
			StatusBarText.Size = new System.Drawing.Size(77, 15);
			StatusBarText.Text = "StatusBarText";
			// 
			// FileSaveAsDialog
			// 
			FileSaveAsDialog.DefaultExt = "dxi";
			FileSaveAsDialog.Filter = "DEXi Model|*.dxi";
			FileSaveAsDialog.Title = "Save model";
			// 
			// ExportTreeDialog
			// 
			ExportTreeDialog.Filter = "GML|*.gml|Tab-Delimited|*.tab";
			ExportTreeDialog.Title = "Export tree";
			// 
			// ExportAltDialog
			// 
			ExportAltDialog.Filter = "Tab-delimited|*.tab|Comma-separated (CSV)|*.csv|Json (alternatives only, contents according to Settings/Json)|*.json";
			ExportAltDialog.Title = "Export alternatives";
			// 
			// ImportAltDialog
			// 
			ImportAltDialog.DefaultExt = "dat";
			ImportAltDialog.Filter = "Tab-delimited|*.*|Comma-separated (CSV)|*.csv|Json|*.json";
			ImportAltDialog.Title = "Import alternatives";
			// 
			// ExportFncDialog
			// 
			ExportFncDialog.DefaultExt = "dat";
			ExportFncDialog.Filter = "Tab-delimited|*.tab|Comma-separated (CSV)|*.csv";
			ExportFncDialog.Title = "Export function";
			// 
			// ImportFncDialog
			// 
			ImportFncDialog.DefaultExt = "dat";
			ImportFncDialog.Filter = "Tab-delimited|*.*";
			ImportFncDialog.Title = "Import function";
			// 
			// ExportModelDialog
			// 
			ExportModelDialog.DefaultExt = "json";
			ExportModelDialog.Filter = "Json (contents according to Settings/Json)|*.json|Json (model without alternatives)|*.json";
			ExportModelDialog.Title = "Export model";
			// 
			// ModelTabs
			// 
			ModelTabs.Dock = DockStyle.Fill;
			ModelTabs.Location = new System.Drawing.Point(0, 0);
			ModelTabs.MinimumHorizontalDragDistance = 5;
			ModelTabs.MinimumVerticalDragDistance = 5;
			ModelTabs.Name = "ModelTabs";
			ModelTabs.Size = new System.Drawing.Size(723, 372);
			ModelTabs.TabIndex = 0;
			ModelTabs.TabPages = new TabPage[0];
			ModelTabs.Load += ModelTabs_Load;
			// 
			// FormModel
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(723, 372);
			Controls.Add(StatusBar);
			Controls.Add(ModelTabs);
			KeyPreview = true;
			Name = "FormModel";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "FormModel";
			WindowState = FormWindowState.Minimized;
			FormClosing += FormModel_FormClosing;
			FormClosed += FormModel_FormClosed;
			KeyDown += FormModel_KeyDown;
			StatusBar.ResumeLayout(false);
			StatusBar.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		private void FormModel_KeyDown(object sender, KeyEventArgs e) {

			if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
				if (fEvaluationCtrl.Visible) {
					fEvaluationCtrl.DoKeyDown(sender, e);
					e.Handled = true;
				} else
					if (fAlternativesCtrl.Visible) {
						fAlternativesCtrl.DoKeyDown(sender, e);
						e.Handled = true;
					}

			if (e.KeyCode == Keys.F8) {
				if (fModelCtrl.Visible)
					fModelCtrl.ResizeColumns();
				else
					if (fAlternativesCtrl.Visible)
						fAlternativesCtrl.ResizeColumns();
					else
						if (fEvaluationCtrl.Visible)
							fEvaluationCtrl.ResizeColumns();
				e.Handled = true;
			}

			if (e.KeyCode == Keys.F12) {
				e.Handled = true;
			}
		}


		private void FormModel_FormClosing(object sender, FormClosingEventArgs e) {
			if (!CheckFileSave())
				e.Cancel = true;
		}

		private void FormModel_FormClosed(object sender, FormClosedEventArgs e) {
			AppData.AppForm.ChildClosed(this);

			//освобождаем используемый контекст
			AppData.RemoveModelContext(Model);
		}

		private void ModelTabs_Load(object sender, System.EventArgs e) {
			ModelTabs.TabsCtrl.ImageList = AppData.AppImages;
		}

		#region Методы

		/// <summary>
		/// Очистка используемых ресурсов
		/// </summary>
		protected override void Dispose(bool aDisposing) {
			if (aDisposing) {
				// Under Mono a closed window is disposed before FormClosed: the active (or last) one's
				// merged items go back to its tabs while they are still whole.
				if (AppData.AppForm.ActiveModel == null || AppData.AppForm.ActiveModel == this)
					Merge(null, null);
				if (components != null) {
					components.Dispose();
				}
				fModel = null;
				fUndoRedo = null;
				fMergedMenu = null;
				fMergedTool = null;
			}
			base.Dispose(aDisposing);
		}


		protected void ReportTabClosed(object sender, System.EventArgs e) {
			var tab = sender as TabPage;
			if (tab?.Controls != null && tab.Controls.Count > 0 && tab.Controls[0] is ITabReportCtrlForm) {
				var ctrl = tab.Controls[0] as ITabReportCtrlForm;
				fReportCtrls.Remove(ctrl);
				var report = ctrl.Report as DexiLibrary.DexiReportGroup;
				if (report != null) {
					Model.Reports.Remove(report);
					Model.Modified = true;
				}
			}
		}

		protected void TreeTabClosed(object sender, System.EventArgs e) {
			var tab = sender as TabPage;
			if (tab?.Controls != null && tab.Controls.Count > 0 && tab.Controls[0] is CtrlFormTree) {
				fTreeCtrl = null;
			}
		}

		protected string GetFormName() {
			return string.Format("{0} [{1}]", fModel?.Name, fModel?.FileName);
		}

		protected ITabReportCtrlForm NewCtrlRptForm(DexiLibrary.DexiReportGroup aReport) {
			var mngrForm = new FormReportManager();
			mngrForm.SetForm(aReport);
			CtrlForm ctrlForm;
			if (Model.Settings.RptHtml || AppSettings.ForcedHtmlReports)
				ctrlForm = new CtrlFormBrowse();
			else
				ctrlForm = new CtrlFormReport();
			ITabReportCtrlForm rptCtrlForm = (ITabReportCtrlForm)ctrlForm;
			rptCtrlForm.Report = aReport;
			rptCtrlForm.ManagerForm = mngrForm;
			return rptCtrlForm;
		}

		protected void ChangeReportTab(TabPage aTab, ITabReportCtrlForm aCtrl) {
			bool htmlRpt = Model.Settings.RptHtml || AppSettings.ForcedHtmlReports;
			if (aCtrl is CtrlFormBrowse && htmlRpt)
				return;
			if (aCtrl is CtrlFormReport && !htmlRpt)
				return;
			ITabReportCtrlForm newCtrl = NewCtrlRptForm((DexiLibrary.DexiReportGroup)aCtrl.Report);
			CtrlForm form = newCtrl as CtrlForm;
			CtrlForm oldForm = aCtrl as CtrlForm;
			fReportCtrls.Remove(aCtrl);
			fReportCtrls.Add(newCtrl);
			// The old control's merged items go back to it before it is disposed.
			Merge(null, null);
			aTab.Controls.Remove(oldForm);
			aTab.Controls.Add(form);
			oldForm.Dispose();

			newCtrl.Init();
			form.Activate();
			// A hidden new control merges nothing; the visible tab's items are merged again.
			ModelTabs.SelectedPage.Activate();
		}

		protected void SelectAlternativesToExport() {
			Model.AltExclude = new int[0];
			var form = ModelTabs.SelectedPage;
			DexiUtils.SetOfInt visAlts = null;
			if (form is CtrlFormAlternatives) visAlts = AltVisibility.AlternativeVisibility;
			else if (form is CtrlFormEvaluation) visAlts = AltVisibility.EvaluationVisibility;
			if (visAlts == null) return;
			for (int i = 0; i < Model.AltCount; i++) {
				if (!visAlts.Contains(i)) Model.Selected[i] = false;
			}
		}

		#endregion
	}
}
