/*
 * Shows a chart of a DexiModel's evaluation for the attributes checked in a tree and the
 * alternatives checked in a reorderable list, next to a tab of format settings. Selections and
 * format values are kept in the model's ChartParameters (fParameters): the list check-box
 * delegates write to it directly, and most handlers then call SaveState, ReDraw and UpdateForm in
 * that order. ReDraw chooses a chart class from the number of selected attributes through
 * MakeChart and shows it as a metafile, or as a bitmap under Mono. fUpdateLevel is a guard
 * counter: while the form pushes values into its own controls, the change events those controls
 * raise return early. DoEnter runs on every visibility change; it re-evaluates the model when
 * needed and reloads both lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using BrightIdeasSoftware;

using DexiLibrary;
using DexiUtils;


namespace DexiWin
{
  public class CtrlFormCharts : CtrlForm
  {
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Greater than zero while the form itself is changing its controls. Handlers that check it
    /// return at once, so those changes are not written back into fParameters and do not trigger a
    /// redraw.
    /// </summary>
    private int fUpdateLevel;

    private DexiModel fModel;
    private DexiChartParameters fParameters;
    private DexiEvalChart fChart;
    /// <summary>
    /// Inputs collected from the root in DoEnter. "Select all attributes" uses this list, so it is
    /// only filled once DoEnter has run.
    /// </summary>
    private DexiList<DexiAttribute> fAttList;
    /// <summary>
    /// The alternatives in the order they are displayed. fAltOrder holds the same order as model
    /// indices, and UpdateAltOrder keeps it a full permutation of 0..AltCount-1.
    /// </summary>
    private List<AlternativeObject> fAltList;
    private int[] fAltOrder;

    public CtrlFormCharts()
      : base()
    {
      InitializeComponent();

      CtrlMenu = FormMenu;
      CtrlTool = FormTool;

      Palettes.Items.Clear();
      Palettes.Items.AddRange(ColorPalettes.Palettes.ToArray());
      Palettes.SelectedIndex = 0;

      AutoScroll = false;
      AutoScroll = true;
      // Both fill the chart panel. ReDraw shows one and hides the other, and charts are drawn at
      // ChartPicture's current pixel size.
      ChartPicture.Dock = DockStyle.Fill;
      LblMessage.Dock = DockStyle.Fill;

      AttList.SmallImageList = AppData.ModelImages;
      // Only aggregate attributes can be expanded; their children are all of their inputs.
      AttList.CanExpandGetter = delegate(object x)
        {
          return x is DexiAttribute && (x as DexiAttribute).IsAggregate; 
        };
      AttList.ChildrenGetter = delegate(object x)
        {
          return (x is DexiAttribute) ? (x as DexiAttribute).AllInputs() : null; 
        };
      ColAttribute.ImageGetter = AttributeImage;
      // The getter checks IsExplicitlySelected, so a box is ticked only for attributes named
      // explicitly in fParameters.
      AttList.BooleanCheckStateGetter = delegate(object x)
        {
          return x is DexiAttribute && fParameters.IsExplicitlySelected(x as DexiAttribute); 
        };
      // The putter writes the change straight into fParameters. The ItemChecked handler then saves
      // and redraws.
      AttList.BooleanCheckStatePutter = delegate(object x, bool chk)
        {
          if (x is DexiAttribute)
          {
            if (chk)
            {
              fParameters.SelectAttribute(x as DexiAttribute);
            }
            else
            {
              fParameters.UnSelectAttribute(x as DexiAttribute);
            }
          }
          return false; 
        };
      AltList.BooleanCheckStateGetter = delegate(object x)
        {
          return x is AlternativeObject && fParameters.IsSelected((x as AlternativeObject).Index); 
        };
      // Unselecting also passes Model.AltCount to fParameters.
      AltList.BooleanCheckStatePutter = delegate(object x, bool chk)
        {
          if (x is AlternativeObject)
          {
            if (chk)
            {
              fParameters.SelectAlternative((x as AlternativeObject).Index);
            }
            else
            {
              fParameters.UnSelectAlternative((x as AlternativeObject).Index, Model.AltCount);
            }
          }
          return false; 
        };
    }


    /// <summary>
    /// The attribute's icon in AppData.ModelImages by kind (linked, aggregate or basic); null
    /// when the image list lacks it.
    /// </summary>
    public static object AttributeImage(object x)
    {
      DexiAttribute lAtt = x as DexiAttribute;
      string lName = (lAtt == null) ? "?" : lAtt.IsLinked ? "Link" : lAtt.IsAggregate ? "Root" : "Basic";
      int lInd = AppData.ModelImages.Images.IndexOfKey(lName);
      return (lInd >= 0) ? lInd : (int?)null;
    }

    /// <summary>
    /// Chooses the chart class from the attribute count. Zero or fewer gives null, 1 gives a bar
    /// chart, 2 a scatter chart, and 3 or more uses MultiChartType. An unknown type also gives
    /// null, so every caller must handle a null result.
    /// </summary>
    protected static DexiEvalChart MakeChart(DexiModel aModel, DexiChartParameters aParameters, int aWidth, int aHeight, 
                                             int[] aAltOrder = null)
    {
      DexiEvalChart Result;

      if (aParameters.AttCount <= 0)
      {
        Result = null;
      }
      else if (aParameters.AttCount == 1)
      {
        Result = new DexiBarChart(aWidth, aHeight, aModel, aParameters, aAltOrder);
      }
      else if (aParameters.AttCount == 2)
      {
        Result = new DexiScatterChart(aWidth, aHeight, aModel, aParameters, aAltOrder);
      }
      else
      {
        if (aParameters.MultiChartType == DexiMultiAttChartType.Radar)
        {
          Result = new DexiRadarChart(aWidth, aHeight, aModel, aParameters, aAltOrder, null);
        }
        else if (aParameters.MultiChartType == DexiMultiAttChartType.RadarGrid)
        {
          Result = new DexiRadarGrid(aWidth, aHeight, aModel, aParameters, aAltOrder);
        }
        else if (aParameters.MultiChartType == DexiMultiAttChartType.Linear)
        {
          Result = new DexiAbaconChart(aWidth, aHeight, aModel, aParameters, aAltOrder);
        }
        else
        {
          Result = null;
        }
      }
      return Result;
    }

    /// <summary>
    /// Passed to chart reports as their image maker. It orders and filters alternatives through
    /// this form's current AltSelection, not through anything held by the report. It returns null
    /// when MakeChart yields no chart.
    /// </summary>
    protected IRptImage MakeChartImage(DexiModel aModel, DexiChartParameters aParameters, int aWidth, int aHeight)
    {
      int[] lAltOrder;
      DexiEvalChart lChart;
      IRptImage Result = default;

      lAltOrder = AltSelection();
      lChart = MakeChart(aModel, aParameters, aWidth, aHeight, lAltOrder);
      if (lChart == null)
      {
        return Result;
      }
      Result = new WinImage(ChartImage(lChart));
      return Result;
    }

    /// <summary>
    /// The chart as a metafile, or under Mono, whose System.Drawing records nothing into a
    /// metafile, as a bitmap.
    /// </summary>
    protected static Image ChartImage(DexiEvalChart aChart)
    {
      return AppRuntime.IsMono ? (Image)aChart.MakeBitmap() : aChart.MakeMetafile();
    }

    /// <summary> Clean up any resources being used. </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Also detaches the shown chart image and the shared image list from the controls before
        // the base class disposes them.
        if (components != null) components.Dispose();

        GraphicsUtils.SetShapePicture(ChartPicture, null);
        AttList.SmallImageList = null;
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Takes the chart parameters from the model, copies them into the controls and refreshes
    /// menus. It does not reload the lists or redraw; DoEnter and SettingsChanged do that.
    /// </summary>
    protected void SetModel(DexiModel aModel)
    {
      fModel = aModel;
      fParameters = fModel.ChartParameters;
      ParametersToData();
      UpdateForm();
    }

    /// <summary>
    /// A negative attribute count is clamped to 0.
    /// </summary>
    protected int SelAttCount()
    {
      int Result = fParameters.AttCount;

      Result = Math.Max(Result, 0);
      return Result;
    }

    /// <summary>
    /// A negative count in fParameters is replaced by the model's alternative count.
    /// </summary>
    protected int SelAltCount()
    {
      int Result = fParameters.AltCount;

      if (Result < 0) Result = fModel.AltCount;
      return Result;
    }

    protected bool GetChartable()
    {
      // Both counts must be positive; otherwise ReDraw shows LblMessage instead of a chart.
      bool Result = (SelAltCount() > 0) && (SelAttCount() > 0);
      return Result;
    }

    /// <summary>
    /// Builds a full permutation of alternative indices. First it keeps the in-range, non-duplicate
    /// entries of aFrom in their given order, then it appends the unused indices in ascending
    /// order. Example with AltCount 4 and aFrom {2,7,2,0}: 2 is taken, 7 is out of range, the
    /// second 2 is rejected because lFree[2] is -1, and 0 is taken. Then 1 and 3 are appended,
    /// giving {2,0,1,3}. A null aFrom returns lFree unchanged.
    /// </summary>
    protected int[] UpdateAltOrder(int[] aFrom)
    {
      int[] lFree = Utils.RangeArray(Model.AltCount, 0, 1);
      if (aFrom == null)
      {
        return lFree;
      }
      int lCount;
      int[] Result = Utils.NewIntArray(Model.AltCount, 0);
      lCount = 0;
      int lAlt;

      for (int i = 0; i < aFrom.Length; i++)
      {
        lAlt = aFrom[i];
        // Marking a taken index as -1 in lFree makes the lFree[lAlt] == lAlt test reject later
        // duplicates. It also keeps the second loop from adding that index again.
        if ((0 <= lAlt) && (lAlt < lFree.Length) && (lFree[lAlt] == lAlt)) 
        {
          Result[lCount] = lAlt; 
          lCount++;
          lFree[lAlt] = -1;
        }
      }
      foreach (int lRest in lFree)
      {
        if (lRest >= 0) 
        {
          Result[lCount] = lRest;
          lCount++;
        }
      }

      return Result;
    }

    /// <summary>
    /// Wraps each index with the model alternative's name and description. Every index must be
    /// valid for Model. A null order gives an empty list.
    /// </summary>
    protected List<AlternativeObject> AltListFromOrder(int[] aAltOrder)
    {
      List<AlternativeObject> Result = new List<AlternativeObject>();
      if (aAltOrder != null)
      {
        foreach (int i in aAltOrder)
        {
          AlternativeObject lItem = new AlternativeObject() { Index = i, Name = Model.get_Alternative(i).Name, Description = Model.get_Alternative(i).Description };
          Result.Add(lItem);
        }
      }
      return Result;
    }

    /// <summary>
    /// The reverse of AltListFromOrder. A null list gives null, which UpdateAltOrder turns into the
    /// default order.
    /// </summary>
    protected int[] OrderFromAltList(List<AlternativeObject> aAltList)
    {
      if (aAltList == null)
      {
        return null;
      }
      int[] Result = Utils.NewIntArray(aAltList.Count, 0);
      for (int i = 0; i <= aAltList.Count-1; i++)
      {
        Result[i] = aAltList[i].Index;
      }
      return Result;
    }

    /// <summary>
    /// Returns fAltOrder unchanged unless a row is selected and the chart is a radar grid with more
    /// than 2 attributes. In that case it keeps only the selected alternatives, in display order.
    /// While there are more than GridSize of them, it drops the ones above the selected row,
    /// starting from the top. Example with 6 rows all selected, GridSize 4 and row 3 selected: rows
    /// 0 and 1 are dropped, giving rows 2 to 5. With row 1 selected, only row 0 can be dropped, so
    /// 5 remain.
    /// </summary>
    protected int[] AltSelection()
    {
      int lSelInd;
      int[] lSel;
      int lCount;
      int lAlt;

      lSelInd = AltList.SelectedIndex;
      // The negated condition covers no selection, a stale index, fewer than 3 attributes, and any
      // other multi-attribute chart type.
      if (!((0 <= lSelInd) && (lSelInd < fAltList.Count) && (fParameters.AttCount > 2) && 
        (fParameters.MultiChartType == DexiMultiAttChartType.RadarGrid)))
      {
        return fAltOrder;
      }
      lSel = Utils.NewIntArray(fAltList.Count, 0);
      lCount = 0;
      for (int i = 0; i < fAltOrder.Length; i++)
      {
        lAlt = fAltOrder[i];
        if (fParameters.IsSelected(lAlt))
        {
          lSel[i] = lAlt;
          lCount++;
        }
        else
        {
          lSel[i] = -1;
        }
      }
      for (int i = 0; i < lSel.Length; i++)
      {
        if (lCount <= fParameters.GridSize)
        {
          break;
        }
        // Rows at or after the selected one are never dropped, so the selected alternative stays
        // in the grid whenever it is selected.
        if (i >= lSelInd)
        {
          break;
        }
        if (lSel[i] >= 0)
        {
          lSel[i] = -1;
          lCount--;
        }
      }
      int[] Result = Utils.NewIntArray(lCount, 0);
      lCount = 0;
      for (int i = 0; i < lSel.Length; i++)
      {
        if (lSel[i] >= 0)
        {
          Result[lCount] = lSel[i];
          lCount++;
        }
      }
      return Result;
    }

    /// <summary>
    /// Export and report items are enabled only when ReDraw produced a chart. Move up is enabled
    /// only for rows below the first, and move down only for rows above the last. Then the hosting
    /// model form and the application form refresh too.
    /// </summary>
    protected void UpdateForm()
    {
      AppUtils.Enable((fChart != null), ItemMenuSave, ItemMenuCopyMetafile, ItemMenuCopyBitmap,
                              ItemPopCopyMetafile, ItemPopCopyBitmap, ItemMenuEditAddReport, ItemToolCopy, ItemToolSave);
      int lSelInd = AltList.SelectedIndex;
      bool lCanMove = (0 <= lSelInd) && (lSelInd < fAltList.Count);
      AppUtils.Enable((lCanMove && (lSelInd > 0)), ItemPopMoveUp);
      AppUtils.Enable((lCanMove && (lSelInd < (fAltList.Count-1))), ItemPopMoveDown);
      AppUtils.UpdateModelForm(this);
      AppData.AppForm.UpdateForm();
    }

    protected void ReDraw()
    {
      bool lChartable;
      int[] lSelected;

      if (fModel == null) return;
      lChartable = Chartable;
      ChartPicture.Visible = lChartable;
      LblMessage.Visible = !lChartable;
      // Cleared before the chartable test, so when nothing can be charted the next UpdateForm
      // disables save and copy.
      fChart = null;
      if (!lChartable) return;
      lSelected = AltSelection();
      fChart = MakeChart(fModel, fParameters, ChartPicture.Width, ChartPicture.Height, lSelected);
      if (fChart != null) 
      {
        // The border comes from fParameters and is set after construction, before the image is
        // rendered.
        fChart.Border = new ImgBorder(fParameters.Border);
        GraphicsUtils.SetShapePicture(ChartPicture, ChartImage(fChart));
      }
    }

    /// <summary>
    /// Copies fParameters into the controls. fUpdateLevel is raised so the ValueChanged events
    /// these assignments fire do not run DataToParameters. The finally block restores it even when
    /// an assignment throws, for example when a NumericUpDown value is outside its
    /// Minimum..Maximum.
    /// </summary>
    protected void ParametersToData()
    {
      if (fParameters == null) return;
      fUpdateLevel++;
      try
      {
        EditBorderTop.Value = fParameters.Border.Top;
        EditBorderBottom.Value = fParameters.Border.Bottom;
        EditBorderLeft.Value = fParameters.Border.Left;
        EditBorderRight.Value = fParameters.Border.Right;
        EditChartType.SelectedIndex = (int)fParameters.MultiChartType;
        EditGridX.Value = fParameters.GridX;
        EditGridY.Value = fParameters.GridY;
        EditTextGaps.Value = fParameters.AttGap;
        EditLineWidth.Value = (int)fParameters.LineWidth;
        // BarExtent is a fraction; for example 0.6 shows as 60 percent.
        EditBarWidth.Value = RemObjects.Elements.RTL.Math.Round(100.0 * fParameters.BarExtent);
        EditScatterPoint.Value = fParameters.ScatterPointRadius;
        EditRadarPoint.Value = fParameters.RadarPointRadius;
        EditLinearPoint.Value = fParameters.AbaconPointRadius;
        // Alpha is shown as transparency percent. Alpha 255 gives 0, alpha 0 gives 100, and alpha
        // 128 gives 100 - round(50.2) = 50.
        EditTransparency.Value = 100 - RemObjects.Elements.RTL.Math.Round(100.0 * ((uint)(fParameters.TransparentAlpha)) / 255.0);
        Palettes.Text = fParameters.ColorPaletteName;
      }
      finally
      {
        fUpdateLevel--;
      }
    }

    /// <summary>
    /// Copies every control back into fParameters, marks the model modified, saves state and
    /// redraws. It does nothing while fUpdateLevel is raised or when there are no parameters.
    /// </summary>
    protected void DataToParameters()
    {
      if (fUpdateLevel > 0) return;
      if (fParameters == null) return;
      fParameters.Border.Left = Convert.ToInt32(EditBorderLeft.Value);
      fParameters.Border.Right = Convert.ToInt32(EditBorderRight.Value);
      fParameters.Border.Top = Convert.ToInt32(EditBorderTop.Value);
      fParameters.Border.Bottom = Convert.ToInt32(EditBorderBottom.Value);
      fParameters.MultiChartType = (DexiMultiAttChartType)EditChartType.SelectedIndex;
      fParameters.GridX = Convert.ToInt32(EditGridX.Value);
      fParameters.GridY = Convert.ToInt32(EditGridY.Value);
      // The single text-gap control sets all four gap parameters to the same value.
      int lGap = Convert.ToInt32(EditTextGaps.Value);
      fParameters.AltGap = lGap;
      fParameters.AttGap = lGap;
      fParameters.ScaleGap = lGap;
      fParameters.ValGap = lGap;
      fParameters.LineWidth = Convert.ToInt32(EditLineWidth.Value);
      fParameters.BarExtent = Convert.ToInt32(EditBarWidth.Value) / 100.0;
      fParameters.ScatterPointRadius = Convert.ToInt32(EditScatterPoint.Value);
      fParameters.RadarPointRadius = Convert.ToInt32(EditRadarPoint.Value);
      fParameters.AbaconPointRadius = Convert.ToInt32(EditLinearPoint.Value);
      // This is the inverse of the percent shown by ParametersToData, using integer arithmetic.
      // For example, 50 percent gives 255 - 12750/100 = 255 - 127 = 128, which displays as 50
      // again.
      fParameters.TransparentAlpha = (byte)(255 - 255 * Convert.ToInt32(EditTransparency.Value) / 100);
      fParameters.ColorPaletteName = Palettes.Text;
      Model.Modified = true;
      SaveState();
      ReDraw();
      UpdateForm();
    }

    /// <summary>
    /// Replaces the attribute selection with the level intersection for aLevel + 1, so the roots
    /// menu item (level 0) passes 1. SetObjects rebuilds the tree so its check boxes read the new
    /// selection.
    /// </summary>
    protected void SelectLevel(int aLevel)
    {
      if (fUpdateLevel > 0) return;
      fParameters.UnSelectAllAttributes();
      DexiList<DexiAttribute> lAttList = Model.Root.CollectLevelIntersection(aLevel + 1, false);
      fParameters.SelectAttributes(lAttList);
      AttList.SetObjects(Model.Root.AllInputs());
      SaveState();
      ReDraw();
      UpdateForm();
    }

    protected int SelectedAlternativeIndex()
    {
      int Result = AltList.SelectedIndex;
      return Result;
    }

    /// <summary>
    /// Rebinds the list, restores the selection when lSelect is in range, and rebuilds fAltOrder
    /// from the displayed order through UpdateAltOrder. Callers raise fUpdateLevel first, so the
    /// selection change set here does not redraw a second time.
    /// </summary>
    protected void AltListChanged(int lSelect)
    {
      AltList.SetObjects(fAltList);
      if ((0 <= lSelect) && (lSelect < fAltList.Count)) AltList.SelectedIndex = lSelect;
      int[] lAltOrder = OrderFromAltList(fAltList);
      fAltOrder = UpdateAltOrder(lAltOrder);
      ReDraw();
      UpdateForm();
    }

    /// <summary>
    /// Remembers which alternative is selected, not the row, and reselects it at its new row. For
    /// example, if row 0 shows alternative 3, then after the reset alternative 3 is at row 3. With
    /// no selection the index is -1, and AltListChanged ignores it.
    /// </summary>
    private void ItemPopResetAltOrder_Click(object sender, EventArgs e)
    {
      if (fUpdateLevel > 0) return;

      int lSelInd = AltList.SelectedIndex;
      int lAltInd = (0 <= lSelInd) && (lSelInd < fAltList.Count) ? fAltList[lSelInd].Index : -1;
      fUpdateLevel++;
      try
      {
        fAltOrder = UpdateAltOrder(null);
        fAltList = AltListFromOrder(fAltOrder);
        AltListChanged(Utils.IntArrayIndex(fAltOrder, lAltInd));
      }
      finally
      {
        fUpdateLevel--;
      }
    }

    /// <summary>
    /// The row must not be the last one. The selection follows the moved item to its new row.
    /// </summary>
    private void ItemPopMoveDown_Click(object sender, EventArgs e)
    {
      if (fUpdateLevel > 0) return;

      int lSelInd = AltList.SelectedIndex;
      if ((0 <= lSelInd) && (lSelInd < (fAltList.Count - 1)))
      {
        fUpdateLevel++;
        try
        {
          Utils.MoveList<AlternativeObject>(fAltList, lSelInd, lSelInd + 1);
          AltListChanged(lSelInd + 1);
        }
        finally
        {
          fUpdateLevel--;
        }
      }
    }

    /// <summary>
    /// The row must not be the first one. The selection follows the moved item up.
    /// </summary>
    private void ItemPopMoveUp_Click(object sender, EventArgs e)
    {
      if (fUpdateLevel > 0) return;

      int lSelInd = AltList.SelectedIndex;
      if ((0 < lSelInd) && (lSelInd < fAltList.Count))
      {
        fUpdateLevel++;
        try
        {
          Utils.MoveList<AlternativeObject>(fAltList, lSelInd, lSelInd - 1);
          AltListChanged(lSelInd - 1);
        }
        finally
        {
          fUpdateLevel--;
        }
      }
    }

    /// <summary>
    /// The first UpdateForm sets the move items for the new row; the second reflects the chart
    /// ReDraw produced, or its absence.
    /// </summary>
    private void AltList_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      UpdateForm();
      ReDraw();
      UpdateForm();
    }

    /// <summary>
    /// Needs at least one report in the model and a chartable selection. The new chart report takes
    /// this form's fParameters and current picture size, and it draws through MakeChartImage bound
    /// to this form. It is appended to the first report.
    /// </summary>
    private void ItemMenuEditAddReport_Click(object sender, EventArgs e)
    {
      DexiReportParameters lParameters;
      DexiReportFormat lFormat;
      DexiChartReport lReport;

      if (Model.RptCount <= 0) return;
      if (!Chartable) return;
      lParameters = new DexiReportParameters(fModel, null);
      lFormat = new DexiReportFormat(fModel);
      lReport = new DexiChartReport(lParameters, lFormat);
      lReport.Title = "Chart";
      lReport.ChartParameters = fParameters;
      lReport.MakeImage = new ChartImageMaker(MakeChartImage);
      lReport.Width = ChartPicture.Width;
      lReport.Height = ChartPicture.Height;
      lReport.AutoScale = true;
      Model.Reports[0].AddReport(lReport);
      SaveState();
      UpdateForm();
    }

    private void MenuSelectLevel3_Click(object sender, EventArgs e)
    {
      SelectLevel(3);
    }

    private void MenuSelectLevel2_Click(object sender, EventArgs e)
    {
      SelectLevel(2);
    }

    private void MenuSelectLevel1_Click(object sender, EventArgs e)
    {
      SelectLevel(1);
    }

    private void MenuSelectRoots_Click(object sender, EventArgs e)
    {
      SelectLevel(0);
    }

    /// <summary>
    /// Replaces the selection with the root's basic, non-linked attributes.
    /// </summary>
    private void MenuSelectBasicAttributes_Click(object sender, EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.UnSelectAllAttributes();
      DexiList<DexiAttribute> lAttList = Model.Root.CollectBasicNonLinked();
      fParameters.SelectAttributes(lAttList);
      AttList.SetObjects(Model.Root.AllInputs());
      SaveState();
      ReDraw();
      UpdateForm();
    }

    /// <summary>
    /// Uses fAttList, which is filled by DoEnter.
    /// </summary>
    private void MenuSelectAllAttributes_Click(object sender, EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.SelectAllAttributesExplicitly(fAttList);
      AttList.SetObjects(Model.Root.AllInputs());
      SaveState();
      ReDraw();
      UpdateForm();
    }

    /// <summary>
    /// After a font is chosen, the change goes through EditChart_ValueChanged, so DataToParameters
    /// saves and redraws. DataToParameters also re-reads every control.
    /// </summary>
    private void BtnValFont_Click(object sender, EventArgs e)
    {
      DlgFont.Font = fParameters.ValFont;
      if (DlgFont.ShowDialog() == DialogResult.OK)
      {
        fParameters.ValFont = DlgFont.Font;
        EditChart_ValueChanged(sender, e);
      }
    }

    private void BtnAttFont_Click(object sender, EventArgs e)
    {
      DlgFont.Font = fParameters.AttFont;
      if (DlgFont.ShowDialog() == DialogResult.OK)
      {
        fParameters.AttFont = DlgFont.Font;
        EditChart_ValueChanged(sender, e);
      }
    }

    private void BtnAltFont_Click(object sender, EventArgs e)
    {
      DlgFont.Font = fParameters.AltFont;
      if (DlgFont.ShowDialog() == DialogResult.OK)
      {
        fParameters.AltFont = DlgFont.Font;
        EditChart_ValueChanged(sender, e);
      }
    }

    private void EditChart_ValueChanged(object sender, EventArgs e)
    {
      DataToParameters();
    }

    /// <summary>
    /// RefreshObjects makes the check boxes re-read fParameters after the bulk change.
    /// </summary>
    private void BtnUnselectAllAlt_Click(object sender, EventArgs e)
    {
      fParameters.UnSelectAllAlternatives();
      AltList.RefreshObjects(fAltList);
      SaveState();
      ReDraw();
      UpdateForm();
    }

    private void BtnSelectAllAlt_Click(object sender, EventArgs e)
    {
      fParameters.SelectAllAlternatives();
      AltList.RefreshObjects(fAltList);
      SaveState();
      ReDraw();
      UpdateForm();
    }

    private void BtnUnselectAllAtt_Click(object sender, EventArgs e)
    {
      fParameters.UnSelectAllAttributes();
      AttList.Refresh();
      SaveState();
      ReDraw();
      UpdateForm();
    }

    /// <summary>
    /// The tooltip text is the model alternative's description, looked up by the row's Index.
    /// </summary>
    private void AltList_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
    {
      if (e.Model is AlternativeObject)
      {
        e.Text = Model.get_Alternative((e.Model as AlternativeObject).Index).Description;
      }
    }

    /// <summary>
    /// By the time this runs, the check-state putter has already updated fParameters; this only
    /// saves and redraws.
    /// </summary>
    private void AttList_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      if (fUpdateLevel > 0) return;
      SaveState();
      ReDraw();
      UpdateForm();
    }

    private void AltList_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      if (fUpdateLevel > 0) return;
      SaveState();
      ReDraw();
      UpdateForm();
    }

    private void ItemToolSave_Click(object sender, EventArgs e)
    {
      string lFileName;
      byte[] lData;
      Bitmap lBitmap;

      if (fChart == null) return;
      if (SaveChartDialog.ShowDialog() == DialogResult.OK)
      {
        lFileName = SaveChartDialog.FileName;
        // The cases follow the order of the filter string: 1 is the EMF metafile and 2 is the PNG
        // bitmap. Mono records nothing into a metafile, so there the bitmap is saved.
        switch (AppRuntime.IsMono ? 2 : SaveChartDialog.FilterIndex)
        {
          case 1:
            // Metafile bytes are written directly. The bitmap branch disposes its bitmap in a
            // finally block, even when saving fails.
            lData = fChart.MakeMetafileData();
            RemObjects.Elements.RTL.File.WriteBytes(lFileName, lData);
            break;
          case 2:
            lBitmap = fChart.MakeBitmap();
            try
            {
              lBitmap.Save(lFileName, ImageFormat.Png);
            }
            finally
            {
              lBitmap.Dispose();
            }
            break;
        }
      }
    }

    /// <summary>
    /// Puts the metafile on the clipboard through a helper that uses this control's window handle,
    /// then disposes the local metafile.
    /// </summary>
    private void ItemMenuCopyMetafile_Click(object sender, EventArgs e)
    {
      Metafile lMetafile;

      if (fChart == null) return;
      lMetafile = fChart.MakeMetafile();
      try
      {
        ClipboardMetafileHelper.PutEnhMetafileOnClipboard(Handle, lMetafile);
      }
      finally
      {
        lMetafile.Dispose();
      }
    }

    private void ItemMenuCopyBitmap_Click(object sender, EventArgs e)
    {
      Bitmap lBitmap;

      if (fChart == null) return;
      lBitmap = fChart.MakeBitmap();
      try
      {
        // Mono's clipboard keeps the image itself: it gets a copy that is not disposed.
        Clipboard.SetImage(AppRuntime.IsMono ? new Bitmap(lBitmap) : lBitmap);
      }
      finally
      {
        lBitmap.Dispose();
      }
    }

    private void BtnAreaColor_Click(object sender, EventArgs e)
    {
      DlgColor.Color = fParameters.AreaColor;
      if (DlgColor.ShowDialog() == DialogResult.OK)
      {
        fParameters.AreaColor = DlgColor.Color;
        EditChart_ValueChanged(sender, e);
      }
    }

    private void BtnBackgroundColor_Click(object sender, EventArgs e)
    {
      DlgColor.Color = fParameters.BackgroundColor;
      if (DlgColor.ShowDialog() == DialogResult.OK)
      {
        fParameters.BackgroundColor = DlgColor.Color;
        EditChart_ValueChanged(sender, e);
      }
    }

    private void EditTree_ValueChanged(object sender, EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      DataToParameters();
    }

    /// <summary>
    /// Charts are drawn at ChartPicture's pixel size, so a new size needs a fresh chart.
    /// </summary>
    private void CtrlFormCharts_Resize(object sender, EventArgs e)
    {
      ReDraw();
      UpdateForm();
    }

    /// <summary>
    /// Runs on both showing and hiding, so the lists and the chart are rebuilt each time.
    /// </summary>
    private void CtrlFormCharts_VisibleChanged(object sender, EventArgs e)
    {
      DoEnter();
    }

    public void Init()
    {
      UpdateForm();
    }

    /// <summary>
    /// Evaluates the model first so the chart uses current values. The attribute tree is collapsed,
    /// rebound and fully expanded. The saved order is then repaired against the current alternative
    /// count: indices that are now out of range are dropped and new ones are appended.
    /// </summary>
    public void DoEnter()
    {
      if (fModel == null) return;
      if (fModel.NeedsEvaluation) fModel.Evaluate(EvaluationType.Custom);
      fAttList = fModel.Root.CollectInputs(false, null);
      AttList.CollapseAll();
      AttList.SetObjects(Model.Root.AllInputs());
      AttList.ExpandAll();
      fAltOrder = UpdateAltOrder(fAltOrder);
      fAltList = AltListFromOrder(fAltOrder);
      AltList.SetObjects(fAltList);
      ReDraw();
      UpdateForm();
    }

    /// <summary>
    /// Setting the model runs SetModel, which loads parameters into the controls but does not
    /// redraw.
    /// </summary>
    public DexiModel Model
    {
        get { return fModel; }
        set 
        {
          SetModel(value); 
        }
    }

    public void SaveState()
    {
      AppUtils.ModelForm(this).SaveState();
    }

    /// <summary>
    /// The same full reload as entering the form.
    /// </summary>
    public void DataChanged()
    {
      DoEnter();
    }

    /// <summary>
    /// Reloads parameters from the model into the controls, then redraws with them.
    /// </summary>
    public void SettingsChanged()
    {
      SetModel(Model);
      ReDraw();
      UpdateForm();
    }

    public bool Chartable
    {
        get
        {
          return GetChartable();
        }
    }
    
    public int AltCount { get; set; }

    /// <summary>
    /// Builds and lays out the controls. Every format control's change event goes to
    /// EditChart_ValueChanged. The toolbar copy button, the Edit menu and the chart's context menu
    /// share the copy handlers, and the toolbar and File menu share the save handler. The order of
    /// the save dialog's filter is the order ItemToolSave_Click switches on.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlFormCharts));
      FormTool = new ToolStrip();
      _separator = new ToolStripSeparator();
      ItemToolCopy = new ToolStripButton();
      ItemToolSave = new ToolStripButton();
      FormMenu = new MenuStrip();
      ItemMenuFile = new ToolStripMenuItem();
      toolStripSeparator5 = new ToolStripSeparator();
      ItemMenuSave = new ToolStripMenuItem();
      ItemMenuEdit = new ToolStripMenuItem();
      toolStripSeparator3 = new ToolStripSeparator();
      ItemMenuEditAddReport = new ToolStripMenuItem();
      toolStripSeparator4 = new ToolStripSeparator();
      ItemMenuCopyMetafile = new ToolStripMenuItem();
      ItemMenuCopyBitmap = new ToolStripMenuItem();
      CtrlPanel = new Panel();
      TabFormat = new TabControl();
      TabAttributes = new TabPage();
      AttList = new TreeListView();
      ColAttribute = new OLVColumn();
      PanelAttCtrl = new Panel();
      BtnUnselectAllAtt = new Button();
      MenuSelectAtt = new MenuStrip();
      MenuAttSelect = new ToolStripMenuItem();
      MenuSelectAllAttributes = new ToolStripMenuItem();
      MenuSelectBasicAttributes = new ToolStripMenuItem();
      MenuSelectRoots = new ToolStripMenuItem();
      MenuSelectLevel1 = new ToolStripMenuItem();
      MenuSelectLevel2 = new ToolStripMenuItem();
      MenuSelectLevel3 = new ToolStripMenuItem();
      PanelAltCtrl = new TabPage();
      AltList = new ObjectListView();
      ColAlternative = new OLVColumn();
      AlternativesMenu = new ContextMenuStrip(components);
      ItemPopMoveUp = new ToolStripMenuItem();
      ItemPopMoveDown = new ToolStripMenuItem();
      ItemPopResetAltOrder = new ToolStripMenuItem();
      panel1 = new Panel();
      BtnUnselectAllAlt = new Button();
      BtnSelectAllAlt = new Button();
      TabChart = new TabPage();
      GrpFonts = new GroupBox();
      BtnValFont = new Button();
      BtnAttFont = new Button();
      BtnAltFont = new Button();
      GrpColors = new GroupBox();
      Palettes = new ComboBox();
      BtnAreaColor = new Button();
      EditTransparency = new NumericUpDown();
      LblTransparency = new Label();
      BtnBackgroundColor = new Button();
      GrpSizes = new GroupBox();
      LblLinear = new Label();
      EditLinearPoint = new NumericUpDown();
      LblRadar = new Label();
      EditRadarPoint = new NumericUpDown();
      LblScatter = new Label();
      EditScatterPoint = new NumericUpDown();
      LblPointSizes = new Label();
      EditBarWidth = new NumericUpDown();
      LblBarWidth = new Label();
      EditLineWidth = new NumericUpDown();
      LblLineWidth = new Label();
      EditTextGaps = new NumericUpDown();
      LblTextGaps = new Label();
      GrpBorders = new GroupBox();
      EditBorderRight = new NumericUpDown();
      EditBorderBottom = new NumericUpDown();
      EditBorderTop = new NumericUpDown();
      EditBorderLeft = new NumericUpDown();
      PicBorders = new PictureBox();
      GrpChartType = new GroupBox();
      EditGridY = new NumericUpDown();
      LblTimes = new Label();
      EditGridX = new NumericUpDown();
      LblGrid = new Label();
      EditChartType = new ComboBox();
      ChartPicture = new PictureBox();
      DlgColor = new ColorDialog();
      DlgFont = new FontDialog();
      ChartMenu = new ContextMenuStrip(components);
      ItemPopCopyMetafile = new ToolStripMenuItem();
      ItemPopCopyBitmap = new ToolStripMenuItem();
      ChartPanel = new ZoomablePanel();
      LblMessage = new Label();
      SaveChartDialog = new SaveFileDialog();
      ChartSplitter = new Splitter();
      FormTool.SuspendLayout();
      FormMenu.SuspendLayout();
      CtrlPanel.SuspendLayout();
      TabFormat.SuspendLayout();
      TabAttributes.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(AttList)).BeginInit();
      PanelAttCtrl.SuspendLayout();
      MenuSelectAtt.SuspendLayout();
      PanelAltCtrl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(AltList)).BeginInit();
      AlternativesMenu.SuspendLayout();
      panel1.SuspendLayout();
      TabChart.SuspendLayout();
      GrpFonts.SuspendLayout();
      GrpColors.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(EditTransparency)).BeginInit();
      GrpSizes.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(EditLinearPoint)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(EditRadarPoint)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(EditScatterPoint)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(EditBarWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(EditLineWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(EditTextGaps)).BeginInit();
      GrpBorders.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(EditBorderRight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(EditBorderBottom)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(EditBorderTop)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(EditBorderLeft)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(PicBorders)).BeginInit();
      GrpChartType.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(EditGridY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(EditGridX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(ChartPicture)).BeginInit();
      ChartMenu.SuspendLayout();
      ChartPanel.SuspendLayout();
      SuspendLayout();
      // 
      // FormTool
      // 
      FormTool.ImeMode = ImeMode.Off;
      FormTool.Items.AddRange(new ToolStripItem[] {
        _separator,
        ItemToolCopy,
        ItemToolSave});
      FormTool.Location = new Point(0, 24);
      FormTool.Name = "FormTool";
      FormTool.Size = new Size(1307, 25);
      FormTool.TabIndex = 3;
      FormTool.Text = "toolStrip1";
      // 
      // _separator
      // 
      _separator.Name = "_separator";
      _separator.Size = new Size(6, 25);
      _separator.Visible = false;
      // 
      // ItemToolCopy
      // 
      ItemToolCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
      ItemToolCopy.Image = DEXiWin.Properties.Resources.PrevCopyMetafile;
      ItemToolCopy.ImageTransparentColor = Color.Magenta;
      ItemToolCopy.Name = "ItemToolCopy";
      ItemToolCopy.Size = new Size(23, 22);
      ItemToolCopy.Text = "&Copy";
      ItemToolCopy.ToolTipText = "Copy chart";
      ItemToolCopy.Click += new EventHandler(ItemMenuCopyMetafile_Click);
      // 
      // ItemToolSave
      // 
      ItemToolSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
      ItemToolSave.Image = DEXiWin.Properties.Resources.PrevSave;
      ItemToolSave.ImageTransparentColor = Color.Magenta;
      ItemToolSave.Name = "ItemToolSave";
      ItemToolSave.Size = new Size(23, 22);
      ItemToolSave.Text = "Save";
      ItemToolSave.ToolTipText = "Save chart...";
      ItemToolSave.Click += new EventHandler(ItemToolSave_Click);
      // 
      // FormMenu
      // 
      FormMenu.Items.AddRange(new ToolStripItem[] {
        ItemMenuFile,
        ItemMenuEdit});
      FormMenu.Location = new Point(0, 0);
      FormMenu.Name = "FormMenu";
      FormMenu.Size = new Size(1307, 24);
      FormMenu.TabIndex = 2;
      FormMenu.Text = "menuStrip1";
      // 
      // ItemMenuFile
      // 
      ItemMenuFile.DropDownItems.AddRange(new ToolStripItem[] {
        toolStripSeparator5,
        ItemMenuSave});
      ItemMenuFile.MergeAction = MergeAction.MatchOnly;
      ItemMenuFile.Name = "ItemMenuFile";
      ItemMenuFile.Size = new Size(37, 20);
      ItemMenuFile.Text = "&File";
      // 
      // toolStripSeparator5
      // 
      toolStripSeparator5.MergeAction = MergeAction.Insert;
      toolStripSeparator5.MergeIndex = 7;
      toolStripSeparator5.Name = "toolStripSeparator5";
      toolStripSeparator5.Size = new Size(134, 6);
      // 
      // ItemMenuSave
      // 
      ItemMenuSave.MergeAction = MergeAction.Insert;
      ItemMenuSave.MergeIndex = 8;
      ItemMenuSave.Name = "ItemMenuSave";
      ItemMenuSave.Size = new Size(137, 22);
      ItemMenuSave.Text = "Save &chart...";
      ItemMenuSave.Click += new EventHandler(ItemToolSave_Click);
      // 
      // ItemMenuEdit
      // 
      ItemMenuEdit.DropDownItems.AddRange(new ToolStripItem[] {
        toolStripSeparator3,
        ItemMenuEditAddReport,
        toolStripSeparator4,
        ItemMenuCopyMetafile,
        ItemMenuCopyBitmap});
      ItemMenuEdit.MergeAction = MergeAction.MatchOnly;
      ItemMenuEdit.Name = "ItemMenuEdit";
      ItemMenuEdit.Size = new Size(39, 20);
      ItemMenuEdit.Text = "&Edit";
      // 
      // toolStripSeparator3
      // 
      toolStripSeparator3.Name = "toolStripSeparator3";
      toolStripSeparator3.Size = new Size(228, 6);
      // 
      // ItemMenuEditAddReport
      // 
      ItemMenuEditAddReport.Name = "ItemMenuEditAddReport";
      ItemMenuEditAddReport.Size = new Size(231, 22);
      ItemMenuEditAddReport.Text = "&Add to Report";
      ItemMenuEditAddReport.ToolTipText = "Add this graphic to the main Report tab";
      ItemMenuEditAddReport.Click += new EventHandler(ItemMenuEditAddReport_Click);
      // 
      // toolStripSeparator4
      // 
      toolStripSeparator4.Name = "toolStripSeparator4";
      toolStripSeparator4.Size = new Size(228, 6);
      // 
      // ItemMenuCopyMetafile
      // 
      ItemMenuCopyMetafile.Image = DEXiWin.Properties.Resources.PrevCopyMetafile;
      ItemMenuCopyMetafile.ImageTransparentColor = Color.Magenta;
      ItemMenuCopyMetafile.Name = "ItemMenuCopyMetafile";
      ItemMenuCopyMetafile.ShortcutKeys = Keys.Control | Keys.C;
      ItemMenuCopyMetafile.Size = new Size(231, 22);
      ItemMenuCopyMetafile.Text = "&Copy as metafile";
      ItemMenuCopyMetafile.ToolTipText = "Copy report page as a metafile";
      ItemMenuCopyMetafile.Click += new EventHandler(ItemMenuCopyMetafile_Click);
      // 
      // ItemMenuCopyBitmap
      // 
      ItemMenuCopyBitmap.Image = DEXiWin.Properties.Resources.PrevCopyBitmap;
      ItemMenuCopyBitmap.ImageTransparentColor = Color.Magenta;
      ItemMenuCopyBitmap.Name = "ItemMenuCopyBitmap";
      ItemMenuCopyBitmap.ShortcutKeys = Keys.Control | Keys.Shift | Keys.C;
      ItemMenuCopyBitmap.Size = new Size(231, 22);
      ItemMenuCopyBitmap.Text = "Copy as &bitmap";
      ItemMenuCopyBitmap.ToolTipText = "Copy report page as a bitmap";
      ItemMenuCopyBitmap.Click += new EventHandler(ItemMenuCopyBitmap_Click);
      // 
      // CtrlPanel
      // 
      CtrlPanel.Controls.Add(TabFormat);
      CtrlPanel.Dock = DockStyle.Right;
      CtrlPanel.Location = new Point(1099, 49);
      CtrlPanel.Name = "CtrlPanel";
      CtrlPanel.Size = new Size(208, 695);
      CtrlPanel.TabIndex = 4;
      // 
      // TabFormat
      // 
      TabFormat.Controls.Add(TabAttributes);
      TabFormat.Controls.Add(PanelAltCtrl);
      TabFormat.Controls.Add(TabChart);
      TabFormat.Dock = DockStyle.Fill;
      TabFormat.Location = new Point(0, 0);
      TabFormat.Name = "TabFormat";
      TabFormat.SelectedIndex = 0;
      TabFormat.Size = new Size(208, 695);
      TabFormat.TabIndex = 0;
      // 
      // TabAttributes
      // 
      TabAttributes.Controls.Add(AttList);
      TabAttributes.Controls.Add(PanelAttCtrl);
      TabAttributes.Location = new Point(4, 22);
      TabAttributes.Name = "TabAttributes";
      TabAttributes.Padding = new Padding(3);
      TabAttributes.Size = new Size(200, 669);
      TabAttributes.TabIndex = 0;
      TabAttributes.Text = "Attributes";
      TabAttributes.UseVisualStyleBackColor = true;
      // 
      // AttList
      // 
      AttList.AllColumns.Add(ColAttribute);
      AttList.CellEditUseWholeCell = false;
      AttList.CheckBoxes = true;
      AttList.Columns.AddRange(new ColumnHeader[] {
        ColAttribute});
      AttList.Dock = DockStyle.Fill;
      AttList.HeaderStyle = ColumnHeaderStyle.None;
      AttList.HideSelection = false;
      AttList.Location = new Point(3, 3);
      AttList.MultiSelect = false;
      AttList.Name = "AttList";
      AttList.ShowGroups = false;
      AttList.ShowImagesOnSubItems = true;
      AttList.ShowItemToolTips = true;
      AttList.Size = new Size(194, 621);
      AttList.TabIndex = 1;
      AttList.UseCompatibleStateImageBehavior = false;
      AttList.View = View.Details;
      AttList.VirtualMode = true;
      AttList.ItemChecked += new ItemCheckedEventHandler(AttList_ItemChecked);
      // 
      // ColAttribute
      // 
      ColAttribute.AspectName = "Name";
      ColAttribute.FillsFreeSpace = true;
      ColAttribute.Groupable = false;
      ColAttribute.Hideable = false;
      ColAttribute.IsEditable = false;
      ColAttribute.Searchable = false;
      ColAttribute.Sortable = false;
      ColAttribute.UseFiltering = false;
      // 
      // PanelAttCtrl
      // 
      PanelAttCtrl.Controls.Add(BtnUnselectAllAtt);
      PanelAttCtrl.Controls.Add(MenuSelectAtt);
      PanelAttCtrl.Dock = DockStyle.Bottom;
      PanelAttCtrl.Location = new Point(3, 624);
      PanelAttCtrl.Name = "PanelAttCtrl";
      PanelAttCtrl.Size = new Size(194, 42);
      PanelAttCtrl.TabIndex = 2;
      // 
      // BtnUnselectAllAtt
      // 
      BtnUnselectAllAtt.Location = new Point(100, 10);
      BtnUnselectAllAtt.Name = "BtnUnselectAllAtt";
      BtnUnselectAllAtt.Size = new Size(82, 23);
      BtnUnselectAllAtt.TabIndex = 11;
      BtnUnselectAllAtt.Text = "Unselect all";
      BtnUnselectAllAtt.UseVisualStyleBackColor = true;
      BtnUnselectAllAtt.Click += new EventHandler(BtnUnselectAllAtt_Click);
      // 
      // MenuSelectAtt
      // 
      MenuSelectAtt.AutoSize = true;
      MenuSelectAtt.BackColor = SystemColors.ControlLight;
      MenuSelectAtt.Dock = DockStyle.None;
      MenuSelectAtt.Items.AddRange(new ToolStripItem[] {
        MenuAttSelect});
      MenuSelectAtt.Location = new Point(12, 10);
      MenuSelectAtt.Name = "MenuSelectAtt";
      MenuSelectAtt.Size = new Size(82, 24);
      MenuSelectAtt.TabIndex = 10;
      MenuSelectAtt.TabStop = true;
      MenuSelectAtt.Text = "Select";
      // 
      // MenuAttSelect
      // 
      MenuAttSelect.DropDownItems.AddRange(new ToolStripItem[] {
        MenuSelectAllAttributes,
        MenuSelectBasicAttributes,
        MenuSelectRoots,
        MenuSelectLevel1,
        MenuSelectLevel2,
        MenuSelectLevel3});
      MenuAttSelect.Name = "MenuAttSelect";
      MenuAttSelect.Size = new Size(62, 20);
      MenuAttSelect.Text = "Select ...";
      // 
      // MenuSelectAllAttributes
      // 
      MenuSelectAllAttributes.Name = "MenuSelectAllAttributes";
      MenuSelectAllAttributes.Size = new Size(175, 22);
      MenuSelectAllAttributes.Text = "&All attributes";
      MenuSelectAllAttributes.Click += new EventHandler(MenuSelectAllAttributes_Click);
      // 
      // MenuSelectBasicAttributes
      // 
      MenuSelectBasicAttributes.Name = "MenuSelectBasicAttributes";
      MenuSelectBasicAttributes.Size = new Size(175, 22);
      MenuSelectBasicAttributes.Text = "&Basic attributes";
      MenuSelectBasicAttributes.Click += new EventHandler(MenuSelectBasicAttributes_Click);
      // 
      // MenuSelectRoots
      // 
      MenuSelectRoots.Name = "MenuSelectRoots";
      MenuSelectRoots.Size = new Size(175, 22);
      MenuSelectRoots.Text = "&Root(s)";
      MenuSelectRoots.Click += new EventHandler(MenuSelectRoots_Click);
      // 
      // MenuSelectLevel1
      // 
      MenuSelectLevel1.Name = "MenuSelectLevel1";
      MenuSelectLevel1.Size = new Size(175, 22);
      MenuSelectLevel1.Text = "Level &1 intersection";
      MenuSelectLevel1.Click += new EventHandler(MenuSelectLevel1_Click);
      // 
      // MenuSelectLevel2
      // 
      MenuSelectLevel2.Name = "MenuSelectLevel2";
      MenuSelectLevel2.Size = new Size(175, 22);
      MenuSelectLevel2.Text = "Level &2 intersection";
      MenuSelectLevel2.Click += new EventHandler(MenuSelectLevel2_Click);
      // 
      // MenuSelectLevel3
      // 
      MenuSelectLevel3.Name = "MenuSelectLevel3";
      MenuSelectLevel3.Size = new Size(175, 22);
      MenuSelectLevel3.Text = "Level &3 intersection";
      MenuSelectLevel3.Click += new EventHandler(MenuSelectLevel3_Click);
      // 
      // PanelAltCtrl
      // 
      PanelAltCtrl.Controls.Add(AltList);
      PanelAltCtrl.Controls.Add(panel1);
      PanelAltCtrl.Location = new Point(4, 22);
      PanelAltCtrl.Name = "PanelAltCtrl";
      PanelAltCtrl.Padding = new Padding(3);
      PanelAltCtrl.Size = new Size(200, 669);
      PanelAltCtrl.TabIndex = 1;
      PanelAltCtrl.Text = "Alternatives";
      PanelAltCtrl.UseVisualStyleBackColor = true;
      // 
      // AltList
      // 
      AltList.AllColumns.Add(ColAlternative);
      AltList.CellEditUseWholeCell = false;
      AltList.CheckBoxes = true;
      AltList.Columns.AddRange(new ColumnHeader[] {
        ColAlternative});
      AltList.ContextMenuStrip = AlternativesMenu;
      AltList.Cursor = Cursors.Default;
      AltList.Dock = DockStyle.Fill;
      AltList.FullRowSelect = true;
      AltList.HeaderStyle = ColumnHeaderStyle.None;
      AltList.HideSelection = false;
      AltList.Location = new Point(3, 3);
      AltList.MultiSelect = false;
      AltList.Name = "AltList";
      AltList.ShowGroups = false;
      AltList.ShowItemToolTips = true;
      AltList.Size = new Size(194, 621);
      AltList.TabIndex = 4;
      AltList.UseCompatibleStateImageBehavior = false;
      AltList.View = View.Details;
      AltList.CellToolTipShowing += new EventHandler<ToolTipShowingEventArgs>(AltList_CellToolTipShowing);
      AltList.ItemChecked += new ItemCheckedEventHandler(AltList_ItemChecked);
      AltList.SelectedIndexChanged += new EventHandler(AltList_SelectedIndexChanged);
      // 
      // ColAlternative
      // 
      ColAlternative.AspectName = "Name";
      ColAlternative.ToolTipText = "Description";
      // 
      // AlternativesMenu
      // 
      AlternativesMenu.Items.AddRange(new ToolStripItem[] {
        ItemPopMoveUp,
        ItemPopMoveDown,
        ItemPopResetAltOrder});
      AlternativesMenu.Name = "AlternativesMenu";
      AlternativesMenu.Size = new Size(203, 70);
      // 
      // ItemPopMoveUp
      // 
      ItemPopMoveUp.Image = DEXiWin.Properties.Resources.ImgMoveUp;
      ItemPopMoveUp.Name = "ItemPopMoveUp";
      ItemPopMoveUp.ShortcutKeys = Keys.Control | Keys.Up;
      ItemPopMoveUp.Size = new Size(202, 22);
      ItemPopMoveUp.Text = "Move up";
      ItemPopMoveUp.ToolTipText = "Move alternative up";
      ItemPopMoveUp.Click += new EventHandler(ItemPopMoveUp_Click);
      // 
      // ItemPopMoveDown
      // 
      ItemPopMoveDown.Image = DEXiWin.Properties.Resources.ImgMoveDown;
      ItemPopMoveDown.Name = "ItemPopMoveDown";
      ItemPopMoveDown.ShortcutKeys = Keys.Control | Keys.Down;
      ItemPopMoveDown.Size = new Size(202, 22);
      ItemPopMoveDown.Text = "Move down";
      ItemPopMoveDown.ToolTipText = "Move alternative down";
      ItemPopMoveDown.Click += new EventHandler(ItemPopMoveDown_Click);
      // 
      // ItemPopResetAltOrder
      // 
      ItemPopResetAltOrder.Image = DEXiWin.Properties.Resources.ImgVertReset;
      ItemPopResetAltOrder.Name = "ItemPopResetAltOrder";
      ItemPopResetAltOrder.Size = new Size(202, 22);
      ItemPopResetAltOrder.Text = "Reset alternatives' order";
      ItemPopResetAltOrder.Click += new EventHandler(ItemPopResetAltOrder_Click);
      // 
      // panel1
      // 
      panel1.Controls.Add(BtnUnselectAllAlt);
      panel1.Controls.Add(BtnSelectAllAlt);
      panel1.Dock = DockStyle.Bottom;
      panel1.Location = new Point(3, 624);
      panel1.Name = "panel1";
      panel1.Size = new Size(194, 42);
      panel1.TabIndex = 3;
      // 
      // BtnUnselectAllAlt
      // 
      BtnUnselectAllAlt.Location = new Point(100, 10);
      BtnUnselectAllAlt.Name = "BtnUnselectAllAlt";
      BtnUnselectAllAlt.Size = new Size(82, 23);
      BtnUnselectAllAlt.TabIndex = 11;
      BtnUnselectAllAlt.Text = "Unselect all";
      BtnUnselectAllAlt.UseVisualStyleBackColor = true;
      BtnUnselectAllAlt.Click += new EventHandler(BtnUnselectAllAlt_Click);
      // 
      // BtnSelectAllAlt
      // 
      BtnSelectAllAlt.Location = new Point(12, 10);
      BtnSelectAllAlt.Name = "BtnSelectAllAlt";
      BtnSelectAllAlt.Size = new Size(82, 23);
      BtnSelectAllAlt.TabIndex = 10;
      BtnSelectAllAlt.Text = "Select all";
      BtnSelectAllAlt.UseVisualStyleBackColor = true;
      BtnSelectAllAlt.Click += new EventHandler(BtnSelectAllAlt_Click);
      // 
      // TabChart
      // 
      TabChart.Controls.Add(GrpFonts);
      TabChart.Controls.Add(GrpColors);
      TabChart.Controls.Add(GrpSizes);
      TabChart.Controls.Add(GrpBorders);
      TabChart.Controls.Add(GrpChartType);
      TabChart.Location = new Point(4, 22);
      TabChart.Name = "TabChart";
      TabChart.Size = new Size(200, 669);
      TabChart.TabIndex = 2;
      TabChart.Text = "Chart";
      TabChart.UseVisualStyleBackColor = true;
      // 
      // GrpFonts
      // 
      GrpFonts.Controls.Add(BtnValFont);
      GrpFonts.Controls.Add(BtnAttFont);
      GrpFonts.Controls.Add(BtnAltFont);
      GrpFonts.Dock = DockStyle.Top;
      GrpFonts.Location = new Point(0, 451);
      GrpFonts.Name = "GrpFonts";
      GrpFonts.Size = new Size(200, 100);
      GrpFonts.TabIndex = 50;
      GrpFonts.TabStop = false;
      GrpFonts.Text = "Fonts";
      // 
      // BtnValFont
      // 
      BtnValFont.Location = new Point(8, 70);
      BtnValFont.Name = "BtnValFont";
      BtnValFont.Size = new Size(162, 23);
      BtnValFont.TabIndex = 53;
      BtnValFont.Text = "Values...";
      BtnValFont.UseVisualStyleBackColor = true;
      BtnValFont.Click += new EventHandler(BtnValFont_Click);
      // 
      // BtnAttFont
      // 
      BtnAttFont.Location = new Point(8, 45);
      BtnAttFont.Name = "BtnAttFont";
      BtnAttFont.Size = new Size(162, 23);
      BtnAttFont.TabIndex = 52;
      BtnAttFont.Text = "Attributes...";
      BtnAttFont.UseVisualStyleBackColor = true;
      BtnAttFont.Click += new EventHandler(BtnAttFont_Click);
      // 
      // BtnAltFont
      // 
      BtnAltFont.Location = new Point(8, 20);
      BtnAltFont.Name = "BtnAltFont";
      BtnAltFont.Size = new Size(162, 23);
      BtnAltFont.TabIndex = 51;
      BtnAltFont.Text = "Alternatives...";
      BtnAltFont.UseVisualStyleBackColor = true;
      BtnAltFont.Click += new EventHandler(BtnAltFont_Click);
      // 
      // GrpColors
      // 
      GrpColors.Controls.Add(Palettes);
      GrpColors.Controls.Add(BtnAreaColor);
      GrpColors.Controls.Add(EditTransparency);
      GrpColors.Controls.Add(LblTransparency);
      GrpColors.Controls.Add(BtnBackgroundColor);
      GrpColors.Dock = DockStyle.Top;
      GrpColors.Location = new Point(0, 339);
      GrpColors.Name = "GrpColors";
      GrpColors.Size = new Size(200, 112);
      GrpColors.TabIndex = 40;
      GrpColors.TabStop = false;
      GrpColors.Text = "&Colors";
      // 
      // Palettes
      // 
      Palettes.DropDownStyle = ComboBoxStyle.DropDownList;
      Palettes.FormattingEnabled = true;
      Palettes.Location = new Point(8, 20);
      Palettes.Name = "Palettes";
      Palettes.Size = new Size(162, 21);
      Palettes.TabIndex = 40;
      Palettes.SelectedIndexChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // BtnAreaColor
      // 
      BtnAreaColor.Location = new Point(8, 78);
      BtnAreaColor.Name = "BtnAreaColor";
      BtnAreaColor.Size = new Size(76, 23);
      BtnAreaColor.TabIndex = 43;
      BtnAreaColor.Text = "Chart area ...";
      BtnAreaColor.UseVisualStyleBackColor = true;
      BtnAreaColor.Click += new EventHandler(BtnAreaColor_Click);
      // 
      // EditTransparency
      // 
      EditTransparency.Location = new Point(121, 52);
      EditTransparency.Name = "EditTransparency";
      EditTransparency.Size = new Size(50, 20);
      EditTransparency.TabIndex = 42;
      EditTransparency.Value = new decimal(new int[] {1, 0, 0, 0});
      EditTransparency.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // LblTransparency
      // 
      LblTransparency.AutoSize = true;
      LblTransparency.Location = new Point(8, 56);
      LblTransparency.Name = "LblTransparency";
      LblTransparency.Size = new Size(89, 13);
      LblTransparency.TabIndex = 41;
      LblTransparency.Text = "&Transparency [%]";
      // 
      // BtnBackgroundColor
      // 
      BtnBackgroundColor.Location = new Point(95, 78);
      BtnBackgroundColor.Name = "BtnBackgroundColor";
      BtnBackgroundColor.Size = new Size(76, 23);
      BtnBackgroundColor.TabIndex = 44;
      BtnBackgroundColor.Text = "Background ...";
      BtnBackgroundColor.UseVisualStyleBackColor = true;
      BtnBackgroundColor.Click += new EventHandler(BtnBackgroundColor_Click);
      // 
      // GrpSizes
      // 
      GrpSizes.Controls.Add(LblLinear);
      GrpSizes.Controls.Add(EditLinearPoint);
      GrpSizes.Controls.Add(LblRadar);
      GrpSizes.Controls.Add(EditRadarPoint);
      GrpSizes.Controls.Add(LblScatter);
      GrpSizes.Controls.Add(EditScatterPoint);
      GrpSizes.Controls.Add(LblPointSizes);
      GrpSizes.Controls.Add(EditBarWidth);
      GrpSizes.Controls.Add(LblBarWidth);
      GrpSizes.Controls.Add(EditLineWidth);
      GrpSizes.Controls.Add(LblLineWidth);
      GrpSizes.Controls.Add(EditTextGaps);
      GrpSizes.Controls.Add(LblTextGaps);
      GrpSizes.Dock = DockStyle.Top;
      GrpSizes.Location = new Point(0, 179);
      GrpSizes.Name = "GrpSizes";
      GrpSizes.Size = new Size(200, 160);
      GrpSizes.TabIndex = 30;
      GrpSizes.TabStop = false;
      GrpSizes.Text = "&Sizes";
      // 
      // LblLinear
      // 
      LblLinear.AutoSize = true;
      LblLinear.Location = new Point(127, 112);
      LblLinear.Name = "LblLinear";
      LblLinear.Size = new Size(36, 13);
      LblLinear.TabIndex = 17;
      LblLinear.Text = "Linear";
      // 
      // EditLinearPoint
      // 
      EditLinearPoint.Location = new Point(120, 128);
      EditLinearPoint.Maximum = new decimal(new int[] {20, 0, 0, 0});
      EditLinearPoint.Minimum = new decimal(new int[] {1, 0, 0, 0});
      EditLinearPoint.Name = "EditLinearPoint";
      EditLinearPoint.Size = new Size(50, 20);
      EditLinearPoint.TabIndex = 38;
      EditLinearPoint.Value = new decimal(new int[] {1, 0, 0, 0});
      EditLinearPoint.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // LblRadar
      // 
      LblRadar.AutoSize = true;
      LblRadar.Location = new Point(71, 112);
      LblRadar.Name = "LblRadar";
      LblRadar.Size = new Size(36, 13);
      LblRadar.TabIndex = 15;
      LblRadar.Text = "Radar";
      // 
      // EditRadarPoint
      // 
      EditRadarPoint.Location = new Point(64, 128);
      EditRadarPoint.Maximum = new decimal(new int[] {20, 0, 0, 0});
      EditRadarPoint.Minimum = new decimal(new int[] {1, 0, 0, 0});
      EditRadarPoint.Name = "EditRadarPoint";
      EditRadarPoint.Size = new Size(50, 20);
      EditRadarPoint.TabIndex = 37;
      EditRadarPoint.Value = new decimal(new int[] {1, 0, 0, 0});
      EditRadarPoint.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // LblScatter
      // 
      LblScatter.AutoSize = true;
      LblScatter.Location = new Point(13, 112);
      LblScatter.Name = "LblScatter";
      LblScatter.Size = new Size(41, 13);
      LblScatter.TabIndex = 13;
      LblScatter.Text = "Scatter";
      // 
      // EditScatterPoint
      // 
      EditScatterPoint.Location = new Point(8, 128);
      EditScatterPoint.Maximum = new decimal(new int[] {20, 0, 0, 0});
      EditScatterPoint.Minimum = new decimal(new int[] {1, 0, 0, 0});
      EditScatterPoint.Name = "EditScatterPoint";
      EditScatterPoint.Size = new Size(50, 20);
      EditScatterPoint.TabIndex = 36;
      EditScatterPoint.Value = new decimal(new int[] {1, 0, 0, 0});
      EditScatterPoint.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // LblPointSizes
      // 
      LblPointSizes.AutoSize = true;
      LblPointSizes.Location = new Point(9, 95);
      LblPointSizes.Name = "LblPointSizes";
      LblPointSizes.Size = new Size(60, 13);
      LblPointSizes.TabIndex = 11;
      LblPointSizes.Text = "Po&int sizes:";
      // 
      // EditBarWidth
      // 
      EditBarWidth.Location = new Point(120, 68);
      EditBarWidth.Maximum = new decimal(new int[] {99, 0, 0, 0});
      EditBarWidth.Minimum = new decimal(new int[] {1, 0, 0, 0});
      EditBarWidth.Name = "EditBarWidth";
      EditBarWidth.Size = new Size(50, 20);
      EditBarWidth.TabIndex = 33;
      EditBarWidth.Value = new decimal(new int[] {1, 0, 0, 0});
      EditBarWidth.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // LblBarWidth
      // 
      LblBarWidth.AutoSize = true;
      LblBarWidth.Location = new Point(8, 72);
      LblBarWidth.Name = "LblBarWidth";
      LblBarWidth.Size = new Size(68, 13);
      LblBarWidth.TabIndex = 9;
      LblBarWidth.Text = "&Bar width [%]";
      // 
      // EditLineWidth
      // 
      EditLineWidth.Location = new Point(120, 44);
      EditLineWidth.Maximum = new decimal(new int[] {5, 0, 0, 0});
      EditLineWidth.Minimum = new decimal(new int[] {1, 0, 0, 0});
      EditLineWidth.Name = "EditLineWidth";
      EditLineWidth.Size = new Size(50, 20);
      EditLineWidth.TabIndex = 32;
      EditLineWidth.Value = new decimal(new int[] {1, 0, 0, 0});
      EditLineWidth.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // LblLineWidth
      // 
      LblLineWidth.AutoSize = true;
      LblLineWidth.Location = new Point(8, 48);
      LblLineWidth.Name = "LblLineWidth";
      LblLineWidth.Size = new Size(55, 13);
      LblLineWidth.TabIndex = 7;
      LblLineWidth.Text = "Line &width";
      // 
      // EditTextGaps
      // 
      EditTextGaps.Location = new Point(120, 20);
      EditTextGaps.Maximum = new decimal(new int[] {30, 0, 0, 0});
      EditTextGaps.Minimum = new decimal(new int[] {1, 0, 0, 0});
      EditTextGaps.Name = "EditTextGaps";
      EditTextGaps.Size = new Size(50, 20);
      EditTextGaps.TabIndex = 31;
      EditTextGaps.Value = new decimal(new int[] {1, 0, 0, 0});
      EditTextGaps.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // LblTextGaps
      // 
      LblTextGaps.AutoSize = true;
      LblTextGaps.Location = new Point(8, 24);
      LblTextGaps.Name = "LblTextGaps";
      LblTextGaps.Size = new Size(54, 13);
      LblTextGaps.TabIndex = 5;
      LblTextGaps.Text = "Text &gaps";
      // 
      // GrpBorders
      // 
      GrpBorders.Controls.Add(EditBorderRight);
      GrpBorders.Controls.Add(EditBorderBottom);
      GrpBorders.Controls.Add(EditBorderTop);
      GrpBorders.Controls.Add(EditBorderLeft);
      GrpBorders.Controls.Add(PicBorders);
      GrpBorders.Dock = DockStyle.Top;
      GrpBorders.Location = new Point(0, 79);
      GrpBorders.Name = "GrpBorders";
      GrpBorders.Size = new Size(200, 100);
      GrpBorders.TabIndex = 20;
      GrpBorders.TabStop = false;
      GrpBorders.Text = "Chart &borders";
      // 
      // EditBorderRight
      // 
      EditBorderRight.Location = new Point(120, 45);
      EditBorderRight.Maximum = new decimal(new int[] {200, 0, 0, 0});
      EditBorderRight.Name = "EditBorderRight";
      EditBorderRight.Size = new Size(50, 20);
      EditBorderRight.TabIndex = 5;
      EditBorderRight.Value = new decimal(new int[] {1, 0, 0, 0});
      EditBorderRight.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // EditBorderBottom
      // 
      EditBorderBottom.Location = new Point(64, 70);
      EditBorderBottom.Maximum = new decimal(new int[] {200, 0, 0, 0});
      EditBorderBottom.Name = "EditBorderBottom";
      EditBorderBottom.Size = new Size(50, 20);
      EditBorderBottom.TabIndex = 4;
      EditBorderBottom.Value = new decimal(new int[] {1, 0, 0, 0});
      EditBorderBottom.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // EditBorderTop
      // 
      EditBorderTop.Location = new Point(64, 20);
      EditBorderTop.Maximum = new decimal(new int[] {200, 0, 0, 0});
      EditBorderTop.Name = "EditBorderTop";
      EditBorderTop.Size = new Size(50, 20);
      EditBorderTop.TabIndex = 3;
      EditBorderTop.Value = new decimal(new int[] {1, 0, 0, 0});
      EditBorderTop.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // EditBorderLeft
      // 
      EditBorderLeft.Location = new Point(8, 45);
      EditBorderLeft.Maximum = new decimal(new int[] {200, 0, 0, 0});
      EditBorderLeft.Name = "EditBorderLeft";
      EditBorderLeft.Size = new Size(50, 20);
      EditBorderLeft.TabIndex = 2;
      EditBorderLeft.Value = new decimal(new int[] {1, 0, 0, 0});
      EditBorderLeft.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // PicBorders
      // 
      PicBorders.Image = DEXiWin.Properties.Resources.TextBorder;
      PicBorders.Location = new Point(64, 44);
      PicBorders.Name = "PicBorders";
      PicBorders.Size = new Size(50, 22);
      PicBorders.SizeMode = PictureBoxSizeMode.AutoSize;
      PicBorders.TabIndex = 0;
      PicBorders.TabStop = false;
      // 
      // GrpChartType
      // 
      GrpChartType.Controls.Add(EditGridY);
      GrpChartType.Controls.Add(LblTimes);
      GrpChartType.Controls.Add(EditGridX);
      GrpChartType.Controls.Add(LblGrid);
      GrpChartType.Controls.Add(EditChartType);
      GrpChartType.Dock = DockStyle.Top;
      GrpChartType.Location = new Point(0, 0);
      GrpChartType.Name = "GrpChartType";
      GrpChartType.Size = new Size(200, 79);
      GrpChartType.TabIndex = 10;
      GrpChartType.TabStop = false;
      GrpChartType.Text = "Chart type for >2 attributes";
      // 
      // EditGridY
      // 
      EditGridY.Location = new Point(120, 49);
      EditGridY.Maximum = new decimal(new int[] {5, 0, 0, 0});
      EditGridY.Minimum = new decimal(new int[] {1, 0, 0, 0});
      EditGridY.Name = "EditGridY";
      EditGridY.Size = new Size(50, 20);
      EditGridY.TabIndex = 13;
      EditGridY.Value = new decimal(new int[] {1, 0, 0, 0});
      EditGridY.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // LblTimes
      // 
      LblTimes.AutoSize = true;
      LblTimes.Location = new Point(103, 51);
      LblTimes.Name = "LblTimes";
      LblTimes.Size = new Size(13, 13);
      LblTimes.TabIndex = 5;
      LblTimes.Text = "×";
      // 
      // EditGridX
      // 
      EditGridX.Location = new Point(49, 49);
      EditGridX.Maximum = new decimal(new int[] {5, 0, 0, 0});
      EditGridX.Minimum = new decimal(new int[] {1, 0, 0, 0});
      EditGridX.Name = "EditGridX";
      EditGridX.Size = new Size(50, 20);
      EditGridX.TabIndex = 12;
      EditGridX.Value = new decimal(new int[] {1, 0, 0, 0});
      EditGridX.ValueChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // LblGrid
      // 
      LblGrid.AutoSize = true;
      LblGrid.Location = new Point(8, 51);
      LblGrid.Name = "LblGrid";
      LblGrid.Size = new Size(26, 13);
      LblGrid.TabIndex = 1;
      LblGrid.Text = "Grid";
      // 
      // EditChartType
      // 
      EditChartType.DropDownStyle = ComboBoxStyle.DropDownList;
      EditChartType.FormattingEnabled = true;
      EditChartType.Items.AddRange(new object[] {
        "Radar",
        "Radar Grid",
        "Linear"});
      EditChartType.Location = new Point(8, 20);
      EditChartType.Name = "EditChartType";
      EditChartType.Size = new Size(162, 21);
      EditChartType.TabIndex = 11;
      EditChartType.SelectedIndexChanged += new EventHandler(EditChart_ValueChanged);
      // 
      // ChartPicture
      // 
      ChartPicture.Location = new Point(0, 0);
      ChartPicture.MinimumSize = new Size(200, 200);
      ChartPicture.Name = "ChartPicture";
      ChartPicture.Size = new Size(200, 200);
      ChartPicture.SizeMode = PictureBoxSizeMode.StretchImage;
      ChartPicture.TabIndex = 0;
      ChartPicture.TabStop = false;
      // 
      // DlgColor
      // 
      DlgColor.AnyColor = true;
      // 
      // ChartMenu
      // 
      ChartMenu.Items.AddRange(new ToolStripItem[] {
        ItemPopCopyMetafile,
        ItemPopCopyBitmap});
      ChartMenu.Name = "ReportMenu";
      ChartMenu.Size = new Size(163, 48);
      // 
      // ItemPopCopyMetafile
      // 
      ItemPopCopyMetafile.Image = ((Image)(resources.GetObject("ItemPopCopyMetafile.Image")));
      ItemPopCopyMetafile.ImageTransparentColor = Color.Magenta;
      ItemPopCopyMetafile.Name = "ItemPopCopyMetafile";
      ItemPopCopyMetafile.Size = new Size(162, 22);
      ItemPopCopyMetafile.Text = "&Copy as Metafile";
      ItemPopCopyMetafile.ToolTipText = "Copy report page as a Metafile";
      ItemPopCopyMetafile.Click += new EventHandler(ItemMenuCopyMetafile_Click);
      // 
      // ItemPopCopyBitmap
      // 
      ItemPopCopyBitmap.Image = ((Image)(resources.GetObject("ItemPopCopyBitmap.Image")));
      ItemPopCopyBitmap.ImageTransparentColor = Color.Magenta;
      ItemPopCopyBitmap.Name = "ItemPopCopyBitmap";
      ItemPopCopyBitmap.Size = new Size(162, 22);
      ItemPopCopyBitmap.Text = "Copy as &Bitmap";
      ItemPopCopyBitmap.ToolTipText = "Copy report page as a Bitmap";
      ItemPopCopyBitmap.Click += new EventHandler(ItemMenuCopyBitmap_Click);
      // 
      // ChartPanel
      // 
      ChartPanel.AutoScroll = true;
      ChartPanel.Controls.Add(LblMessage);
      ChartPanel.Controls.Add(ChartPicture);
      ChartPanel.Dock = DockStyle.Fill;
      ChartPanel.Location = new Point(0, 49);
      ChartPanel.Name = "ChartPanel";
      ChartPanel.Size = new Size(1099, 695);
      ChartPanel.TabIndex = 5;
      // 
      // LblMessage
      // 
      LblMessage.BackColor = SystemColors.AppWorkspace;
      LblMessage.Dock = DockStyle.Bottom;
      LblMessage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      LblMessage.Location = new Point(0, 542);
      LblMessage.Name = "LblMessage";
      LblMessage.Size = new Size(1099, 153);
      LblMessage.TabIndex = 1;
      LblMessage.Text = "Charts: Select attributes and alternatives";
      LblMessage.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // SaveChartDialog
      // 
      SaveChartDialog.Filter = "Metafile|*.emf|Bitmap|*.png";
      SaveChartDialog.Title = "Save chart as";
      // 
      // ChartSplitter
      // 
      ChartSplitter.Dock = DockStyle.Right;
      ChartSplitter.Location = new Point(1096, 49);
      ChartSplitter.Name = "ChartSplitter";
      ChartSplitter.Size = new Size(3, 695);
      ChartSplitter.TabIndex = 6;
      ChartSplitter.TabStop = false;
      // 
      // CtrlFormCharts
      // 
      AutoScroll = true;
      ContextMenuStrip = ChartMenu;
      Controls.Add(ChartSplitter);
      Controls.Add(ChartPanel);
      Controls.Add(CtrlPanel);
      Controls.Add(FormTool);
      Controls.Add(FormMenu);
      Name = "CtrlFormCharts";
      Size = new Size(1307, 744);
      VisibleChanged += new EventHandler(CtrlFormCharts_VisibleChanged);
      Resize += new EventHandler(CtrlFormCharts_Resize);
      FormTool.ResumeLayout(false);
      FormTool.PerformLayout();
      FormMenu.ResumeLayout(false);
      FormMenu.PerformLayout();
      CtrlPanel.ResumeLayout(false);
      TabFormat.ResumeLayout(false);
      TabAttributes.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(AttList)).EndInit();
      PanelAttCtrl.ResumeLayout(false);
      MenuSelectAtt.ResumeLayout(false);
      MenuSelectAtt.PerformLayout();
      PanelAltCtrl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(AltList)).EndInit();
      AlternativesMenu.ResumeLayout(false);
      panel1.ResumeLayout(false);
      TabChart.ResumeLayout(false);
      GrpFonts.ResumeLayout(false);
      GrpColors.ResumeLayout(false);
      GrpColors.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(EditTransparency)).EndInit();
      GrpSizes.ResumeLayout(false);
      GrpSizes.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(EditLinearPoint)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(EditRadarPoint)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(EditScatterPoint)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(EditBarWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(EditLineWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(EditTextGaps)).EndInit();
      GrpBorders.ResumeLayout(false);
      GrpBorders.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(EditBorderRight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(EditBorderBottom)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(EditBorderTop)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(EditBorderLeft)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(PicBorders)).EndInit();
      GrpChartType.ResumeLayout(false);
      GrpChartType.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(EditGridY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(EditGridX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(ChartPicture)).EndInit();
      ChartMenu.ResumeLayout(false);
      ChartPanel.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }

    /// <summary>
    /// Controls created in InitializeComponent. Their event handlers are wired there.
    /// </summary>
    private ComboBox Palettes;
    private ToolStripMenuItem ItemPopResetAltOrder;
    private ContextMenuStrip AlternativesMenu;
    private ToolStripMenuItem ItemPopMoveUp;
    private ToolStripMenuItem ItemPopMoveDown;
    private ToolStripMenuItem ItemMenuEditAddReport;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem MenuSelectAllAttributes;
    private ToolStripMenuItem MenuSelectBasicAttributes;
    private ToolStripMenuItem MenuSelectRoots;
    private ToolStripMenuItem MenuSelectLevel1;
    private ToolStripMenuItem MenuSelectLevel2;
    private ToolStripMenuItem MenuSelectLevel3;
    private ToolStripMenuItem MenuAttSelect;
    private MenuStrip MenuSelectAtt;
    private NumericUpDown EditTransparency;
    private NumericUpDown EditLinearPoint;
    private NumericUpDown EditRadarPoint;
    private NumericUpDown EditScatterPoint;
    private GroupBox GrpColors;
    private Button BtnAreaColor;
    private Label LblLinear;
    private Label LblRadar;
    private Label LblScatter;
    private Label LblPointSizes;
    private Label LblTransparency;
    private NumericUpDown EditBarWidth;
    private Label LblBarWidth;
    private NumericUpDown EditLineWidth;
    private Label LblLineWidth;
    private NumericUpDown EditTextGaps;
    private Label LblTextGaps;
    private GroupBox GrpSizes;
    private ComboBox EditChartType;
    private NumericUpDown EditGridY;
    private Label LblTimes;
    private NumericUpDown EditGridX;
    private Label LblGrid;
    private GroupBox GrpChartType;
    private GroupBox GrpFonts;
    private Button BtnValFont;
    private Button BtnAttFont;
    private Button BtnAltFont;
    private Button BtnUnselectAllAtt;
    private Button BtnUnselectAllAlt;
    private Button BtnSelectAllAlt;
    private Splitter ChartSplitter;
    private ObjectListView AltList;
    private OLVColumn ColAlternative;
    private TreeListView AttList;
    private OLVColumn ColAttribute;
    private TabPage PanelAltCtrl;
    private Panel panel1;
    private Panel PanelAttCtrl;
    private Label LblMessage;
    private TabPage TabChart;
    private TabPage TabAttributes;
    private PictureBox ChartPicture;
    private ContextMenuStrip ChartMenu;
    private ZoomablePanel ChartPanel;
    private SaveFileDialog SaveChartDialog;
    private ToolStripMenuItem ItemPopCopyMetafile;
    private ToolStripMenuItem ItemMenuCopyMetafile;
    private ToolStripMenuItem ItemPopCopyBitmap;
    private FontDialog DlgFont;
    private ColorDialog DlgColor;
    private NumericUpDown EditBorderRight;
    private NumericUpDown EditBorderBottom;
    private NumericUpDown EditBorderTop;
    private NumericUpDown EditBorderLeft;
    private PictureBox PicBorders;
    private TabControl TabFormat;
    private Button BtnBackgroundColor;
    private GroupBox GrpBorders;
    private Panel CtrlPanel;
    private ToolStrip FormTool;
    private ToolStripSeparator _separator;
    private ToolStripButton ItemToolCopy;
    private ToolStripButton ItemToolSave;
    private MenuStrip FormMenu;
    private ToolStripMenuItem ItemMenuFile;
    private ToolStripMenuItem ItemMenuSave;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItem ItemMenuEdit;
    private ToolStripMenuItem ItemMenuCopyBitmap;
  }
}
