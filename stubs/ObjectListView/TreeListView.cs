// Stand-in for the ObjectListView library (namespace BrightIdeasSoftware), which no package registry
// serves here, written from this program's calls to it. This file holds the tree: an ObjectListView
// whose rows are the roots and the children of expanded branches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
  /// <summary>
  /// SetObjects gives the roots. The expanded branches are kept by object, across SetObjects too,
  /// until ClearObjects or CollapseAll; an object can be expanded while its parent is collapsed.
  /// RefreshObject(s) asks for the children again, since they may have changed.
  /// </summary>
  public class TreeListView : ObjectListView
  {
    private const int MaxDepth = 100;
    private readonly HashSet<object> fExpanded = new HashSet<object>();

    public Func<object, bool> CanExpandGetter { get; set; }
    public Func<object, IEnumerable> ChildrenGetter { get; set; }
    /// <summary>The designers set it; the rows here are real items, so it is ignored.</summary>
    public new bool VirtualMode { get; set; }

    public event EventHandler<TreeBranchExpandedEventArgs> Expanded;
    public event EventHandler<TreeBranchCollapsingEventArgs> Collapsing;
    public event EventHandler<TreeBranchCollapsedEventArgs> Collapsed;

    internal override bool IsTree => true;

    private bool CanExpand(object aModel) => aModel != null && CanExpandGetter != null && CanExpandGetter(aModel);

    private IEnumerable Children(object aModel) => (CanExpand(aModel) ? ChildrenGetter?.Invoke(aModel) : null) ?? new object[0];

    internal override List<OLVListItem> MakeRows()
    {
      var rows = new List<OLVListItem>();
      foreach (var m in fObjects)
        AddRows(rows, m, 0);
      return rows;
    }

    private void AddRows(List<OLVListItem> aRows, object aModel, int aLevel)
    {
      var item = new OLVListItem(aModel) { fLevel = aLevel, fCanExpand = CanExpand(aModel) };
      item.fExpanded = item.fCanExpand && fExpanded.Contains(aModel);
      aRows.Add(item);
      if (item.fExpanded && aLevel < MaxDepth)
        foreach (var c in Children(aModel))
          AddRows(aRows, c, aLevel + 1);
    }

    public bool IsExpanded(object aModel) => aModel != null && fExpanded.Contains(aModel);

    public void Expand(object aModel)
    {
      if (!CanExpand(aModel) || !fExpanded.Add(aModel))
        return;
      BuildList(true);
      Expanded?.Invoke(this, new TreeBranchExpandedEventArgs(aModel));
    }

    public void Collapse(object aModel)
    {
      if (aModel == null || !fExpanded.Contains(aModel))
        return;
      Collapsing?.Invoke(this, new TreeBranchCollapsingEventArgs(aModel));
      fExpanded.Remove(aModel);
      BuildList(true);
      Collapsed?.Invoke(this, new TreeBranchCollapsedEventArgs(aModel));
    }

    public void ExpandAll()
    {
      foreach (var m in fObjects)
        ExpandBranch(m, 0);
      BuildList(true);
      Expanded?.Invoke(this, new TreeBranchExpandedEventArgs(null));
    }

    private void ExpandBranch(object aModel, int aLevel)
    {
      if (aLevel > MaxDepth || !CanExpand(aModel))
        return;
      fExpanded.Add(aModel);
      foreach (var c in Children(aModel))
        ExpandBranch(c, aLevel + 1);
    }

    public void CollapseAll()
    {
      Collapsing?.Invoke(this, new TreeBranchCollapsingEventArgs(null));
      fExpanded.Clear();
      BuildList(true);
      Collapsed?.Invoke(this, new TreeBranchCollapsedEventArgs(null));
    }

    /// <summary>Asks for all children again; keeps selection and expansion if aPreserveState.</summary>
    public void RebuildAll(bool aPreserveState)
    {
      if (!aPreserveState)
        fExpanded.Clear();
      BuildList(aPreserveState);
    }

    public override void ClearObjects()
    {
      fExpanded.Clear();
      base.ClearObjects();
    }

    public override void RefreshObjects(IList aModels) => BuildList(true);

    internal override void ToggleExpansion(object aModel)
    {
      if (fExpanded.Contains(aModel))
        Collapse(aModel);
      else
        Expand(aModel);
    }

    /// <summary>Right expands the focused branch, Left collapses it.</summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);
      var item = CurrentItem as OLVListItem;
      if (e.Handled || item == null || !item.fCanExpand)
        return;
      if (e.KeyCode == Keys.Right && !item.fExpanded)
        Expand(item.RowObject);
      else if (e.KeyCode == Keys.Left && item.fExpanded)
        Collapse(item.RowObject);
      else
        return;
      e.Handled = true;
    }
  }
}
