/*
 * Hosts one DexiModel in a child window whose tabs show the model tree, alternatives, evaluation,
 * charts, report groups and an optional tree drawing. The constructor runs first, then OpenForm,
 * which binds the model, creates the undo/redo history, builds every tab through Init and shows
 * the window. After an import, undo, redo or other data change, SignalDataChanged tells each tab
 * control to refresh, and SaveState records an undo step. Saving, exporting and importing go
 * through the designer's file dialogs and pick a format from the dialog's 1-based FilterIndex.
 * fReportCtrls and fTreeCtrl must stay in step with the open tabs, so the tab-closed handlers
 * update them.
 */
using DexiLibrary;
using DexiUtils;
using RemObjects.Elements.RTL;

namespace DexiWin {
	public partial class FormModel : System.Windows.Forms.Form {
		/// <summary>
		/// Set only by OpenForm and cleared in Dispose; most members read it through Model and fail
		/// if called before OpenForm.
		/// </summary>
		private DexiLibrary.DexiModel fModel;
		/// <summary>
		/// Built in Init for the model's current alternative count; imports add their new
		/// alternatives to it, and export reads it to skip hidden alternatives.
		/// </summary>
		private AlternativesVisibility fAltVisibility;
		/// <summary>
		/// Created in OpenForm, so UndoCount, RedoCount, CanUndo, CanRedo, SaveState and
		/// ApplySettings need OpenForm to have run.
		/// </summary>
		private ModelUndoRedo fUndoRedo;
		private DexiTreeDrawingAlgorithm fDrawingAlgorithm;
		private CtrlFormModel fModelCtrl;
		private CtrlFormAlternatives fAlternativesCtrl;
		private CtrlFormEvaluation fEvaluationCtrl;
		private CtrlFormCharts fChartsCtrl;
		/// <summary>
		/// Report controls in the order their tabs were added; ReportTabClosed removes entries and
		/// ChangeReportTab swaps them, so index 0 is the first report group's control, whose tab
		/// cannot be closed.
		/// </summary>
		private System.Collections.Generic.List<ITabReportCtrlForm> fReportCtrls;
		/// <summary>
		/// Null until OpenTreeGraphic and null again once its tab is closed, so at most one tree
		/// tab exists at a time.
		/// </summary>
		private CtrlFormTree fTreeCtrl;
		private bool fDrawingAlgorithmReady;
		/// <summary>
		/// Kept so that MergeMain can hand the same menu and toolbar to the main form again without
		/// the caller passing them.
		/// </summary>
		private System.Windows.Forms.MenuStrip fMergedMenu = null;
		private System.Windows.Forms.ToolStrip fMergedTool = null;
		/// <summary>
		/// Guards the lazy creation and the replacement of fDrawingAlgorithm.
		/// </summary>
		protected readonly object fDrawingAlgorithmLock = new object();

		public FormModel() {
			InitializeComponent();
			// WinForms docks controls from the back of the z-order to the front, so bringing the
			// Fill-docked tabs forward makes them take only the space the status bar leaves.
			ModelTabs.BringToFront();
			ModelTabs.Dock = System.Windows.Forms.DockStyle.Fill;
		}

		#region Методы

		public void OpenForm(DexiLibrary.DexiModel aModel) {
			fModel = aModel;
			// Loading the model must not count as a change, otherwise closing at once would ask to
			// save.
			fModel.Modified = false;
			fUndoRedo = new ModelUndoRedo(this);
			fUndoRedo.Active = fModel.Settings.Undoing;
			this.Text = FormName;
			Init();
			UpdateForm();
			WindowState = System.Windows.Forms.FormWindowState.Maximized;
			Show();
			AppData.AppForm.ChildOpened();
			// Called last, once the model and all tabs are ready.
			fUndoRedo.SetState(null);
		}


		public void Merge(System.Windows.Forms.MenuStrip aMenu, System.Windows.Forms.ToolStrip aTool) {
			fMergedMenu = aMenu;
			fMergedTool = aTool;
			MergeMain();
		}


