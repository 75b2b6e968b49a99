namespace DexiLibrary;

using System.Collections.Generic;

/// <summary>
/// A node of a DecisionTree: an inner node splits its rules on input Arg, one child per value
/// of it; a leaf holds the value common to its rules.
/// </summary>
public class DecisionTreeNode
{
    /// <summary>The value of the parent's split input that leads here; -1 at the root.</summary>
    public int ArgValue { get; set; } = -1;

    /// <summary>The input this node splits on; -1 for a leaf.</summary>
    public int Arg { get; set; } = -1;

    /// <summary>The leaf's value (of its first rule; null when it has no defined rule).</summary>
    public DexiValue Value { get; set; }

    public List<DecisionTreeNode> Children { get; } = new List<DecisionTreeNode>();

    public bool IsLeaf => Arg < 0;
}
