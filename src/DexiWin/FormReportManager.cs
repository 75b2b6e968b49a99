/*
 * Shows the reports of one report group in a checkbox list and lets the user add, delete,
 * duplicate, reorder, open, configure, and copy or move them to other groups of the same model.
 * SetForm must run before anything else, because it stores the model and the group that every
 * handler and property uses. It also fills the list, builds the copy and move submenus, and sets
 * which buttons are enabled. The counter fUpdateLevel is shared by all handlers. SelectionChanged
 * and UpdateForm raise it while they work, and most actions return at once while it is positive,
 * so events fired by their own list changes do not run again. Ticking checkboxes, or selecting and
 * unselecting all, writes each report's Selected flag and marks the model as modified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DexiLibrary;
using BrightIdeasSoftware;

namespace DexiWin
{
  public class FormReportManager : Form
  {

    #region Implementation
                    

    // public prioperties  

    public DexiReport SelectedReport   
      {
        get {
            // SelectedObject is null when no row is selected, and the cast gives null for anything
            // that is not a DexiReport, so callers only need to test for null.
            return ViewReports?.SelectedObject as DexiReport;
            }
      }

    public int SelectedReportIndex   
      {
        get {
            // Resolved against fReports, so this is valid only after SetForm. Callers that act on
            // the result check SelectedReport first.
            return fReports.ReportIndex(SelectedReport);
            }
      }
      
    /// <summary>
    /// These values are read back from the Format tab control, which SetForm loads from the same
    /// group.
    /// </summary>
    public DexiReportFormat Format => CtrlFormat.Format;


    public string ReportTitle => CtrlFormat.ReportTitle;

    
    public Font SelectedFont => CtrlFormat.SelectedFont;

    public bool ChangedFont => CtrlFormat.ChangedFont;
 

    // construction, destruction


    public FormReportManager()
      {
        InitializeComponent();

        // Together with the forecolor set below, a selected row gets the application's highlight
        // background but keeps its normal text colour.
        ViewReports.FullRowSelect = true;
        ViewReports.CellEditUseWholeCell = true;
        ViewReports.SelectedBackColor = AppSettings.SelectedColor;
        ViewReports.SelectedForeColor = ViewReports.ForeColor;

        // The checkbox mirrors each report's Selected flag. Objects that are not reports always
        // show as unchecked.
        ViewReports.BooleanCheckStateGetter = delegate (Object x)
          { return x is DexiReport && (x as DexiReport).Selected; };

        // Ticking a box writes the flag straight to the report and marks the model as changed.
        // Nothing is stored in the list control itself.
        ViewReports.BooleanCheckStatePutter = delegate (Object x, Boolean chk)
          {
            if (x is DexiReport)
              {
                (x as DexiReport).Selected = chk;
                fModel.Modified = true;
               }
            // The returned value is what ObjectListView displays; the Selected flag on the
            // report holds the checkbox state, and the getter reads it on every refresh.
            return chk;
           };
   
      }
       
    /// <summary>
    /// Besides disposing the designer components, this drops the references to the model, the group
    /// and the last selection.
    /// </summary>
    protected override void Dispose(bool aDisposing)
      {
        if (aDisposing)
          {
            if (components != null)
                  components.Dispose();
            
            fModel = null;
            fReports = null;
            fLastSelected = null;
          }
        
        base.Dispose(aDisposing);
      }

    // event managment

   
    private void ItemToolAddFnc_Click(object sender, EventArgs e)
      {
        AddReport(fModel.NewAttributeFunctionReport());
      }

    private void ItemToolAddScales_Click(object sender, EventArgs e)
      {        
        AddReport(fModel.NewAttributeScaleReport());
      }

    private void ItemToolAddAttDescr_Click(object sender, EventArgs e)
      {
        AddReport(fModel.NewAttributeDescriptionReport());
      }

    private void ViewReports_KeyDown(object sender, KeyEventArgs e)
      {
        // Enter opens the parameters dialog, just as a double-click does, but only when a row is
        // selected.
        if (e.KeyCode == Keys.Return && SelectedReport != null)
          {
            ItemToolSettings_Click(sender, e);
          }
      }

    private void ItemToolAddAlt_Click(object sender, EventArgs e)
    {
      AddReport(fModel.NewAlternativesReport());
    }

    private void FormReportManager_Activated(object sender, EventArgs e)
      {
        // The list is reloaded from the group each time the form is activated, so it shows the
        // group's current contents when focus returns.
        ViewReports.SetObjects(fReports.Reports);
      }

    private void ItemToolMoveNewTab_Click(object sender, EventArgs e)
      {
        // Moving is copying to a new tab and then deleting here. The order matters, because the
        // copy reads SelectedReport, which the delete removes.
        if (fUpdateLevel > 0)
            return;

        if (SelectedReport == null)
            return;
            
        ItemToolCopyNewTab_Click(sender, e);
        ItemToolDelete_Click(sender, e);
      }

    private void ItemToolCopyNewTab_Click(object sender, EventArgs e)
      {
        if (fUpdateLevel > 0)
            return;

        if (SelectedReport == null)
            return;

        // Without a form that hosts this model there is nowhere to add a tab, so nothing is
        // created.
        FormModel frmModel = AppUtils.ModelForm(fModel);
        if (frmModel == null)
            return;

        // The new group starts from this group's format and parameters, so its tab renders with
        // the same settings.
        DexiReportFormat lFormat = new DexiReportFormat(fReports.Format, null);
        DexiReportParameters lParameters = new DexiReportParameters(fReports.Parameters);

        DexiReportGroup reps = new DexiReportGroup(lParameters, lFormat);
        reps.Title = SelectedReport.Title;
        // The group is registered in the model before it gets the report and its tab.
        fModel.Reports.Add(reps);
        
        // A copy is added, so the original stays in this group.
        reps.AddReport(SelectedReport.Copy());

        frmModel.AddReportTab(reps, true);
        // The submenus are rebuilt so the new group appears as a copy and move target in this
        // dialog.
        UpdateReportTabs();
        UpdateForm();
       }


    private void ItemToolShow_Click(object sender, EventArgs e)
      {
        if (fUpdateLevel > 0)
            return;

        if (SelectedReport == null)
            return;

        // The selection is remembered before the report window opens and restored in the list
        // afterwards.
        fLastSelected = SelectedReport;
        ReportManager.OpenReport(SelectedReport);
        ViewReports.FocusedObject = fLastSelected;
        ViewReports.SelectObject(fLastSelected);
       
        UpdateForm();
      }

    private void ItemToolDuplicate_Click(object sender, EventArgs e)
      {
        if (fUpdateLevel > 0)
            return;

        if (SelectedReport == null)
            return;

        DexiReport rep = SelectedReport.Copy();
        // The copy is inserted just after the original. For example, duplicating the report at
        // index 2 puts the copy at 3, and the copy becomes the selection.
        fReports.InsertReport(SelectedReportIndex + 1, rep);
        ViewReports.SetObjects(fReports.Reports);
        ViewReports.SelectObject(rep);
        SelectionChanged();
      }

    private void ItemToolAddEvalTab_Click(object sender, EventArgs e)
      {
        AddReport(fModel.NewTabEvaluationReport());
      }

    private void ItemToolAddEval_Click(object sender, EventArgs e)
      {
        AddReport(fModel.NewEvaluationReport());
      }

    private void ItemToolAddWeights_Click(object sender, EventArgs e)
      {
        AddReport(fModel.NewWeightsReport());
      }

    private void ItemToolAddFncSum_Click(object sender, EventArgs e)
      {
        AddReport(fModel.NewAttributeFunctionSummaryReport());
      }

    private void ItemToolAddAttTree_Click(object sender, EventArgs e)
      {        
        AddReport(fModel.NewAttributeTreeReport());
      }

    private void ItemToolAddAttInfo_Click(object sender, EventArgs e)
      {
        AddReport(fModel.NewAttributeReport());
      }

    private void ItemToolAddModel_Click(object sender, EventArgs e)
      {
        AddReport(fModel.NewModelReport());
      }

    private void ItemToolAddStat_Click(object sender, EventArgs e)
      {
        AddReport(fModel.NewStatisticsReport());
      }

    private void ItemToolSettings_Click(object sender, EventArgs e)
      {
        ReportSettings();
        UpdateForm();
      }

    private void ItemToolDelete_Click(object sender, EventArgs e)
      {
        if (fUpdateLevel > 0)
            return;

        if (SelectedReport == null)
            return;

        // After removal the row above is selected. Deleting index 3 selects 2. Deleting index 0
        // while 4 reports remain selects the new index 0. If the group is now empty, no row is
        // selected.
        int idx = SelectedReportIndex;
        fReports.RemoveReport(idx);
        ViewReports.SetObjects(fReports.Reports);
        
        idx--;
        if (idx < 0 && fReports.RptCount > 0)
          {
            idx = 0;
          }

        if (idx >= 0 && idx < fReports.RptCount)
          {
            ViewReports.SelectObject(fReports[idx]);
           }
        

        SelectionChanged();
      }

    /// <summary>
    /// This clears only the checkbox flags, not the list selection. RefreshObjects redraws the
    /// boxes through the check-state getter.
    /// </summary>
    private void ImgToolUnSelectAll_Click(object sender, EventArgs e)
      {
        foreach (DexiReport rep in fReports.Reports)
            rep.Selected = false;
        
        fModel.Modified = true;   
        ViewReports.RefreshObjects(fReports.Reports);
        UpdateForm();
      }

    private void ItemToolSelectAll_Click(object sender, EventArgs e)
      {
        foreach (DexiReport rep in fReports.Reports)
            rep.Selected = true;
        
        fModel.Modified = true;   
        ViewReports.RefreshObjects(fReports.Reports);
        UpdateForm();
      }

    private void ItemToolMoveUp_Click(object sender, EventArgs e)
      {
        if (fUpdateLevel > 0)
            return;

        DexiReport rep = SelectedReport;
        int idx = SelectedReportIndex;

        // The first report cannot move up.
        if (rep == null || idx <= 0)
            return;

        fReports.MoveReportPrev(idx);
        ViewReports.SetObjects(fReports.Reports);
        // SetObjects rebuilt the rows, so the same report object is selected again at its new
        // position.
        ViewReports.SelectObject(rep);
        UpdateForm();
      }

    private void ItemToolMoveDown_Click(object sender, EventArgs e)
      {
        if (fUpdateLevel > 0)
            return;
 
        DexiReport rep = SelectedReport;
        int idx = SelectedReportIndex;

        // The last report cannot move down. For example, with 4 reports, index 3 returns here.
        if (rep == null || idx < 0 || idx >= fReports.RptCount - 1)
            return;

        fReports.MoveReportNext(idx);
        ViewReports.SetObjects(fReports.Reports);
        ViewReports.SelectObject(rep);
        UpdateForm();
      }

    private void ViewReports_MouseDoubleClick(object sender, MouseEventArgs e)
      {
        ReportSettings();
        UpdateForm();
      }

    private void ViewReports_SelectionChanged(object sender, EventArgs e)
      {
        SelectionChanged();
      }

    /// <summary>
    /// Handler for the submenu items built by UpdateReportTabs, whose Tag holds the target group. A
    /// copy is appended to that group, and this list is unchanged.
    /// </summary>
    private void CopyToTab(object sender, EventArgs e)
      {
        if (fUpdateLevel > 0)
            return;

        if (SelectedReport == null)
            return;

        if (!(sender is ToolStripMenuItem))
            return;

        ToolStripMenuItem tsi = sender as ToolStripMenuItem;
        if (!(tsi.Tag is DexiReportGroup))
            return;

        DexiReportGroup reps = tsi.Tag as DexiReportGroup;

        reps.AddReport(SelectedReport.Copy());
      }

    private void MoveToTab(object sender, EventArgs e)
      {
        if (fUpdateLevel > 0)
            return;

        if (SelectedReport == null)
            return;

        if (!(sender is ToolStripMenuItem))
            return;

        ToolStripMenuItem tsi = sender as ToolStripMenuItem;
        if (!(tsi.Tag is DexiReportGroup))
            return;

        DexiReportGroup reps = tsi.Tag as DexiReportGroup;

        reps.AddReport(SelectedReport.Copy());
      
        // The delete handler removes the original and selects its neighbour. The sender is passed
        // on but not used there.
        ItemToolDelete_Click(sender, e);
      }

    /// <summary>
    /// Keeps some row selected: if nothing is selected, the last selected report is chosen,
    /// otherwise the first one. The raised fUpdateLevel makes the SelectionChanged events caused by
    /// SelectObject return at once.
    /// </summary>
    protected void SelectionChanged()
      {
        if (fUpdateLevel > 0)
            return;

        if (ViewReports == null)
            return;
  
        fUpdateLevel++;
        try
          {
           DexiReport sel = SelectedReport;
            if (SelectedReport == null)
              {
               if (fLastSelected != null)
                    ViewReports.SelectObject(fLastSelected);
               else
                if (fReports.RptCount > 0)
                    ViewReports.SelectObject(fReports[0]);
              }

            sel = SelectedReport;
            if (sel != null)
              {
               ViewReports.RefreshObject(sel);
              }
                         
            fLastSelected = SelectedReport;
            }
        finally
          {
            fUpdateLevel--;
          } 

        // This call comes after the finally block because UpdateForm also returns while
        // fUpdateLevel is positive.
        UpdateForm(); 
      }

    /// <summary>
    /// Opens a modal parameters dialog for the selected report. Only on OK are the parameters and
    /// title written back. Chart parameters, if any, then take their selection from the new
    /// parameters.
    /// </summary>
    protected void ReportSettings()
      {
        if (fUpdateLevel > 0)
            return;

        DexiReport rep = SelectedReport;
        if (rep == null)
            return;

        FormReportParameters frm = new FormReportParameters();
         
        try
          {           
            frm.SetForm(rep, true);
            if (frm.ShowDialog() == DialogResult.OK)
              {
                rep.Parameters = frm.Parameters;
                if (rep.ChartParameters != null)
                    rep.ChartParameters.AssignSelection(rep.Parameters);
                rep.Title = frm.ReportTitle;
                ViewReports.RefreshObjects(fReports.Reports);
              }
          }
        finally
          {
            // The dialog is disposed in the finally block, so this also happens when an exception
            // is thrown.
            frm?.Dispose();
          }
        
      }

    /// <summary>
    /// New reports go to the end of the group and become the selection. SelectionChanged then
    /// updates the enabled buttons.
    /// </summary>
    protected void AddReport(DexiReport aReport)
      {
        fReports.AddReport(aReport);
        ViewReports.SetObjects(fReports.Reports);
        ViewReports.SelectObject(aReport);
        SelectionChanged();  
      }

    protected void UpdateReportTabs()
      {
        int j;
        // Every item except index 0, the fixed "New tab" entry, is removed. Counting down keeps
        // the indexes still to be visited from shifting as items are removed.
        for (j = ItemToolCopy.DropDownItems.Count - 1; j >= 1; j--)
            ItemToolCopy.DropDownItems.RemoveAt(j);

        for (j = ItemToolMove.DropDownItems.Count - 1; j >= 1; j--)
            ItemToolMove.DropDownItems.RemoveAt(j);

        if (fModel.Reports != null)
          {
            foreach (DexiReportGroup rps in fModel.Reports)
              {
                // The current group is skipped, because copying or moving a report into its own
                // group is not offered.
                if (rps == fReports)
                    continue;

                // Each target group gets separate items in the Copy and Move menus, because a
                // ToolStripItem belongs to only one owner collection at a time.
                ToolStripMenuItem tsi = new ToolStripMenuItem();
                tsi.Text = rps.Title;
                tsi.Tag = rps;
               
                tsi.Click += new EventHandler(CopyToTab);
                ItemToolCopy.DropDownItems.Add(tsi);

                tsi = new ToolStripMenuItem();
                tsi.Text = rps.Title;
                tsi.Tag = rps;
                tsi.Click += new EventHandler(MoveToTab);
               
                ItemToolMove.DropDownItems.Add(tsi);
               }
          }
      }
    


    #endregion


    #region Controls
  
    #region Initialization


    private IContainer components = null;

    private ToolStripMenuItem ItemToolAddEvalTab;

    private ToolStripMenuItem ItemToolAddStat;
    
    private ToolStripMenuItem ItemPopShow;

    private ToolStripMenuItem ItemAddFnc;

    private OLVColumn ColReport;

    private ToolStripMenuItem ItemToolAddScales;

    private ToolStripMenuItem ItemToolAddAttDescr;

    private ToolStripMenuItem ItemPopDuplicate;

    private ToolStripMenuItem ItemPopDelete;

    private ToolStripMenuItem ItemPopUnSelectAll;

    private ToolStripMenuItem ItemPopSelectAll;

    private ToolStripMenuItem ItemPopMoveDown;

    private ToolStripMenuItem ItemPopMoveUp;

    private ToolStripMenuItem ItemPopSettings;

    private ContextMenuStrip RptManagerMenu;

    private TabPage PageElements;

    private ToolStripMenuItem ItemToolAddAlt;

    private CtrlRptFormat CtrlFormat;

    private TabControl TabsReports;

    private TabPage PageFormat;

    private ToolStripMenuItem ItemToolAddModel;

    private ToolStripMenuItem ItemToolAddAttInfo;

    private ToolStripMenuItem ItemToolAddAttTree;

    private ToolStripMenuItem ItemToolAddFncSum;

    private ToolStripMenuItem ItemToolAddWeights;

    private ToolStripMenuItem ItemToolAddEval;

    private ToolStripDropDownButton ItemToolAdd;

    private ToolStripButton ImgToolUnSelectAll;

    private ToolStripButton ItemToolSelectAll;

    private ToolStripMenuItem ItemToolShow;

    private ToolStripMenuItem ItemToolCopy;

    private ToolStripMenuItem ItemToolCopyNewTab;

    private ToolStripMenuItem ItemToolMove;

    private ToolStripMenuItem ItemToolMoveNewTab;

    private ToolStripButton ItemToolDuplicate;

    private ToolStripButton ItemToolDelete;

    private ToolStripDropDownButton ItemToolOpen;

    private ToolStripButton ItemToolMoveDown;

    private ToolStripButton ItemToolMoveUp;

    private ToolStripButton ItemToolSettings;

    private ObjectListView ViewReports;

    private ImageList AutoImages;

    private ToolStripSeparator toolStripSeparator4;

    private ToolStripSeparator toolStripSeparator2;

    private ToolStripSeparator toolStripSeparator1;

    private HeaderFormatStyle HeaderFormat;

    private Panel TablePannel;

    private Panel ButtonPanel;

    private ToolStrip FormTool;

    private Button BtnOK;

    /// <summary>
    /// Set by SetForm. Every action uses this to create reports, mark changes and find sibling
    /// groups.
    /// </summary>
    private DexiModel fModel;
    private DexiReportGroup fReports;
    /// <summary>
    /// The fallback that SelectionChanged reselects when the list loses its selection.
    /// </summary>
    private DexiReport fLastSelected;
    /// <summary>
    /// Re-entrancy depth. Positive while SelectionChanged or UpdateForm is running, and the guarded
    /// handlers do nothing during that time.
    /// </summary>
    private int fUpdateLevel;

    private void InitializeComponent()
      {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReportManager));
            BrightIdeasSoftware.HeaderStateStyle headerStateStyle1 = new BrightIdeasSoftware.HeaderStateStyle();
            BrightIdeasSoftware.HeaderStateStyle headerStateStyle2 = new BrightIdeasSoftware.HeaderStateStyle();
            BrightIdeasSoftware.HeaderStateStyle headerStateStyle3 = new BrightIdeasSoftware.HeaderStateStyle();
            this.FormTool = new System.Windows.Forms.ToolStrip();
            this.ItemToolSettings = new System.Windows.Forms.ToolStripButton();
            this.ItemToolAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.ItemToolAddModel = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolAddStat = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolAddAttInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolAddAttTree = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolAddAttDescr = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolAddScales = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemAddFnc = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolAddFncSum = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolAddWeights = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolAddAlt = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolAddEval = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolAddEvalTab = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolDelete = new System.Windows.Forms.ToolStripButton();
            this.ItemToolDuplicate = new System.Windows.Forms.ToolStripButton();
            this.ItemToolOpen = new System.Windows.Forms.ToolStripDropDownButton();
            this.ItemToolShow = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolCopyNewTab = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolMove = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolMoveNewTab = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemToolMoveDown = new System.Windows.Forms.ToolStripButton();
            this.ItemToolMoveUp = new System.Windows.Forms.ToolStripButton();
            this.ItemToolSelectAll = new System.Windows.Forms.ToolStripButton();
            this.ImgToolUnSelectAll = new System.Windows.Forms.ToolStripButton();
            this.ButtonPanel = new System.Windows.Forms.Panel();
            this.BtnOK = new System.Windows.Forms.Button();
            this.TablePannel = new System.Windows.Forms.Panel();
            this.TabsReports = new System.Windows.Forms.TabControl();
            this.PageElements = new System.Windows.Forms.TabPage();
            this.ViewReports = new BrightIdeasSoftware.ObjectListView();
            this.ColReport = new BrightIdeasSoftware.OLVColumn();
            this.RptManagerMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ItemPopSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemPopShow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ItemPopDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemPopDuplicate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ItemPopMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemPopMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ItemPopSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemPopUnSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.PageFormat = new System.Windows.Forms.TabPage();
            this.CtrlFormat = new DexiWin.CtrlRptFormat();
            this.HeaderFormat = new BrightIdeasSoftware.HeaderFormatStyle();
            this.AutoImages = new System.Windows.Forms.ImageList(this.components);
            this.FormTool.SuspendLayout();
            this.ButtonPanel.SuspendLayout();
            this.TablePannel.SuspendLayout();
            this.TabsReports.SuspendLayout();
            this.PageElements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ViewReports)).BeginInit();
            this.RptManagerMenu.SuspendLayout();
            this.PageFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // FormTool
            // 
            this.FormTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemToolSettings,
            this.ItemToolAdd,
            this.ItemToolDelete,
            this.ItemToolDuplicate,
            this.ItemToolOpen,
            this.ItemToolMoveDown,
            this.ItemToolMoveUp,
            this.ItemToolSelectAll,
            this.ImgToolUnSelectAll});
            this.FormTool.Location = new System.Drawing.Point(0, 0);
            this.FormTool.Name = "FormTool";
            this.FormTool.Size = new System.Drawing.Size(729, 25);
            this.FormTool.TabIndex = 13;
            // 
            // ItemToolSettings
            // 
            this.ItemToolSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ItemToolSettings.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolSettings.Image")));
            this.ItemToolSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ItemToolSettings.Name = "ItemToolSettings";
            this.ItemToolSettings.Size = new System.Drawing.Size(23, 22);
            this.ItemToolSettings.Text = "Report parameters";
            this.ItemToolSettings.Click += new System.EventHandler(this.ItemToolSettings_Click);
            // 
            // ItemToolAdd
            // 
            this.ItemToolAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ItemToolAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemToolAddModel,
            this.ItemToolAddStat,
            this.ItemToolAddAttInfo,
            this.ItemToolAddAttTree,
            this.ItemToolAddAttDescr,
            this.ItemToolAddScales,
            this.ItemAddFnc,
            this.ItemToolAddFncSum,
            this.ItemToolAddWeights,
            this.ItemToolAddAlt,
            this.ItemToolAddEval,
            this.ItemToolAddEvalTab});
            this.ItemToolAdd.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolAdd.Image")));
            this.ItemToolAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ItemToolAdd.Name = "ItemToolAdd";
            this.ItemToolAdd.Size = new System.Drawing.Size(29, 22);
            this.ItemToolAdd.Text = "Add report element";
            // 
            // ItemToolAddModel
            // 
            this.ItemToolAddModel.Name = "ItemToolAddModel";
            this.ItemToolAddModel.Size = new System.Drawing.Size(200, 22);
            this.ItemToolAddModel.Text = "&Model description";
            this.ItemToolAddModel.ToolTipText = "Model name and description";
            this.ItemToolAddModel.Click += new System.EventHandler(this.ItemToolAddModel_Click);
            // 
            // ItemToolAddStat
            // 
            this.ItemToolAddStat.Name = "ItemToolAddStat";
            this.ItemToolAddStat.Size = new System.Drawing.Size(200, 22);
            this.ItemToolAddStat.Text = "Model statistics";
            this.ItemToolAddStat.ToolTipText = "Model statistics";
            this.ItemToolAddStat.Click += new System.EventHandler(this.ItemToolAddStat_Click);
            // 
            // ItemToolAddAttInfo
            // 
            this.ItemToolAddAttInfo.Name = "ItemToolAddAttInfo";
            this.ItemToolAddAttInfo.Size = new System.Drawing.Size(200, 22);
            this.ItemToolAddAttInfo.Text = "Attribute &information";
            this.ItemToolAddAttInfo.ToolTipText = "Traverse the model and display: attribute name, description, scale and function (" +
    "selectable)";
            this.ItemToolAddAttInfo.Click += new System.EventHandler(this.ItemToolAddAttInfo_Click);
            // 
            // ItemToolAddAttTree
            // 
            this.ItemToolAddAttTree.Name = "ItemToolAddAttTree";
            this.ItemToolAddAttTree.Size = new System.Drawing.Size(200, 22);
            this.ItemToolAddAttTree.Text = "Attribute &tree";
            this.ItemToolAddAttTree.ToolTipText = "Show model structure together with: attribute description, scale, function summar" +
    "y (selectable)";
            this.ItemToolAddAttTree.Click += new System.EventHandler(this.ItemToolAddAttTree_Click);
            // 
            // ItemToolAddAttDescr
            // 
            this.ItemToolAddAttDescr.AccessibleRole = System.Windows.Forms.AccessibleRole.PageTabList;
            this.ItemToolAddAttDescr.Name = "ItemToolAddAttDescr";
            this.ItemToolAddAttDescr.Size = new System.Drawing.Size(200, 22);
            this.ItemToolAddAttDescr.Text = "    Attribute &descriptions";
            this.ItemToolAddAttDescr.ToolTipText = "Show model structure together with attribute descriptions";
            this.ItemToolAddAttDescr.Click += new System.EventHandler(this.ItemToolAddAttDescr_Click);
            // 
            // ItemToolAddScales
            // 
            this.ItemToolAddScales.Name = "ItemToolAddScales";
            this.ItemToolAddScales.Size = new System.Drawing.Size(200, 22);
            this.ItemToolAddScales.Text = "    &Scales";
            this.ItemToolAddScales.ToolTipText = "Show model structure together with scales";
            this.ItemToolAddScales.Click += new System.EventHandler(this.ItemToolAddScales_Click);
            // 
            // ItemAddFnc
            // 
            this.ItemAddFnc.Name = "ItemAddFnc";
            this.ItemAddFnc.Size = new System.Drawing.Size(200, 22);
            this.ItemAddFnc.Text = "    &Function summary";
            this.ItemAddFnc.ToolTipText = "Show model structure together with function summaries";
            this.ItemAddFnc.Click += new System.EventHandler(this.ItemToolAddFncSum_Click);
            // 
            // ItemToolAddFncSum
            // 
            this.ItemToolAddFncSum.Name = "ItemToolAddFncSum";
            this.ItemToolAddFncSum.Size = new System.Drawing.Size(200, 22);
            this.ItemToolAddFncSum.Text = "F&unction information";
            this.ItemToolAddFncSum.ToolTipText = "Show model structure together with function information";
            this.ItemToolAddFncSum.Click += new System.EventHandler(this.ItemToolAddFnc_Click);
            // 
            // ItemToolAddWeights
            // 
            this.ItemToolAddWeights.Name = "ItemToolAddWeights";
            this.ItemToolAddWeights.Size = new System.Drawing.Size(200, 22);
            this.ItemToolAddWeights.Text = "&Weights tree";
            this.ItemToolAddWeights.ToolTipText = "Show model structure together with attribute weights";
            this.ItemToolAddWeights.Click += new System.EventHandler(this.ItemToolAddWeights_Click);
            // 
            // ItemToolAddAlt
            // 
            this.ItemToolAddAlt.Name = "ItemToolAddAlt";
            this.ItemToolAddAlt.Size = new System.Drawing.Size(200, 22);
            this.ItemToolAddAlt.Text = "&Alternatives";
            this.ItemToolAddAlt.ToolTipText = "Show alternatives\' descriptions (input data))";
            this.ItemToolAddAlt.Click += new System.EventHandler(this.ItemToolAddAlt_Click);
            // 
            // ItemToolAddEval
            // 
            this.ItemToolAddEval.Name = "ItemToolAddEval";
            this.ItemToolAddEval.Size = new System.Drawing.Size(200, 22);
            this.ItemToolAddEval.Text = "&Evaluation results";
            this.ItemToolAddEval.ToolTipText = "Show model structure together evaluation results";
            this.ItemToolAddEval.Click += new System.EventHandler(this.ItemToolAddEval_Click);
            // 
            // ItemToolAddEvalTab
            // 
            this.ItemToolAddEvalTab.Name = "ItemToolAddEvalTab";
            this.ItemToolAddEvalTab.Size = new System.Drawing.Size(200, 22);
            this.ItemToolAddEvalTab.Text = "Evaluation table";
            this.ItemToolAddEvalTab.ToolTipText = "Show alternatives and evaluation results in an Alt\\Att tabular form";
            this.ItemToolAddEvalTab.Click += new System.EventHandler(this.ItemToolAddEvalTab_Click);
            // 
            // ItemToolDelete
            // 
            this.ItemToolDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ItemToolDelete.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolDelete.Image")));
            this.ItemToolDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ItemToolDelete.Name = "ItemToolDelete";
            this.ItemToolDelete.Size = new System.Drawing.Size(23, 22);
            this.ItemToolDelete.Text = "Delete report element";
            this.ItemToolDelete.Click += new System.EventHandler(this.ItemToolDelete_Click);
            // 
            // ItemToolDuplicate
            // 
            this.ItemToolDuplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ItemToolDuplicate.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolDuplicate.Image")));
            this.ItemToolDuplicate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ItemToolDuplicate.Name = "ItemToolDuplicate";
            this.ItemToolDuplicate.Size = new System.Drawing.Size(23, 22);
            this.ItemToolDuplicate.Text = "Duplicate report element";
            this.ItemToolDuplicate.Click += new System.EventHandler(this.ItemToolDuplicate_Click);
            // 
            // ItemToolOpen
            // 
            this.ItemToolOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ItemToolOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemToolShow,
            this.ItemToolCopy,
            this.ItemToolMove});
            this.ItemToolOpen.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolOpen.Image")));
            this.ItemToolOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ItemToolOpen.Name = "ItemToolOpen";
            this.ItemToolOpen.Size = new System.Drawing.Size(29, 22);
            this.ItemToolOpen.Text = "Open, copy or move report element";
            // 
            // ItemToolShow
            // 
            this.ItemToolShow.Image = global::DEXiWin.Properties.Resources.PrevWindow;
            this.ItemToolShow.Name = "ItemToolShow";
            this.ItemToolShow.Size = new System.Drawing.Size(170, 22);
            this.ItemToolShow.Text = "Show in a &window";
            this.ItemToolShow.Click += new System.EventHandler(this.ItemToolShow_Click);
            // 
            // ItemToolCopy
            // 
            this.ItemToolCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemToolCopyNewTab});
            this.ItemToolCopy.Name = "ItemToolCopy";
            this.ItemToolCopy.Size = new System.Drawing.Size(170, 22);
            this.ItemToolCopy.Text = "&Copy to";
            // 
            // ItemToolCopyNewTab
            // 
            this.ItemToolCopyNewTab.Name = "ItemToolCopyNewTab";
            this.ItemToolCopyNewTab.Size = new System.Drawing.Size(118, 22);
            this.ItemToolCopyNewTab.Text = "&New tab";
            this.ItemToolCopyNewTab.Click += new System.EventHandler(this.ItemToolCopyNewTab_Click);
            // 
            // ItemToolMove
            // 
            this.ItemToolMove.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemToolMoveNewTab});
            this.ItemToolMove.Name = "ItemToolMove";
            this.ItemToolMove.Size = new System.Drawing.Size(170, 22);
            this.ItemToolMove.Text = "&Move to";
            // 
            // ItemToolMoveNewTab
            // 
            this.ItemToolMoveNewTab.Name = "ItemToolMoveNewTab";
            this.ItemToolMoveNewTab.Size = new System.Drawing.Size(118, 22);
            this.ItemToolMoveNewTab.Text = "&New tab";
            this.ItemToolMoveNewTab.Click += new System.EventHandler(this.ItemToolMoveNewTab_Click);
            // 
            // ItemToolMoveDown
            // 
            this.ItemToolMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ItemToolMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolMoveDown.Image")));
            this.ItemToolMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ItemToolMoveDown.Name = "ItemToolMoveDown";
            this.ItemToolMoveDown.Size = new System.Drawing.Size(23, 22);
            this.ItemToolMoveDown.Text = "Move down";
            this.ItemToolMoveDown.ToolTipText = "Move report down";
            this.ItemToolMoveDown.Click += new System.EventHandler(this.ItemToolMoveDown_Click);
            // 
            // ItemToolMoveUp
            // 
            this.ItemToolMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ItemToolMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolMoveUp.Image")));
            this.ItemToolMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ItemToolMoveUp.Name = "ItemToolMoveUp";
            this.ItemToolMoveUp.Size = new System.Drawing.Size(23, 22);
            this.ItemToolMoveUp.Text = "Move up";
            this.ItemToolMoveUp.ToolTipText = "Move report up";
            this.ItemToolMoveUp.Click += new System.EventHandler(this.ItemToolMoveUp_Click);
            // 
            // ItemToolSelectAll
            // 
            this.ItemToolSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ItemToolSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolSelectAll.Image")));
            this.ItemToolSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ItemToolSelectAll.Name = "ItemToolSelectAll";
            this.ItemToolSelectAll.Size = new System.Drawing.Size(23, 22);
            this.ItemToolSelectAll.Text = "Select all report elements";
            this.ItemToolSelectAll.Click += new System.EventHandler(this.ItemToolSelectAll_Click);
            // 
            // ImgToolUnSelectAll
            // 
            this.ImgToolUnSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ImgToolUnSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("ImgToolUnSelectAll.Image")));
            this.ImgToolUnSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImgToolUnSelectAll.Name = "ImgToolUnSelectAll";
            this.ImgToolUnSelectAll.Size = new System.Drawing.Size(23, 22);
            this.ImgToolUnSelectAll.Text = "Unselect all report elements";
            this.ImgToolUnSelectAll.Click += new System.EventHandler(this.ImgToolUnSelectAll_Click);
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.BtnOK);
            this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonPanel.Location = new System.Drawing.Point(0, 530);
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new System.Drawing.Size(729, 45);
            this.ButtonPanel.TabIndex = 15;
            // 
            // BtnOK
            // 
            this.BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOK.Location = new System.Drawing.Point(12, 10);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(75, 23);
            this.BtnOK.TabIndex = 9;
            this.BtnOK.Text = "&Close";
            this.BtnOK.UseVisualStyleBackColor = true;
            // 
            // TablePannel
            // 
            this.TablePannel.Controls.Add(this.TabsReports);
            this.TablePannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TablePannel.Location = new System.Drawing.Point(0, 25);
            this.TablePannel.Name = "TablePannel";
            this.TablePannel.Size = new System.Drawing.Size(729, 505);
            this.TablePannel.TabIndex = 16;
            // 
            // TabsReports
            // 
            this.TabsReports.Controls.Add(this.PageElements);
            this.TabsReports.Controls.Add(this.PageFormat);
            this.TabsReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabsReports.Location = new System.Drawing.Point(0, 0);
            this.TabsReports.Name = "TabsReports";
            this.TabsReports.SelectedIndex = 0;
            this.TabsReports.Size = new System.Drawing.Size(729, 505);
            this.TabsReports.TabIndex = 16;
            // 
            // PageElements
            // 
            this.PageElements.Controls.Add(this.ViewReports);
            this.PageElements.Location = new System.Drawing.Point(4, 22);
            this.PageElements.Name = "PageElements";
            this.PageElements.Padding = new System.Windows.Forms.Padding(3);
            this.PageElements.Size = new System.Drawing.Size(721, 479);
            this.PageElements.TabIndex = 0;
            this.PageElements.Text = "Elements";
            this.PageElements.UseVisualStyleBackColor = true;
            // 
            // ViewReports
            // 
            this.ViewReports.AllColumns.Add(this.ColReport);
            this.ViewReports.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            this.ViewReports.CellEditUseWholeCell = false;
            this.ViewReports.CheckBoxes = true;
            this.ViewReports.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColReport});
            this.ViewReports.ContextMenuStrip = this.RptManagerMenu;
            this.ViewReports.Cursor = System.Windows.Forms.Cursors.Default;
            this.ViewReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ViewReports.HasCollapsibleGroups = false;
            this.ViewReports.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ViewReports.HideSelection = false;
            this.ViewReports.IsSearchOnSortColumn = false;
            this.ViewReports.Location = new System.Drawing.Point(3, 3);
            this.ViewReports.MultiSelect = false;
            this.ViewReports.Name = "ViewReports";
            this.ViewReports.SelectAllOnControlA = false;
            this.ViewReports.SelectColumnsMenuStaysOpen = false;
            this.ViewReports.SelectColumnsOnRightClick = false;
            this.ViewReports.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.ViewReports.ShowGroups = false;
            this.ViewReports.Size = new System.Drawing.Size(715, 473);
            this.ViewReports.TabIndex = 15;
            this.ViewReports.UseCompatibleStateImageBehavior = false;
            this.ViewReports.View = System.Windows.Forms.View.Details;
            this.ViewReports.SelectionChanged += new System.EventHandler(this.ViewReports_SelectionChanged);
            this.ViewReports.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ViewReports_KeyDown);
            this.ViewReports.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ViewReports_MouseDoubleClick);
            // 
            // ColReport
            // 
            this.ColReport.AspectName = "Title";
            this.ColReport.FillsFreeSpace = true;
            this.ColReport.Groupable = false;
            this.ColReport.Hideable = false;
            this.ColReport.MinimumWidth = 20;
            this.ColReport.Searchable = false;
            this.ColReport.Sortable = false;
            this.ColReport.Text = "";
            this.ColReport.ToolTipText = "Report";
            this.ColReport.UseFiltering = false;
            this.ColReport.Width = 30;
            // 
            // RptManagerMenu
            // 
            this.RptManagerMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemPopSettings,
            this.ItemPopShow,
            this.toolStripSeparator4,
            this.ItemPopDelete,
            this.ItemPopDuplicate,
            this.toolStripSeparator2,
            this.ItemPopMoveUp,
            this.ItemPopMoveDown,
            this.toolStripSeparator1,
            this.ItemPopSelectAll,
            this.ItemPopUnSelectAll});
            this.RptManagerMenu.Name = "FunctMenu";
            this.RptManagerMenu.Size = new System.Drawing.Size(246, 198);
            // 
            // ItemPopSettings
            // 
            this.ItemPopSettings.Image = global::DEXiWin.Properties.Resources.ImgSettings;
            this.ItemPopSettings.Name = "ItemPopSettings";
            this.ItemPopSettings.Size = new System.Drawing.Size(245, 22);
            this.ItemPopSettings.Text = "Report parameters";
            this.ItemPopSettings.Click += new System.EventHandler(this.ItemToolSettings_Click);
            // 
            // ItemPopShow
            // 
            this.ItemPopShow.Image = global::DEXiWin.Properties.Resources.PrevWindow;
            this.ItemPopShow.Name = "ItemPopShow";
            this.ItemPopShow.Size = new System.Drawing.Size(245, 22);
            this.ItemPopShow.Text = "Show in a &window";
            this.ItemPopShow.Click += new System.EventHandler(this.ItemToolShow_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(242, 6);
            // 
            // ItemPopDelete
            // 
            this.ItemPopDelete.Image = global::DEXiWin.Properties.Resources.ImgReportDelete;
            this.ItemPopDelete.Name = "ItemPopDelete";
            this.ItemPopDelete.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Back)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.ItemPopDelete.Size = new System.Drawing.Size(245, 22);
            this.ItemPopDelete.Text = "Delete report element";
            this.ItemPopDelete.Click += new System.EventHandler(this.ItemToolDelete_Click);
            // 
            // ItemPopDuplicate
            // 
            this.ItemPopDuplicate.Image = global::DEXiWin.Properties.Resources.ImgReportDuplicate;
            this.ItemPopDuplicate.Name = "ItemPopDuplicate";
            this.ItemPopDuplicate.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.ItemPopDuplicate.Size = new System.Drawing.Size(245, 22);
            this.ItemPopDuplicate.Text = "Duplicate report element";
            this.ItemPopDuplicate.Click += new System.EventHandler(this.ItemToolDuplicate_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(242, 6);
            // 
            // ItemPopMoveUp
            // 
            this.ItemPopMoveUp.Image = global::DEXiWin.Properties.Resources.ImgMoveUp;
            this.ItemPopMoveUp.Name = "ItemPopMoveUp";
            this.ItemPopMoveUp.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.ItemPopMoveUp.Size = new System.Drawing.Size(245, 22);
            this.ItemPopMoveUp.Text = "Move up";
            this.ItemPopMoveUp.ToolTipText = "Move attribute up";
            this.ItemPopMoveUp.Click += new System.EventHandler(this.ItemToolMoveUp_Click);
            // 
            // ItemPopMoveDown
            // 
            this.ItemPopMoveDown.Image = global::DEXiWin.Properties.Resources.ImgMoveDown;
            this.ItemPopMoveDown.Name = "ItemPopMoveDown";
            this.ItemPopMoveDown.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.ItemPopMoveDown.Size = new System.Drawing.Size(245, 22);
            this.ItemPopMoveDown.Text = "Move down";
            this.ItemPopMoveDown.ToolTipText = "Move attribute down";
            this.ItemPopMoveDown.Click += new System.EventHandler(this.ItemToolMoveDown_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(242, 6);
            // 
            // ItemPopSelectAll
            // 
            this.ItemPopSelectAll.Image = global::DEXiWin.Properties.Resources.ImgCheck;
            this.ItemPopSelectAll.Name = "ItemPopSelectAll";
            this.ItemPopSelectAll.Size = new System.Drawing.Size(245, 22);
            this.ItemPopSelectAll.Text = "Select &all";
            this.ItemPopSelectAll.Click += new System.EventHandler(this.ItemToolSelectAll_Click);
            // 
            // ItemPopUnSelectAll
            // 
            this.ItemPopUnSelectAll.Image = global::DEXiWin.Properties.Resources.ImgClear;
            this.ItemPopUnSelectAll.Name = "ItemPopUnSelectAll";
            this.ItemPopUnSelectAll.Size = new System.Drawing.Size(245, 22);
            this.ItemPopUnSelectAll.Text = "&Unselect all";
            this.ItemPopUnSelectAll.Click += new System.EventHandler(this.ImgToolUnSelectAll_Click);
            // 
            // PageFormat
            // 
            this.PageFormat.Controls.Add(this.CtrlFormat);
            this.PageFormat.Location = new System.Drawing.Point(4, 22);
            this.PageFormat.Name = "PageFormat";
            this.PageFormat.Padding = new System.Windows.Forms.Padding(3);
            this.PageFormat.Size = new System.Drawing.Size(721, 479);
            this.PageFormat.TabIndex = 1;
            this.PageFormat.Text = "Format";
            this.PageFormat.UseVisualStyleBackColor = true;
            // 
            // CtrlFormat
            // 
            this.CtrlFormat.CanEditTitle = true;
            this.CtrlFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CtrlFormat.Location = new System.Drawing.Point(3, 3);
            this.CtrlFormat.Name = "CtrlFormat";
            this.CtrlFormat.Size = new System.Drawing.Size(715, 473);
            this.CtrlFormat.TabIndex = 0;
            // 
            // HeaderFormat
            // 
            this.HeaderFormat.Hot = headerStateStyle1;
            this.HeaderFormat.Normal = headerStateStyle2;
            this.HeaderFormat.Pressed = headerStateStyle3;
            // 
            // AutoImages
            // 
            this.AutoImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("AutoImages.ImageStream")));
            this.AutoImages.TransparentColor = System.Drawing.Color.Transparent;
            this.AutoImages.Images.SetKeyName(0, "ImgAutoNone");
            this.AutoImages.Images.SetKeyName(1, "ImgAutoDominance");
            this.AutoImages.Images.SetKeyName(2, "ImgAutoWeights");
            this.AutoImages.Images.SetKeyName(3, "ImgAutoAll");
            // 
            // FormReportManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 575);
            this.Controls.Add(this.TablePannel);
            this.Controls.Add(this.ButtonPanel);
            this.Controls.Add(this.FormTool);
            this.Name = "FormReportManager";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report manager";
            this.Activated += new System.EventHandler(this.FormReportManager_Activated);
            this.FormTool.ResumeLayout(false);
            this.FormTool.PerformLayout();
            this.ButtonPanel.ResumeLayout(false);
            this.TablePannel.ResumeLayout(false);
            this.TabsReports.ResumeLayout(false);
            this.PageElements.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ViewReports)).EndInit();
            this.RptManagerMenu.ResumeLayout(false);
            this.PageFormat.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion



    #endregion

    #region Public

    // current form selection

    public void SetForm(DexiReportGroup aReports)
      {
        fModel = aReports.Model;
        fReports = aReports;
        // Called on the group before its reports are listed.
        fReports.UpdateAttributeSelection();

        ViewReports.SetObjects(fReports.Reports);
        // The first report is selected so that the per-report buttons start enabled when the group
        // is not empty.
        if (fReports.RptCount > 0)
            ViewReports.SelectObject(fReports[0]);

        CtrlFormat.SetForm(aReports, null, false);
        // The title can be edited only for groups that the model does not report as primary.
        CtrlFormat.CanEditTitle = !fModel.ReportIsPrimary(aReports);

        UpdateReportTabs();
        UpdateForm();
      }
              
    /// <summary>
    /// Enables the actions according to the selection. For example, with 3 reports and index 0
    /// selected, Move up is disabled and Move down is enabled. With index 2 selected, the reverse
    /// holds. With no selection, both are disabled.
    /// </summary>
    public void UpdateForm()
      {
        if (fUpdateLevel > 0)
            return;

        fUpdateLevel++;
        try
          {
            bool r = (SelectedReport != null);
            
            int idx = fReports.ReportIndex(SelectedReport);

            AppUtils.Enable(r, ItemToolSettings, ItemToolDelete, 
                               ItemToolDuplicate, ItemToolOpen);
            
            AppUtils.Enable(r, ItemPopSettings, ItemPopShow, 
                               ItemPopDelete, ItemPopDuplicate);

            AppUtils.Enable(r, ItemToolShow, ItemToolCopy, ItemToolMove);
                                        
            // The toolbar buttons and the context-menu items are set together, so both routes to
            // an action always agree.
            AppUtils.Enable(r && idx > 0, ItemToolMoveUp, ItemPopMoveUp);
                                
            AppUtils.Enable(r && idx < fReports.RptCount - 1, ItemToolMoveDown, 
                                                      ItemPopMoveDown);
          
          }
        finally
          {
            fUpdateLevel--;
          }
      }

    #endregion
  }
}