		public void MergeMain() {
			AppData.AppForm.Merge(fMergedMenu, fMergedTool);
		}
		#endregion

		#region Свойства

		public DexiLibrary.DexiModel Model {
			get {
				return fModel;
			}
		}


		/// <summary>
		/// Double-checked lock: the ready flag is tested before and inside the lock, so only one
		/// algorithm is built from fModel, and only on first use. The setter marks it ready, so a
		/// value set there is never rebuilt by the getter.
		/// </summary>
		public DexiTreeDrawingAlgorithm DrawingAlgorithm {
			get {
				if (!fDrawingAlgorithmReady) {
					//blocking
					lock (fDrawingAlgorithmLock) {
						//double check
						if (!fDrawingAlgorithmReady) {
							fDrawingAlgorithm = new DexiTreeDrawingAlgorithm(fModel);
							fDrawingAlgorithmReady = true;
						}
					}
				}

				return fDrawingAlgorithm;
			}
			set {
				//blocking
				lock (fDrawingAlgorithmLock) {
					fDrawingAlgorithm = value;
					fDrawingAlgorithmReady = true;
				}
			}
		}


		/// <summary>
		/// "Name [FileName]", e.g. model "Car" in file "car.dxi" gives "Car [car.dxi]"; a missing
		/// model or file name gives empty parts.
		/// </summary>
		public string FormName {
			get {
				return GetFormName();
			}
		}


		public AlternativesVisibility AltVisibility {
			get {
				return fAltVisibility;
			}
		}


		public System.Windows.Forms.TabPage[] TabPages {
			get {
				return ModelTabs.TabPages;
			}
		}

		public int UndoCount {
			get {
				return fUndoRedo.UndoCount;
			}
		}

		public int RedoCount {
			get {
				return fUndoRedo.RedoCount;
			}
		}

		public CtrlFormModel ModelControl {
			get {
				return fModelCtrl;
			}
			set {
				fModelCtrl = value;
			}
		}


		public CtrlFormAlternatives AlternativesControl {
			get {
				return fAlternativesCtrl;
			}
			set {
				fAlternativesCtrl = value;
			}
		}


		public CtrlFormEvaluation EvaluationControl {
			get {
				return fEvaluationCtrl;
			}
			set {
				fEvaluationCtrl = value;
			}
		}


		public CtrlFormCharts ChartControl {
			get {
				return fChartsCtrl;
			}
			set {
				fChartsCtrl = value;
			}
		}


		public System.Collections.Generic.List<ITabReportCtrlForm> ReportControls {
			get {
				return fReportCtrls;
			}
			set {
				fReportCtrls = value;
			}
		}


		public CtrlFormTree TreeControl {
			get {
				return fTreeCtrl;
			}
			set {
				fTreeCtrl = value;
			}
		}

		#endregion

