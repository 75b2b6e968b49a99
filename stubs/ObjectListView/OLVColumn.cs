// Stand-in for the ObjectListView library (namespace BrightIdeasSoftware), which no package registry
// serves here, written from this program's calls to it. This file holds the column, which reads and
// writes its cells' values from the row objects.
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
  /// <summary>
  /// A column whose cells show one aspect of the row objects: AspectGetter if set, otherwise the
  /// public property or field named AspectName. A missing aspect reads as null, and writing one
  /// that is missing or read-only does nothing.
  /// </summary>
  public class OLVColumn : ColumnHeader
  {
    private const BindingFlags Public = BindingFlags.Public | BindingFlags.Instance;

    public string AspectName { get; set; }
    public Func<object, object> AspectGetter { get; set; }
    public Action<object, object> AspectPutter { get; set; }
    public string AspectToStringFormat { get; set; }
    /// <summary>Returns an image index (int or int?), a key into SmallImageList, or null.</summary>
    public Func<object, object> ImageGetter { get; set; }
    public IRenderer Renderer { get; set; }
    public bool IsEditable { get; set; } = true;
    /// <summary>Takes effect at the list's RebuildColumns.</summary>
    public bool IsVisible { get; set; } = true;
    /// <summary>The cell shows its bool aspect as a check box, which a click toggles.</summary>
    public bool CheckBoxes { get; set; }
    public bool CellEditUseWholeCell { get; set; }
    /// <summary>The column takes the width that the other columns leave.</summary>
    public bool FillsFreeSpace { get; set; }
    public int MinimumWidth { get; set; }

    // Settings that only the designers set; nothing here reads them.
    public int MaximumWidth { get; set; } = -1;
    public Rectangle? CellPadding { get; set; }
    public bool WordWrap { get; set; }
    public string ToolTipText { get; set; }
    public bool Groupable { get; set; } = true;
    public bool Hideable { get; set; } = true;
    public bool Searchable { get; set; } = true;
    public bool Sortable { get; set; } = true;
    public bool UseFiltering { get; set; } = true;
    public bool AutoCompleteEditor { get; set; } = true;
    public AutoCompleteMode AutoCompleteEditorMode { get; set; } = AutoCompleteMode.Append;

    internal object GetValue(object aRowObject) =>
      AspectGetter != null ? AspectGetter(aRowObject) : GetAspect(aRowObject, AspectName);

    internal void PutValue(object aRowObject, object aValue)
    {
      if (AspectPutter != null)
        AspectPutter(aRowObject, aValue);
      else
        PutAspect(aRowObject, AspectName, aValue);
    }

    internal string GetStringValue(object aRowObject)
    {
      var v = GetValue(aRowObject);
      return string.IsNullOrEmpty(AspectToStringFormat) ? Convert.ToString(v) : string.Format(AspectToStringFormat, v);
    }

    /// <summary>
    /// Like ColumnHeader.AutoResize, but the content width also counts what the list draws before
    /// the text: tree indent, expand glyph, check box and image.
    /// </summary>
    public new void AutoResize(ColumnHeaderAutoResizeStyle aStyle)
    {
      if (ListView is ObjectListView list && Index >= 0 && aStyle == ColumnHeaderAutoResizeStyle.ColumnContent)
        Width = list.ContentWidth(this);
      else
        base.AutoResize(aStyle);
    }

    internal static object GetAspect(object aRowObject, string aName)
    {
      if (aRowObject == null || string.IsNullOrEmpty(aName))
        return null;
      try
      {
        var t = aRowObject.GetType();
        var p = t.GetProperty(aName, Public);
        if (p != null)
          return p.CanRead && p.GetIndexParameters().Length == 0 ? p.GetValue(aRowObject, null) : null;
        return t.GetField(aName, Public)?.GetValue(aRowObject);
      }
      catch (Exception)
      {
        return null;
      }
    }

    internal static void PutAspect(object aRowObject, string aName, object aValue)
    {
      if (aRowObject == null || string.IsNullOrEmpty(aName))
        return;
      try
      {
        var t = aRowObject.GetType();
        var p = t.GetProperty(aName, Public);
        if (p != null)
        {
          if (p.CanWrite && p.GetIndexParameters().Length == 0)
            p.SetValue(aRowObject, ChangeType(aValue, p.PropertyType), null);
          return;
        }
        var f = t.GetField(aName, Public);
        if (f != null && !f.IsInitOnly)
          f.SetValue(aRowObject, ChangeType(aValue, f.FieldType));
      }
      catch (Exception)
      {
        // Values that don't convert are dropped, as for a read-only aspect.
      }
    }

    private static object ChangeType(object aValue, Type aType) =>
      aValue == null || aType.IsInstanceOfType(aValue)
        ? aValue
        : Convert.ChangeType(aValue, Nullable.GetUnderlyingType(aType) ?? aType, CultureInfo.CurrentCulture);
  }
}
