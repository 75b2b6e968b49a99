/*
 * Computes a numeric placement for every defined rule of a tabular function within each output
 * class, once, at construction, and then evaluates arguments against it. The constructor must run
 * its steps in order: the rule graph and its transitive reduction, then the unordered input
 * indices and mask, then MapClasses to fill QP, then CalculateGaps, which reads QP. MapClasses
 * splits the rules into partitions, one for each class and each combination of unordered input
 * values. SolveQP places each partition that holds several rules by solving a quadratic program.
 * An evaluation returns the class plus the rule's position, shifted by per-argument offsets scaled
 * by the rule's gap.
 */
using DexiUtils;
using RemObjects.Elements.RTL;
using System;
using Math = System.Math;

namespace DexiLibrary
{
  public class DexiQQ2Model : DexiQModel
  {
    /// <summary>
    /// Rows are output classes and columns are rules. A cell stays NaN unless the rule was placed
    /// within that class.
    /// </summary>
    private double[][] fQP;
    /// <summary>
    /// Same shape as fQP. CalculateGaps sets a cell only where fQP is not NaN, and the value bounds
    /// how far argument offsets can move a result.
    /// </summary>
    private double[][] fGaps;
    private PathGraph fGraph;
    private int[][] fTransitive;
    /// <summary>
    /// Input indices of the unordered attributes; fOrderedMask holds 0 for these inputs and 1 for
    /// every other input.
    /// </summary>
    private int[] fUnordered;
    private int[] fOrderedMask;
    public const double DefaultSkew = 0.01;
    /// <summary>
    /// The initializer runs before the constructor body, so placements computed there use
    /// DefaultSkew; SolveQP is the only reader.
    /// </summary>
    private double fSkew = DefaultSkew;

    public DexiQQ2Model(DexiTabularFunction aFunct)
      : base(aFunct)
    {
      if (this.ArgCount < 1)
        throw new EDexiEvaluationError("At least one function argument required for QQ evaluation");
      if (this.ClassCount <= 1)
        throw new EDexiEvaluationError("At least two output values required for QQ evaluation");
      // Both matrices start as NaN, so cells for undefined rules, or for classes outside a rule's
      // range, stay marked as absent.
      this.fQP = Utils.NewFltMatrix(this.ClassCount, aFunct.Count, double.NaN);
      this.fGaps = Utils.NewFltMatrix(this.ClassCount, aFunct.Count, double.NaN);
      this.fGraph = new PathGraph(aFunct, (int[]) null, (IntDistance) null);
      this.fTransitive = this.fGraph.TransitiveReduction(true);
      this.fUnordered = this.UnorderedAttributes();
      this.fOrderedMask = this.OrderedMask(this.fUnordered);
      // MapClasses needs fGraph and the unordered indices (through OrderedCount), and
      // CalculateGaps reads the QP that MapClasses fills, so this order must hold.
      this.MapClasses();
      this.CalculateGaps();
    }

    public double[][] QP
    {
      get
      {
        return this.fQP;
      }
    }

    public double[][] Gaps
    {
      get
      {
        return this.fGaps;
      }
    }

    public PathGraph Graph
    {
      get
      {
        return this.fGraph;
      }
    }

    public int[][] Transitive
    {
      get
      {
        return this.fTransitive;
      }
    }

    public int[] Unordered
    {
      get
      {
        return this.fUnordered;
      }
    }

    public int[] OrderedMaskValues
    {
      get
      {
        return this.fOrderedMask;
      }
    }

    public int OrderedCount
    {
      get
      {
        // Example: four inputs with one unordered gives 3. This count scales both the gaps and the
        // offsets.
        return this.ArgCount - (this.fUnordered != null ? this.fUnordered.Length : 0);
      }
    }

    public double Skew
    {
      get
      {
        return this.fSkew;
      }
      set
      {
        this.fSkew = value;
      }
    }

    protected int[] UnorderedAttributes()
    {
      System.Collections.Generic.List<DexiAttribute> dexiAttributeList = this.Funct.Attribute.UnorderedInputs();
      int[] result = Utils.NewIntArray(dexiAttributeList.Count, 0);
      for (int index = 0; index <= dexiAttributeList.Count - 1; ++index)
        result[index] = this.Funct.Attribute.InpIndex(dexiAttributeList[index]);
      return result;
    }

    protected int[] OrderedMask(int[] aUnordered)
    {
      // Starts with 1 for every input and zeroes the unordered ones; a null aUnordered leaves all
      // inputs marked ordered.
      int[] result = Utils.NewIntArray(this.ArgCount, 1);
      for (int index = 0; index <= (aUnordered != null ? aUnordered.Length : 0) - 1; ++index)
        result[aUnordered[index]] = 0;
      return result;
    }