		/// <summary>
		/// Инициализация ресурсов, связанных с моделью
		/// </summary>
		public void Init() {

			// Also set in ModelTabs_Load; here it is set before any page that uses image keys is
			// added.
			ModelTabs.TabsCtrl.ImageList = AppData.AppImages;

			// Sized by the alternatives present now; alternatives imported later are added to it
			// by ImportAlternatives.
			fAltVisibility = new AlternativesVisibility(Model.AltCount);

			//Вкладки модели
			fModelCtrl = new CtrlFormModel();
			//добавляем контекст
			AppData.NewModelContext(Model, this, fModelCtrl);
			fModelCtrl.Model = Model;

			//Вкладки альтернатив
			fAlternativesCtrl = new CtrlFormAlternatives();
			fAlternativesCtrl.Model = Model;

			//Вкладки оценки
			fEvaluationCtrl = new CtrlFormEvaluation();
			fEvaluationCtrl.Model = Model;

			//Вкладки графиков
			fChartsCtrl = new CtrlFormCharts();
			fChartsCtrl.Model = Model;

			// The model, alternatives and evaluation tabs are added as not closable. Each
			// control's Init runs only after its page exists.
			ModelTabs.AddPage("ImgModel", "Model", fModelCtrl, false, Model.Settings.CanMoveTabs);
			ModelTabs.AddPage("ImgAlternatives", "Alternatives", fAlternativesCtrl, false, Model.Settings.CanMoveTabs);
			ModelTabs.AddPage("ImgEvaluation", "Evaluation", fEvaluationCtrl, false, Model.Settings.CanMoveTabs);

			fModelCtrl.Init();
			fAlternativesCtrl.Init();
			fEvaluationCtrl.Init();

			//Вкладки отчётов
			fReportCtrls = new System.Collections.Generic.List<ITabReportCtrlForm>();

			var reports = this.Model.Reports;
			if (reports != null) {
				// The first loop adds only report 0, as a fixed tab before Charts; the second loop
				// adds the rest after Charts as closable tabs. With three reports the order is
				// Model, Alternatives, Evaluation, Report 0, Charts, Report 1, Report 2.
				for (var i = 0; i < reports.Count; i++) {
					var report = reports[i];
					if (i == 0) {
						AddReportTab(report, false);
					}
				}
			}

			//Вкладки графиков
			ModelTabs.AddPage("ImgChart", "Charts", fChartsCtrl, false, Model.Settings.CanMoveTabs);
			fChartsCtrl.Init();

			//Дополнительные вкладки отчётов
			var reports1 = this.Model.Reports;
			if (reports1 != null) {
				for (var i = 0; i < reports1.Count; i++) {
					var report = reports1[i];
					if (i > 0) {
						AddReportTab(report, true);
					}
				}
			}
		}

		public void UpdateForm() {
			StatusBarText.Text = ModelStatus();
			var n = GetFormName();
			// The main form is repainted only when the title actually changed, e.g. after Save as
			// gives a new file name.
			if (Text != n) {
				Text = n;
				AppData.AppForm.Invalidate();
			}
		}

