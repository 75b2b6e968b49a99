// Stand-in for the ObjectListView library (namespace BrightIdeasSoftware), which no package registry
// serves here, written from this program's calls to it. This file holds the small parts: event
// arguments, list items, cell renderers and decorations, the integer cell editor and the header
// styles.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
  public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

  /// <summary>
  /// One cell edit, from CellEditStarting to CellEditFinished. Control is the editor: a TextBox,
  /// or an IntUpDown for an int aspect.
  /// </summary>
  public class CellEditEventArgs : EventArgs
  {
    public bool Cancel;
    public Control Control;

    internal CellEditEventArgs(OLVColumn aColumn, object aRowObject, Control aControl)
    {
      Column = aColumn;
      RowObject = aRowObject;
      Control = aControl;
    }

    public OLVColumn Column { get; }
    public object RowObject { get; }
    public object NewValue { get; set; }
  }

  /// <summary>RowIndex is the row's display index, the one SelectedIndex gives.</summary>
  public class FormatRowEventArgs : EventArgs
  {
    internal FormatRowEventArgs(int aRowIndex, OLVListItem aItem)
    {
      RowIndex = aRowIndex;
      Item = aItem;
    }

    public int RowIndex { get; }
    public OLVListItem Item { get; }
    public object Model => Item.RowObject;
  }

  public class FormatCellEventArgs : FormatRowEventArgs
  {
    internal FormatCellEventArgs(int aRowIndex, OLVListItem aItem, OLVColumn aColumn, OLVListSubItem aSubItem)
      : base(aRowIndex, aItem)
    {
      Column = aColumn;
      SubItem = aSubItem;
    }

    public OLVColumn Column { get; }
    public OLVListSubItem SubItem { get; }
  }

  /// <summary>TargetModel is the row under the pointer, or null.</summary>
  public class ModelDropEventArgs : EventArgs
  {
    internal ModelDropEventArgs(ObjectListView aSource, IList aModels, object aTarget)
    {
      SourceListView = aSource;
      SourceModels = aModels;
      TargetModel = aTarget;
    }

    public DragDropEffects Effect { get; set; }
    public ObjectListView SourceListView { get; }
    public IList SourceModels { get; }
    public object TargetModel { get; }
  }

  public class ToolTipShowingEventArgs : EventArgs
  {
    internal ToolTipShowingEventArgs(object aModel) { Model = aModel; }
    public object Model { get; }
    public string Text { get; set; }
  }

  /// <summary>Model is null after ExpandAll.</summary>
  public class TreeBranchExpandedEventArgs : EventArgs
  {
    internal TreeBranchExpandedEventArgs(object aModel) { Model = aModel; }
    public object Model { get; }
  }

  /// <summary>Model is null for CollapseAll.</summary>
  public class TreeBranchCollapsingEventArgs : EventArgs
  {
    internal TreeBranchCollapsingEventArgs(object aModel) { Model = aModel; }
    public object Model { get; }
  }

  public class TreeBranchCollapsedEventArgs : EventArgs
  {
    internal TreeBranchCollapsedEventArgs(object aModel) { Model = aModel; }
    public object Model { get; }
  }

  /// <summary>A row. The fields after RowObject are the list's own state for the row.</summary>
  public class OLVListItem : ListViewItem
  {
    internal bool fChecked, fEnabled = true, fCanExpand, fExpanded;
    internal int fLevel;

    public OLVListItem(object aRowObject) { RowObject = aRowObject; }
    public object RowObject { get; set; }
  }

  public class OLVListSubItem : ListViewItem.ListViewSubItem
  {
    /// <summary>Drawn over the cell; FormatCell sets it, each refresh clears it.</summary>
    public IDecoration Decoration { get; set; }
  }

  public class OlvListViewHitTestInfo
  {
    internal OlvListViewHitTestInfo(object aRowObject) { RowObject = aRowObject; }
    public object RowObject { get; }
  }

  public interface IDecoration
  {
    void Draw(Graphics g, Rectangle aCellBounds);
  }

  /// <summary>A rectangle around the cell, inflated by BoundsPadding (negative shrinks).</summary>
  public class CellBorderDecoration : IDecoration
  {
    public Size BoundsPadding { get; set; }
    public Pen BorderPen { get; set; }
    public Brush FillBrush { get; set; }
    public float CornerRounding { get; set; }

    public void Draw(Graphics g, Rectangle aCellBounds)
    {
      var r = Rectangle.Inflate(aCellBounds, BoundsPadding.Width, BoundsPadding.Height);
      r.Width--;
      r.Height--;
      if (FillBrush != null)
        g.FillRectangle(FillBrush, r);
      if (BorderPen != null)
        g.DrawRectangle(BorderPen, r);
    }
  }

  /// <summary>Draws a cell's content. The list has filled the background before.</summary>
  public interface IRenderer
  {
    void RenderCell(Graphics g, Rectangle aBounds, ObjectListView aList, OLVListItem aItem, OLVColumn aColumn, Color aFore, Color aBack);
  }

  /// <summary>
  /// The base of cell renderers: the list sets the context properties, then calls Render with the
  /// cell's content area. By itself it draws the aspect as text.
  /// </summary>
  public class BaseRenderer : Component, IRenderer
  {
    private Color fFore, fBack;

    public ObjectListView ListView { get; private set; }
    public OLVColumn Column { get; private set; }
    public OLVListItem ListItem { get; private set; }
    public object RowObject => ListItem?.RowObject;
    public object Aspect => Column?.GetValue(RowObject);
    public bool IsItemSelected => ListItem != null && ListItem.Selected;
    public Font Font => ListView?.Font;

    public Color GetForegroundColor() => fFore;
    public Color GetBackgroundColor() => fBack;

    void IRenderer.RenderCell(Graphics g, Rectangle aBounds, ObjectListView aList, OLVListItem aItem, OLVColumn aColumn, Color aFore, Color aBack)
    {
      ListView = aList;
      ListItem = aItem;
      Column = aColumn;
      fFore = aFore;
      fBack = aBack;
      Render(g, aBounds);
    }

    public virtual void Render(Graphics g, Rectangle r)
    {
      TextRenderer.DrawText(g, Convert.ToString(Aspect), Font, r, GetForegroundColor(), ObjectListView.TextFlags);
    }
  }

  /// <summary>
  /// A horizontal bar for a number from 0 to 100, at most MaximumWidth wide: a gradient from
  /// cornflower blue to GradientEndColor, or a solid FillColor when one is set.
  /// </summary>
  public class BarRenderer : BaseRenderer
  {
    public Color FillColor { get; set; }
    public Color GradientEndColor { get; set; } = Color.DarkBlue;
    public int MaximumWidth { get; set; } = 100;
    public bool UseStandardBar { get; set; }

    public override void Render(Graphics g, Rectangle r)
    {
      double v;
      try { v = Convert.ToDouble(Aspect); }
      catch (Exception) { return; }
      var frame = new Rectangle(r.X + 2, r.Y + 2, Math.Min(MaximumWidth, r.Width - 4), r.Height - 5);
      if (frame.Width <= 0 || frame.Height <= 0)
        return;
      var fill = frame;
      fill.Width = (int)(frame.Width * Math.Max(0.0, Math.Min(100.0, v)) / 100.0);
      if (fill.Width > 0)
      {
        using (Brush b = FillColor.IsEmpty
          ? new LinearGradientBrush(frame, Color.CornflowerBlue, GradientEndColor, 0f)
          : (Brush)new SolidBrush(FillColor))
          g.FillRectangle(b, fill);
      }
      g.DrawRectangle(SystemPens.ControlDark, frame);
    }
  }

  /// <summary>The editor for int aspects; CellEditStarting may narrow Minimum and Maximum.</summary>
  public class IntUpDown : NumericUpDown
  {
    internal Func<Keys, bool> fKeyHandler;

    public IntUpDown()
    {
      DecimalPlaces = 0;
      Minimum = int.MinValue;
      Maximum = int.MaxValue;
    }

    protected override bool ProcessDialogKey(Keys keyData) =>
      (fKeyHandler != null && fKeyHandler(keyData)) || base.ProcessDialogKey(keyData);
  }

  /// <summary>The editor for all other aspects; Enter and Escape end the edit, not the dialog.</summary>
  internal class CellTextBox : TextBox
  {
    internal Func<Keys, bool> fKeyHandler;

    protected override bool ProcessDialogKey(Keys keyData) =>
      (fKeyHandler != null && fKeyHandler(keyData)) || base.ProcessDialogKey(keyData);
  }

  /// <summary>Only set up by one designer and never attached to a list.</summary>
  public class HeaderFormatStyle : Component
  {
    public HeaderStateStyle Hot { get; set; }
    public HeaderStateStyle Normal { get; set; }
    public HeaderStateStyle Pressed { get; set; }
  }

  public class HeaderStateStyle
  {
  }
}