    /// <summary>
    /// Drops the first and last solved levels and rescales the rest. With levels [0,1,2,3] and
    /// aMaxGap 1, halfGap is 0.5 and range is 2, giving (1-0.5)/2-0.5 = -0.25 and (2-0.5)/2-0.5 =
    /// 0.25. A level equal to halfGap maps to -0.5, and a level of the maximum minus halfGap maps
    /// to 0.5.
    /// </summary>
    protected double[] TransformLevels(double[] aLevels, double aMaxGap)
    {
      double halfGap = aMaxGap / 2.0;
      double range = Values.MaxValue(aLevels) - aMaxGap;
      double[] result = Utils.NewFltArray((aLevels != null ? aLevels.Length : 0) - 2, 0.0);
      for (int index = 0; index <= (result != null ? result.Length : 0) - 1; ++index)
        result[index] = (aLevels[index + 1] - halfGap) / range - 0.5;
      return result;
    }

    /// <summary>
    /// Places the given rules of one partition by a quadratic program over an extended graph built
    /// from fGraph, whose transitive reduction supplies edge distances. The objective matrix is the
    /// graph Laplacian (degree on the diagonal, -1 for each edge), so it penalizes differences
    /// between linked levels; Skew is added at the first and last nodes, and the linear terms are
    /// zero.
    /// </summary>
    protected double[] SolveQP(int[] aRules)
    {
      DexiQQ2Model dexiQqModel = this;
      ExtendedPathGraph extendedGraph = new ExtendedPathGraph(dexiQqModel.fGraph, dexiQqModel.OrderedCount, aRules);
      int[][] reduction = extendedGraph.TransitiveReduction(true);
      double maxGap = Consts.MinDouble;
      int edgeCount = 0;
      // maxGap becomes the largest distance in the reduction, and edgeCount the number of positive
      // entries, one inequality column per edge. Both loops treat the matrix as square.
      for (int index1 = 0; index1 <= (reduction != null ? reduction.Length : 0) - 1; ++index1)
      {
        for (int index2 = 0; index2 <= (reduction != null ? reduction.Length : 0) - 1; ++index2)
        {
          double distance = reduction[index1][index2];
          maxGap = Math.Max(maxGap, distance);
          if (reduction[index1][index2] > 0)
            ++edgeCount;
        }
      }
      int count = extendedGraph.Count;
      double[][] quadMatrix = Utils.NewFltMatrix(count, count, 0.0);
      double[][] inequalityMatrix = Utils.NewFltMatrix(count, edgeCount, 0.0);
      double[] linearTerms = Utils.NewFltArray(count, 0.0);
      double[] inequalityBounds = Utils.NewFltArray(edgeCount, 0.0);
      double[][] equalityMatrix = Utils.NewFltMatrix(count, 1, 0.0);
      // The single equality constraint has coefficient 1 on node 0 only, with bound 0 from
      // equalityBounds.
      equalityMatrix[0] = new double[1]{ 1.0 };
      double[] equalityBounds = new double[1];
      for (int index1 = 0; index1 <= count - 1; ++index1)
      {
        int neighbors = 0;
        for (int index2 = 0; index2 <= count - 1; ++index2)
        {
          // Counts j when an edge runs either way between i and j; a node with two outgoing edges
          // and one incoming edge gets a diagonal of 3.
          if (reduction[index1][index2] <= 0 ? reduction[index2][index1] > 0 : true)
            ++neighbors;
        }
        quadMatrix[index1][index1] = neighbors;
      }
      quadMatrix[0][0] = quadMatrix[0][0] + dexiQqModel.fSkew;
      quadMatrix[count - 1][count - 1] = quadMatrix[count - 1][count - 1] + dexiQqModel.fSkew;
      int edge = 0;
      for (int index1 = 0; index1 <= count - 1; ++index1)
      {
        for (int index2 = 0; index2 <= count - 1; ++index2)
        {
          if (reduction[index1][index2] > 0)
          {
            quadMatrix[index1][index2] = -1.0;
            quadMatrix[index2][index1] = -1.0;
            // Each edge column has -1 at its source row and +1 at its target row, with the negated
            // edge distance as its bound, which relates the two endpoint levels to that distance.
            inequalityMatrix[index1][edge] = -1.0;
            inequalityMatrix[index2][edge] = 1.0;
            inequalityBounds[edge] = -(double) reduction[index1][index2];
            ++edge;
          }
        }
      }
      double cost;
      double[] levels;
      double[] multipliers;
      int[] active;
      int iterations;
      DualQP.DualOpt(quadMatrix, inequalityMatrix, equalityMatrix, linearTerms, inequalityBounds, equalityBounds, out cost, out levels, out multipliers, out active, out iterations);
      // The cost, multipliers, active set and iteration count from DualOpt are not used; only the
      // levels are rescaled and returned.
      return dexiQqModel.TransformLevels(levels, maxGap);
    }