		public void SaveFileAs() {
			if (Model == null)
				return;

			// The dialog opens on the current file name; Cancel leaves the model and title
			// untouched.
			FileSaveAsDialog.FileName = Model.FileName;
			if (FileSaveAsDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			Model.SaveToFile(FileSaveAsDialog.FileName);
			UpdateForm();
		}


		/// <summary>
		/// Saves to the model's file; a model that has none is saved through the Save as dialog.
		/// </summary>
		public void SaveFile() {
			if (String.IsNullOrEmpty(Model.FileName)) {
				SaveFileAs();
				return;
			}
			Model.SaveToFile(Model.FileName);
			UpdateForm();
		}


		/// <summary>
		/// Status bar text: the size of the model and whether it is modified.
		/// </summary>
		public string ModelStatus() {
			var s = Model.Statistics();
			return $"Attributes: {s.Attributes} (basic: {s.BasicAttributes}, aggregate: {s.AggregateAttributes})   Alternatives: {s.Alternatives}"
				+ (Model.Modified ? "   Modified" : "");
		}


		/// <summary>
		/// Adds a report group to the model, with format and parameters copied from aTemplate when
		/// given, and shows it in a new closable tab.
		/// </summary>
		public void NewReport(DexiLibrary.DexiReportGroup aTemplate) {
			// Without a template the group is titled "Reports" with default parameters; otherwise
			// title, parameters and format are copied from the template.
			var g = aTemplate == null ? new DexiReportGroup("Reports", new DexiReportParameters(Model))
				: new DexiReportGroup(aTemplate.Title, new DexiReportParameters(aTemplate.Parameters), new DexiReportFormat(aTemplate.Format, null));
			Model.Reports.Add(g);
			Model.Modify();
			var p = AddReportTab(g, true);
			// AddReportTab returns the page whose first control is the report form, which OpenTab
			// then selects.
			OpenTab(p.Controls[0] as CtrlForm);
			SaveState();
			UpdateForm();
		}


		/// <summary>
		/// True means the caller may go on: nothing to save, Yes or No. Cancel or closing the box
		/// returns false, which FormModel_FormClosing uses to keep the window open.
		/// </summary>
		public bool CheckFileSave() {
			string q = SaveQuestion();
			return q == null || AnswerSave(System.Windows.Forms.MessageBox.Show(q, "Confirm",
				System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question));
		}


		/// <summary>
		/// The question CheckFileSave asks, or null when the model is not modified and nothing is asked.
		/// </summary>
		public string SaveQuestion() {
			if (!fModel.Modified) return null;

			if (!String.IsNullOrEmpty(fModel.FileName)) {
				return $"Do you want to save the model \"{fModel.Name}\" to file \"{fModel.FileName}\"?";
			}
			else {
				return $"Do you want to save the model \"{fModel.Name}\" to a file?";
			}
		}


		/// <summary>
		/// Acts on the answer to SaveQuestion: Yes saves, No discards, anything else cancels (false).
		/// </summary>
		public bool AnswerSave(System.Windows.Forms.DialogResult aAnswer) {
			// Cancel and any other result, such as None from a closed box, return false.
			switch (aAnswer) {
				case System.Windows.Forms.DialogResult.Yes:
					SaveFile();
					break;
				case System.Windows.Forms.DialogResult.No:
					break;
				default:
					return false;
			}

			return true;
		}


		public ClosableTabPage AddReportTab(DexiLibrary.DexiReportGroup aReport, bool aCloseable) {
			ITabReportCtrlForm ctrl = NewCtrlRptForm(aReport);
			CtrlForm form = ctrl as CtrlForm;
			// Registered before the page exists; the TabClosed hook later removes it again and
			// removes its report group from the model.
			fReportCtrls.Add(ctrl);
			ClosableTabPage p = ModelTabs.AddPage("ImgReport", aReport.Title, form, aCloseable, Model.Settings.CanMoveTabs);
			p.TabClosed += ReportTabClosed;
			ctrl.Init();
			return p;
		}


		public bool CanUndo() {
			return fUndoRedo.CanUndo;
		}


		public bool CanRedo() {
			return fUndoRedo.CanRedo;
		}


		/// <summary>
		/// These three report true only while the model tab is visible and its control agrees.
		/// </summary>
		public bool CanImportFunct() {
			return (fModelCtrl != null && fModelCtrl.Visible) ? fModelCtrl.CanImportFunct() : false;
		}


		public bool CanExportFunct() {
			return (fModelCtrl != null && fModelCtrl.Visible) ? fModelCtrl.CanExportFunct() : false;
		}


		public bool CanExpandTables() {
			return (fModelCtrl != null && fModelCtrl.Visible) ? fModelCtrl.CanExpandTables() : false;
		}


		/// <summary>
		/// Call after each change to the model so that Undo can return to the state before the next
		/// change.
		/// </summary>
		public void SaveState() {
			fUndoRedo.AddState(null);
		}


		public void Undo() {
			if (!fUndoRedo.CanUndo)
				return;

			// Restoring a state changes the data under every tab, so all of them are told before
			// the status and title are refreshed.
			fUndoRedo.Undo();
			SignalDataChanged();
			UpdateForm();
		}


		public void Redo() {
			if (!fUndoRedo.CanRedo)
				return;

			fUndoRedo.Redo();
			SignalDataChanged();
			UpdateForm();
		}


		public void ExportTree() {
			if (ExportTreeDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			// FilterIndex is 1-based in filter order: 1 is GML, 2 is tab-delimited; any other
			// value writes nothing.
			switch (ExportTreeDialog.FilterIndex) {
				case 1:
					Model.SaveToGMLFile(ExportTreeDialog.FileName);
					break;
				case 2:
					Model.SaveTreeToTabFile(ExportTreeDialog.FileName);
					break;
			}
		}


		public void ExportModel() {
			if (ExportModelDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;
			// Evaluated first so the written file holds current results.
			if (Model.NeedsEvaluation) Model.Evaluate(EvaluationType.Custom);

			switch (ExportModelDialog.FilterIndex) {
				case 2:
					// A copy, so forcing model-only output leaves the model's own JSON settings
					// unchanged; filter 1 writes with those settings as they are.
					DexiJsonSettings settings = new DexiJsonSettings(Model.Settings.JsonSettings);
					settings.IncludeModel = true;
					settings.IncludeAlternatives = false;
					Model.SaveToJsonFile(ExportModelDialog.FileName, settings);
					break;
				default:
					Model.SaveToJsonFile(ExportModelDialog.FileName, Model.Settings.JsonSettings);
					break;
			}
		}


		public void ExportAlternatives() {
			if (ExportAltDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;
			if (Model.NeedsEvaluation) Model.Evaluate(EvaluationType.Custom);

			// Deselects alternatives hidden in the visible alternatives or evaluation tab;
			// AltExclude is reset again after writing.
			SelectAlternativesToExport();

			if (ExportAltDialog.FilterIndex == 3) {
				//json
				DexiJsonSettings settings = new DexiJsonSettings(Model.Settings.JsonSettings);
				settings.IncludeModel = false;
				settings.IncludeAlternatives = true;
				Model.SaveToJsonFile(ExportAltDialog.FileName, settings);
			} else {

				DexiAlternativesTable tab = new DexiAlternativesTable(Model);
				tab.LoadFromModel(Model, false);

				switch (ExportAltDialog.FilterIndex) {
					case 1:
						tab.SaveToTabFile(ExportAltDialog.FileName);
						break;
					case 2:
						tab.SaveToCSVFile(ExportAltDialog.FileName);
						break;
				}
			}
			Model.AltExclude = new int[0];
		}


		public void ImportAlternatives() {
			if (ImportAltDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			// Filter indexes: 1 tab-delimited (any file), 2 CSV, 3 JSON; ids ends up holding the
			// indexes of the added alternatives.
			DexiUtils.SetOfInt ids = new DexiUtils.SetOfInt();
			if (ImportAltDialog.FilterIndex == 3) {
				//json
				var jsonReader = new DexiJsonReader();
				DexiJsonReaderResponse response = jsonReader.LoadAlternativesFromFile(ImportAltDialog.FileName, Model);
				// Warnings can be cancelled and errors abort, both before AddAlternatives, so the
				// model is only changed once the file loaded and the user accepted.
				if (response.Success) {
					if (response.Warnings.Count > 0) {
						if (System.Windows.Forms.MessageBox.Show(String.Join(Environment.LineBreak, response.Warnings), "Warning(s)",
								System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Cancel) {
							return;
						}
					}
					DexiLibrary.DexiAlternatives alts = response.Alternatives;
					ids = Model.AddAlternatives(alts, true, false);
				} else {
					System.Windows.Forms.MessageBox.Show(String.Join(Environment.LineBreak, response.Errors), "Error(s)",
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
			} else {
				DexiAlternativesTable tab = new DexiAlternativesTable(Model);
				switch (ImportAltDialog.FilterIndex) {
					case 1:
						tab.LoadFromTabFile(ImportAltDialog.FileName, Model);
						break;
					case 2:
						tab.LoadFromCSVFile(ImportAltDialog.FileName, Model);
						break;
				}
				// As with JSON, Cancel at the unmatched attributes warning leaves the model as it was.
				string u = tab.UnmatchedAttributes;
				if (!String.IsNullOrEmpty(u))
					if (System.Windows.Forms.MessageBox.Show(String.Format("Unmatched attribute IDs while loading data: {0}", u), "Warning",
							System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
						return;

				tab.SaveToModel(false);
				ids = tab.AddedAlternatives;
			}

			// The new alternatives become visible, an undo step is recorded and every tab
			// refreshes before the count is shown.
			AltVisibility.AddAlternatives(ids);
			SaveState();
			SignalDataChanged();
			System.Windows.Forms.MessageBox.Show(String.Format("Imported alternative(s): {0}", ids.Count), "Success",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
		}


		public void ExportFunction() {
			if (ExportFncDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			// Filter 2 selects CSV output; filter 1 writes tab-delimited.
			fModelCtrl.ExportFunct(ExportFncDialog.FileName, ExportFncDialog.FilterIndex == 2);
		}


		public void ImportFunction() {
			if (!CanImportFunct())
				return;

			if (ImportFncDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			fModelCtrl.ImportFunct(ImportFncDialog.FileName);
		}


		public void ExpandTables() {
			if (!CanExpandTables())
				return;

			fModelCtrl.ExpandTables();
		}


		/// <summary>
		/// Needs Init to have created the controls; the tree tab is refreshed only if it is open.
		/// </summary>
		public void SignalDataChanged() {
			fModelCtrl.ModelChanged();
			fAlternativesCtrl.DataChanged();
			fEvaluationCtrl.DataChanged();
			if (fReportCtrls != null) {
				foreach (ITabReportCtrlForm ctrl in fReportCtrls) {
					ctrl.DataChanged();
				}
			}
			fChartsCtrl.DataChanged();
			fTreeCtrl?.ReDraw();
		}


		public void OpenTreeGraphic() {
			// Reuses the tree tab when open; otherwise creates a closable one whose closing clears
			// fTreeCtrl.
			if (fTreeCtrl == null) {
				fTreeCtrl = new CtrlFormTree();
				fTreeCtrl.Model = Model;
				ClosableTabPage p = ModelTabs.AddPage("ImgTree", "Tree", fTreeCtrl, true, Model.Settings.CanMoveTabs);
				p.TabClosed += TreeTabClosed;
				fTreeCtrl.Init();
			}
			OpenTab(fTreeCtrl);
		}


		public int PageIndexOf(CtrlForm aForm) {
			int result = -1;
			var tabPages = TabPages;
			if (tabPages != null) {
				for (var i = 0; i < tabPages.Length; i++) {
					var p = tabPages[i];
					// Pages are matched by their first control, as AddPage places the form there;
					// -1 means no page, and OpenTab then changes nothing.
					if (p?.Controls != null && p.Controls.Count > 0 && p.Controls[0] == aForm)
						return i;
				}
			}

			return result;
		}

		public void OpenTab(CtrlForm aForm) {
			int i = PageIndexOf(aForm);
			if (i >= 0)
				ModelTabs.TabsCtrl.SelectedIndex = i;
		}


		public void ApplySettings(DexiLibrary.DexiSettings aPrevious) {
			if (Model.Settings.Undoing != fUndoRedo.Active)
				fUndoRedo.Active = Model.Settings.Undoing;

			// A null aPrevious counts as changed for tab moving, but does not switch report types.
			if (aPrevious is null || aPrevious.CanMoveTabs != Model.Settings.CanMoveTabs) {
				var tabs = TabPages;
				if (tabs != null) {
					foreach (var t in tabs) {
						var p = t as ClosableTabPage;
						if (p != null) {
							p.AllowMove = Model.Settings.CanMoveTabs;
						}
					}
				}
			}

			// Only an actual change of RptHtml swaps report controls; ChangeReportTab also skips
			// any control whose type already matches.
			if (aPrevious != null && aPrevious.RptHtml != Model.Settings.RptHtml)
				ChangeReportTabs();

			// Only the first report control is told about the new settings.
			if (fReportCtrls.Count > 0)
				fReportCtrls[0].SettingsChanged();
			fChartsCtrl.SettingsChanged();
		}


		public void ChangeReportTabs() {
			var tabs = TabPages;
			if (tabs != null) {
				for (var i = 0; i < tabs.Length; i++) {
					var p = tabs[i];
					if (p?.Controls != null && p.Controls.Count > 0) {
						foreach (var o in p.Controls) {
							if (o is ITabReportCtrlForm) {
								// The break matters: ChangeReportTab removes and adds controls of
								// p, so the enumeration of p.Controls must not go on.
								ChangeReportTab(p, o as ITabReportCtrlForm);
								break;
							}
						}
					}
				}
			}
		}
	}
}
