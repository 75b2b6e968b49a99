namespace DexiWin;

using System.Collections.Generic;
using System.Linq;
using BrightIdeasSoftware;

/// <summary>
/// Tree commands of the model and report-parameter trees that TreeListView itself lacks.
/// </summary>
public static class TreeListViewExtend
{
  /// <summary>The shown rows with their depth (0 for the top level), in display order.</summary>
  private static List<KeyValuePair<object, int>> Levels(TreeListView aTree)
  {
    var levels = new Dictionary<object, int>();
    var result = new List<KeyValuePair<object, int>>();
    foreach (OLVListItem item in aTree.Items)
    {
      var m = item.RowObject;
      var l = levels.TryGetValue(m, out var pl) ? pl : 0;
      result.Add(new KeyValuePair<object, int>(m, l));
      if (aTree.IsExpanded(m) && aTree.ChildrenGetter != null)
        foreach (var c in aTree.ChildrenGetter(m))
          levels[c] = l + 1;
    }
    return result;
  }

  /// <summary>Expands the shown collapsed branches of the shallowest level that has any.</summary>
  public static void ExpandOneLevel(this TreeListView aTree)
  {
    var rows = Levels(aTree).Where(r => aTree.CanExpandGetter != null && aTree.CanExpandGetter(r.Key) && !aTree.IsExpanded(r.Key)).ToList();
    if (rows.Count == 0)
      return;
    var min = rows.Min(r => r.Value);
    foreach (var r in rows.Where(r => r.Value == min))
      aTree.Expand(r.Key);
  }

  /// <summary>Collapses the shown expanded branches of the deepest level that has any.</summary>
  public static void CollapseOneLevel(this TreeListView aTree)
  {
    var rows = Levels(aTree).Where(r => aTree.IsExpanded(r.Key)).ToList();
    if (rows.Count == 0)
      return;
    var max = rows.Max(r => r.Value);
    foreach (var r in rows.Where(r => r.Value == max))
      aTree.Collapse(r.Key);
  }

  /// <summary>The control width that shows all its visible columns: their widths plus border and scroll bar.</summary>
  public static int CalcTreeWidth(this TreeListView aTree) =>
    aTree.Columns.Cast<System.Windows.Forms.ColumnHeader>().Sum(c => c.Width) + aTree.Width - aTree.ClientSize.Width;

  /// <summary>Re-reads all rows (texts, check states) keeping expansion and selection.</summary>
  public static void RefreshAll(this TreeListView aTree) => aTree.RebuildAll(true);
}