    /// <summary>
    /// For each placed rule and class, the gap starts as the distance from the position to the
    /// nearer end of -0.5..0.5. It then shrinks to OrderedCount times half the distance to any
    /// placed neighbor, in the reduced graph, within the same class. Example: position 0.25 starts
    /// at 0.25; with OrderedCount 2 and a neighbor at 0.1, 2*0.15/2 = 0.15 becomes the gap.
    /// </summary>
    protected void CalculateGaps()
    {
      DexiQQ2Model dexiQqModel = this;
      for (int lRule = 0; lRule <= dexiQqModel.Funct.Count - 1; ++lRule)
      {
        if (dexiQqModel.Funct.get_RuleDefined(lRule))
        {
          // Visits only the classes from the rule's low to high value, matching where MapPartition
          // could have placed it.
          for (int lClass = dexiQqModel.Funct.get_RuleValLow(lRule); lClass <= dexiQqModel.Funct.get_RuleValHigh(lRule); ++lClass)
          {
            double position = dexiQqModel.QP[lClass][lRule];
            if (!double.IsNaN(position))
            {
              double gap = 0.5 - Math.Abs(position);
              for (int lOther = 0; lOther <= dexiQqModel.Funct.Count - 1; ++lOther)
              {
                if (!double.IsNaN(dexiQqModel.QP[lClass][lOther]) && PathGraph.Neighbor(this.fTransitive, lRule, lOther))
                  gap = Math.Min(gap, dexiQqModel.OrderedCount * Math.Abs(position - dexiQqModel.QP[lClass][lOther]) / 2.0);
              }
              this.fGaps[lClass][lRule] = gap;
            }
          }
        }
      }
    }

    /// <summary>
    /// Selects the rules of class aClass that match the fixed unordered values and writes their
    /// positions into that class's row of fQP. When no rule matches, the row is left untouched; a
    /// single rule gets position 0 without solving.
    /// </summary>
    protected void MapPartition(int aClass, int[] aArgs, int[] aArgVals)
    {
      DexiQQ2Model dexiQqModel = this;
      int[] rules = dexiQqModel.Funct.SelectRules(true, aArgs, aArgVals, aClass);
      if ((rules != null ? rules.Length : 0) == 0)
        return;
      double[] fltArray = (rules != null ? rules.Length : 0) != 1 ? dexiQqModel.SolveQP(rules) : new double[1];
      // Pairs result index i with rules[i], so SolveQP must return one value per rule, in the same
      // order.
      for (int index = 0; index <= (fltArray != null ? fltArray.Length : 0) - 1; ++index)
        this.fQP[aClass][rules[index]] = fltArray[index];
    }

    protected void MapPartitions(int[] aArgs, int[] aArgVals)
    {
      DexiQQ2Model dexiQqModel = this;
      for (int index = 0; index <= dexiQqModel.ClassCount - 1; ++index)
        dexiQqModel.MapPartition(index, aArgs, aArgVals);
    }

    /// <summary>
    /// Without unordered inputs, every class is mapped once with empty filters. Otherwise maxValues
    /// holds the highest value index of each unordered input. The do-while maps every class for the
    /// starting all-zero vector before vectors.Next() is first called, and again for each vector
    /// that Next() yields.
    /// </summary>
    protected void MapClasses()
    {
      DexiQQ2Model dexiQqModel = this;
      if ((this.fUnordered != null ? this.fUnordered.Length : 0) == 0)
      {
        dexiQqModel.MapPartitions(new int[0], new int[0]);
      }
      else
      {
        int[] index = Utils.NewIntArray(this.fUnordered != null ? this.fUnordered.Length : 0, 0);
        int[] maxValues = Utils.NewIntArray(this.fUnordered != null ? this.fUnordered.Length : 0, 0);
        for (int index1 = 0; index1 <= (this.fUnordered != null ? this.fUnordered.Length : 0) - 1; ++index1)
          maxValues[index1] = dexiQqModel.Funct.Attribute[this.fUnordered[index1]].Scale.Count - 1;
        Vectors vectors = new Vectors(index, maxValues);
        do
          dexiQqModel.MapPartitions(this.fUnordered, vectors.Vector);
        while (vectors.Next());
      }
    }

