/*
 * Builds report tables: a table is a section holding rows, a row is a line holding cells, and each
 * cell records the column range it spans. A row hands out cells left to right from a running
 * column index. It inserts the table's cell gap between cells and widens the table's column list
 * when a cell reaches past it. Missing column titles default to their 1-based numbers.
 */
namespace DexiUtils
{
  public class RptTable : RptSection
  {
    private System.Collections.Generic.List<string> fColumns;
    private string fCellGap;

    protected int GetColCount()
    {
      return fColumns != null ? fColumns.Count : 0;
    }

    /// <summary>
    /// Grows the list with number titles and shrinks it from the end, treating a negative count as
    /// zero. For example, columns ["A"] with a count of 3 become ["A","2","3"].
    /// </summary>
    protected void SetColCount(int aCount)
    {
      if (fColumns == null)
        fColumns = new System.Collections.Generic.List<string>();
      while (fColumns.Count < aCount)
      {
        var lTitle = Utils.IntToStr(fColumns.Count + 1);
        fColumns.Add(lTitle);
      }
      while (fColumns.Count > System.Math.Max(aCount, 0))
        fColumns.RemoveAt(fColumns.Count - 1);
    }

    public RptTable(string aTitle = null, int aColCount = 0, int aPageBreak = 0, int aNumber = 0)
      : base(aTitle, aPageBreak, aNumber)
    {
      CellGap = " ";
      ColCount = aColCount;
    }

    /// <summary>
    /// Appends without checking for duplicate names.
    /// </summary>
    public void AddColumn(string aName)
    {
      if (fColumns == null)
        fColumns = new System.Collections.Generic.List<string>();
      fColumns.Add(aName);
    }

    public RptRow NewRow()
    {
      var result = new RptRow(this);
      Add(result);
      return result;
    }

    public string CellGap
    {
      get { return fCellGap; }
      set { fCellGap = value; }
    }

    public System.Collections.Generic.List<string> Columns
    {
      get { return fColumns; }
    }

    public int ColCount
    {
      get { return GetColCount(); }
      set { SetColCount(value); }
    }
  }

  public class RptCell : RptGroup
  {
    private RptTable fTable;
    private int fFromColumn;
    private int fToColumn;

    public RptCell(RptTable aTable, int aColumn, int aColSpan = 1)
      : base(RptDirection.Horizontal, null)
    {
      if (aTable == null)
        throw new System.ArgumentNullException("aTable");
      fTable = aTable;
      fFromColumn = aColumn;
      // A span of 1 makes ToColumn equal FromColumn. Column 2 with a span of 3 covers columns 2 to
      // 4, and ColCount gives 3.
      fToColumn = fFromColumn + aColSpan - 1;
    }

    public RptTable Table { get { return fTable; } }
    public int FromColumn { get { return fFromColumn; } }
    public int ToColumn { get { return fToColumn; } }
    public int ColCount { get { return fToColumn - fFromColumn + 1; } }
  }

  public class RptRow : RptLine
  {
    private RptTable fTable;
    private int fNextColumn;

    public RptRow(RptTable aTable)
      : base(1.0)
    {
      if (aTable == null)
        throw new System.ArgumentNullException("aTable");
      fTable = aTable;
      fNextColumn = 0;
    }

    public RptTable Table { get { return fTable; } }

    /// <summary>
    /// A skipped column stays empty, and the next cell starts after it.
    /// </summary>
    public void SkipColumn()
    {
      fNextColumn++;
    }

    public void SkipColumns(int aColumns)
    {
      fNextColumn += aColumns;
    }

    public RptCell NewCell()
    {
      return NewMultiCell(1);
    }

    public RptCell NewMultiCell(int aColumns)
    {
      // The gap is written before any cell not starting at column 0, including after skipped
      // columns.
      if (fNextColumn > 0)
        Wr(fTable.CellGap);
      var result = new RptCell(fTable, fNextColumn, aColumns);
      fNextColumn += aColumns;
      // Widens the table to fit. In a table with columns ["A","B"], a first cell spanning 3
      // columns moves fNextColumn to 3 and the columns become ["A","B","3"].
      if (fTable.ColCount < fNextColumn)
        fTable.ColCount = fNextColumn;
      Add(result);
      return result;
    }
  }
}