    /// <summary>
    /// Returns aClass plus the rule's position, plus 2*offset*gap/OrderedCount for each ordered
    /// input, or NaN where the rule is not placed in that class. Example: class 1, position 0.25,
    /// gap 0.15, OrderedCount 2 and offsets [0.5, 0] give 1.25 + 0.075 = 1.325. aOffs must be no
    /// longer than ArgCount, since it indexes fOrderedMask.
    /// </summary>
    public double FunctionValue(int aRule, double[] aOffs, int aClass)
    {
      DexiQQ2Model dexiQqModel = this;
      double position = dexiQqModel.QP[aClass][aRule];
      double gap = dexiQqModel.Gaps[aClass][aRule];
      if (double.IsNaN(position) || double.IsNaN(gap))
        return Consts.NaN;
      double value = aClass + position;
      for (int index = 0; index <= (aOffs != null ? aOffs.Length : 0) - 1; ++index)
      {
        if (this.fOrderedMask[index] > 0)
          value += 2.0 * aOffs[index] * gap / dexiQqModel.OrderedCount;
      }
      return value;
    }

    /// <summary>
    /// One value per class, NaN for the classes where the rule has no position.
    /// </summary>
    public double[] FunctionValue(int aRule, double[] aOffs)
    {
      DexiQQ2Model dexiQqModel = this;
      double[] fltArray = Offsets.NewClassOffsets(dexiQqModel.ClassCount);
      for (int index = 0; index <= dexiQqModel.ClassCount - 1; ++index)
        fltArray[index] = dexiQqModel.FunctionValue(aRule, aOffs, index);
      return fltArray;
    }

    public virtual double Evaluate(int[] aArgs, double[] aOffs, int aClass)
    {
      DexiQQ2Model dexiQqModel = this;
      int rule = dexiQqModel.Funct.IndexOfRule(aArgs);
      double? nullable;
      // An undefined argument combination yields NaN.
      if (rule < 0)
      {
        nullable = new double?(Consts.NaN);
      }
      else
      {
        double value = dexiQqModel.FunctionValue(rule, aOffs, aClass);
        nullable = new double?(value);
      }
      return nullable.GetValueOrDefault();
    }

    /// <summary>
    /// Unlike the double[] overload, which gives NaN for each class, this returns null when the
    /// arguments match no rule.
    /// </summary>
    public virtual double[] Evaluate(int[] aArgs, double[] aOffs)
    {
      DexiQQ2Model dexiQqModel = this;
      int rule = dexiQqModel.Funct.IndexOfRule(aArgs);
      double[] fltArray = rule >= 0 ? dexiQqModel.FunctionValue(rule, aOffs) : (double[]) null;
      return fltArray;
    }

    /// <summary>
    /// Zero offsets for all ArgCount inputs reduce the result to class plus position.
    /// </summary>
    public override double Evaluate(int[] aArgs, int aClass)
    {
      return this.Evaluate(aArgs, Utils.NewFltArray(this.ArgCount, 0.0), aClass);
    }

    public override double Evaluate(double[] aArgs, int aClass)
    {
      return this.Evaluate(aArgs, aClass, OffsetRounding.Down);
    }

    public override double[] Evaluate(int[] aArgs)
    {
      return this.Evaluate(aArgs, Utils.NewFltArray(this.ArgCount, 0.0));
    }

    public override double[] Evaluate(double[] aArgs)
    {
      return this.Evaluate(aArgs, OffsetRounding.Down);
    }

    /// <summary>
    /// Values.IntOff splits each real argument into an integer value, which finds the rule, and an
    /// offset, which shifts the result within the gap.
    /// </summary>
    public virtual double Evaluate(double[] aArgs, int aClass, OffsetRounding aRound)
    {
      int[] args = Utils.NewIntArray(aArgs != null ? aArgs.Length : 0, 0);
      double[] aOffs = Utils.NewFltArray(aArgs != null ? aArgs.Length : 0, 0.0);
      for (int index = 0; index <= (aArgs != null ? aArgs.Length : 0) - 1; ++index)
      {
        IntOffset intOffset = Values.IntOff(aArgs[index], aRound);
        args[index] = intOffset.Int;
        aOffs[index] = intOffset.Off;
      }
      return this.Evaluate(args, aOffs, aClass);
    }

    /// <summary>
    /// Always returns ClassCount values, NaN entries included, even when no rule matches.
    /// </summary>
    public virtual double[] Evaluate(double[] aArgs, OffsetRounding aRound)
    {
      DexiQQ2Model dexiQqModel = this;
      double[] classOffsets = Offsets.NewClassOffsets(dexiQqModel.ClassCount);
      int[] args = Utils.NewIntArray(aArgs != null ? aArgs.Length : 0, 0);
      double[] offs = Utils.NewFltArray(aArgs != null ? aArgs.Length : 0, 0.0);
      for (int index = 0; index <= (aArgs != null ? aArgs.Length : 0) - 1; ++index)
      {
        IntOffset intOffset = Values.IntOff(aArgs[index], aRound);
        args[index] = intOffset.Int;
        offs[index] = intOffset.Off;
      }
      for (int index = 0; index <= dexiQqModel.ClassCount - 1; ++index)
        classOffsets[index] = dexiQqModel.Evaluate(args, offs, index);
      return classOffsets;
    }
  }
}
