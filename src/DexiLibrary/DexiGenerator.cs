/*
 * Searches a tree of discrete attributes for changes to an alternative's input values that move
 * the goal attribute's value into a set of targets. The constructor turns the goal's subtree into
 * nodes (a linked attribute shares its source's node), checks them, and orders them with aggregate
 * nodes first, each after all of its parents, then the terminals. FindTargets runs a depth-first
 * search that assigns each aggregate node's inputs from its rules, and DoEmit keeps the terminal
 * assignments with the least change in the search direction. FindOne instead changes one terminal
 * at a time and re-evaluates. An alternative must be set before either search.
 */
namespace DexiLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class DexiGenerator
    {
        /// <summary>
        /// Root of the search; every node comes from this attribute's subtree.
        /// </summary>
        private DexiAttribute fGoal;
        /// <summary>
        /// Attributes whose inputs are not explored, so each becomes a terminal node. The hierarchy
        /// is built only in the constructor, so later edits to this list change IsPruned results
        /// but not the node graph.
        /// </summary>
        private DexiList<DexiAttribute> fPrune;

        /// <summary>
        /// Terminals that both searches hold at the alternative's current value.
        /// </summary>
        private DexiList<DexiAttribute> fConstants;

        /// <summary>
        /// After MakeSequence: aggregate nodes in parent-before-child order, then terminals; index
        /// 0 is the root. Assignment arrays in Find are indexed by position in this list.
        /// </summary>
        private List<DexiGenNode> fNodes;
        /// <summary>
        /// Maps every attribute, linked ones included, to the node that carries its value.
        /// </summary>
        private Dictionary<DexiAttribute, DexiGenNode> fAttToNode;
        /// <summary>
        /// Position of each node in fNodes, used to index assignment arrays; rebuilt by
        /// MakeSequence.
        /// </summary>
        private Dictionary<DexiGenNode, Int32> fNodeToIndex;
        
        /// <summary>
        /// Private copy made by SetAlternative; source of current values for setup and for One.
        /// </summary>
        private DexiAlternative fAlternative;
        /// <summary>
        /// When positive, SetupAdmissible limits terminal values to this many scale steps around
        /// the current values; zero means no step limit.
        /// </summary>
        private Int32 fMaxSteps;
        /// <summary>
        /// User-given admissible value sets; they take precedence over computed sets for every node
        /// except the root.
        /// </summary>
        private Dictionary<DexiAttribute, Int32[]> fAdmissible;

        /// <summary>
        /// Search state: direction and targets are set by FindTargets and FindOne; the distances
        /// hold the best result so far during Find.
        /// </summary>
        private DexiGenDirection fDirection;
        private Int32[] fTargets;
        /// <summary>
        /// Counts complete assignments reached in Find, or successful alternatives in One.
        /// </summary>
        private Int64 fEmitCount;
        private Int32 fCurrentDistanceInDir;
        private Int32 fCurrentDistanceOpDir;
        /// <summary>
        /// Set when OnEmitCheck answers Terminate; makes every pending Emit call return at once.
        /// </summary>
        private Boolean fTerminated;

        /// <summary>
        /// Optional callbacks; when null, Find uses its built-in check, DoEmit and distance
        /// pruning.
        /// </summary>
        private OnEmitCheckMethod fOnEmitCheck;
        private OnEmitMethod fOnEmit;
        private OnCanContinueMethod fOnCanContinue;
        //------------------------------
        private static TValue Lookup<TKey, TValue>(Dictionary<TKey, TValue> aDictionary, TKey aKey)
        {
            // Returns the type's default (null for nodes) when the dictionary or key is null or
            // the key is absent, so callers test the result for null instead of handling
            // KeyNotFoundException.
            TValue lTmp = default(TValue);
            if (aDictionary != null && aKey != null) aDictionary.TryGetValue(aKey, out lTmp);
            return lTmp;
        } // Lookup
        //------------------------------
        private DexiList<DexiAttribute> GetAttributes()
        {
            // One entry per node, the node's main attribute, in fNodes order; linked attributes
            // that share a node are not listed.
            DexiList<DexiAttribute> lTmp = new DexiList<DexiAttribute>();
            if (fNodes != null) {
             foreach (DexiGenNode node in fNodes) {
              DexiAttribute att = node.Attribute;
              lTmp.Add(att);
             } // foreach
            }
            return lTmp;
        } // GetAttributes
        //------------------------------
        private DexiList<DexiAttribute> GetLinked()
        {
            DexiList<DexiAttribute> lTmp = new DexiList<DexiAttribute>();
            if (fNodes != null) {
             foreach (DexiGenNode node in fNodes) {
              // Entry 0 of a node's Attributes is skipped; entries from 1 on are the attributes
              // added through AddLink. Include keeps each only once.
              for (Int32 i = 1; i < node.AttCount; i++) {
               lTmp.Include(node.Attributes[i]);
              } // for i
             } // foreach
            }
            return lTmp;
        } // GetLinked
        //------------------------------
        private DexiList<DexiAttribute> GetTerminals()
        {
            DexiList<DexiAttribute> lTmp = new DexiList<DexiAttribute>();
            if (fNodes != null) {
             foreach (DexiGenNode node in fNodes) {
              // Terminal nodes' main attributes, in fNodes order.
              if (node.IsTerminal) {
               DexiAttribute att = node.Attribute;
               lTmp.Add(att);
              } // if
             } // foreach
            }
            return lTmp;
        } // GetTerminals
        //------------------------------
        private DexiGenNode NewNode(DexiAttribute aAttribute)
        {
            // Registers the node in both the list and the map; MakeHierarchy looks the node up
            // again through the map.
            DexiGenNode lTmp = new DexiGenNode(aAttribute);
            fNodes.Add(lTmp);
            fAttToNode[aAttribute] = lTmp;
            return lTmp;
        } // NewNode
        //------------------------------
        private void MakeHierarchy()
        {
            // Builds the node graph in order: collect attributes from the goal down, create nodes
            // and their outputs, merge linked attributes into their sources' nodes, then connect
            // inputs from the root down. The local functions capture lAttList and lLinkList.
            var lDexiGenerator = this;
            // Attributes that get their own node.
            var lAttList = new DexiList<DexiAttribute>();
            // Linked attributes; they get no node of their own.
            var lLinkList = new DexiList<DexiAttribute>();
            
            // collect attributes
            ExploreAttribute(lDexiGenerator.fGoal);
            
            // make nodes from attribute list
            if (lAttList != null) foreach (var att in lAttList) lDexiGenerator.NewNode(att);
            // Each node's output is its parent's node. For the goal, or a parent with no node,
            // Lookup yields null and that is what AddOutput receives. Linked attributes' parents
            // are attached in the link loop below.
            if (lDexiGenerator.fNodes != null) foreach (var node in lDexiGenerator.fNodes) node.AddOutput(Lookup(lDexiGenerator.fAttToNode, node.Attribute.Parent));
            
            // mix-in links into the nodes
            if (lLinkList != null) foreach (var lAttribute in lLinkList) {
                // The attribute whose node this linked attribute shares.
                var lSourceAttribute = lAttribute.Link;
                
                DexiGenNode lLinkNode = Lookup(lDexiGenerator.fAttToNode, lSourceAttribute);
                // If the source was not collected, for instance because it lies outside the
                // explored subtree, a node is created for it here.
                if (lLinkNode == null) { lDexiGenerator.NewNode(lSourceAttribute); lLinkNode = Lookup(lDexiGenerator.fAttToNode, lSourceAttribute); } // if
                lLinkNode.AddLink(lAttribute);
                // Mapping the linked attribute to the source's node makes both one value in
                // ExploreInputs and Find; the node then has an output for each parent that reaches
                // it.
                lDexiGenerator.fAttToNode[lAttribute] = lLinkNode;
                lLinkNode.AddOutput(Lookup(lDexiGenerator.fAttToNode, lAttribute.Parent));
            }
            
            // make inputs from attributes
            ExploreInputs(lDexiGenerator.Root);

            void ExploreAttribute(DexiAttribute aAtt)
            {
                // A continuous attribute is skipped together with its whole subtree.
                if (aAtt == null) return;
                if (aAtt.Scale != null && aAtt.Scale.IsContinuous) return;
                // Preorder walk, so the goal is the first entry in lAttList and becomes fNodes[0].
                if (aAtt.Link == null) lAttList.Include(aAtt); else lLinkList.Include(aAtt);
                // A pruned attribute is still listed, but its inputs are not visited.
                if (aAtt.InpCount > 0 && !lDexiGenerator.IsPruned(aAtt)) for (Int32 i = 0; i < aAtt.InpCount; i++) ExploreAttribute(aAtt[i]);
            } // ExploreAttribute
            
            void ExploreInputs(DexiGenNode aNode)
            {
                if (aNode == null) return;
                // Nodes of attributes without inputs stay terminal.
                if ((aNode.Attribute).InpCount == 0) return;
                if (aNode.Attributes != null) foreach (DexiAttribute att in aNode.Attributes) {
                    // If any attribute carried by the node is pruned, the node gets no inputs and
                    // stays terminal.
                    if (lDexiGenerator.IsPruned(att)) return;
                }
                for (Int32 i = 0; i < aNode.Attribute.InpCount; i++) {
                    DexiGenNode lChild = Lookup(lDexiGenerator.fAttToNode, aNode.Attribute[i]);
                    // Inputs with no node, such as continuous attributes, are left out, so a
                    // node's input count can be lower than its attribute's.
                    if (lChild == null) continue;
                    // Inputs are added in the attribute's input order, which is the order of
                    // entries in each rule row used by Find and Aggregate.
                    aNode.AddInput(lChild);
                    ExploreInputs(lChild);
                }
            } // ExploreInputs
        }
        //------------------------------
        private void CheckHierarchy()
        {
            // All offending nodes are counted before throwing, so the message gives the count;
            // scale errors are reported before function errors.
            List<DexiGenNode> lInvalidScales = new List<DexiGenNode>();
            List<DexiGenNode> lInvalidFuncts = new List<DexiGenNode>();
            if (fNodes != null) {
             foreach (DexiGenNode node in fNodes) {
              if (node.Attribute.Scale == null || node.Attribute.Scale.IsContinuous)
               lInvalidScales.Add(node);
              // Only nodes with inputs need a tabular function, because Find and Aggregate read
              // their rules; pruned nodes have no inputs and are not checked.
              if (node.InpCount > 0 && !(node.Attribute.Funct is DexiTabularFunction))
               lInvalidFuncts.Add(node);
             } // foreach
            }

            if (lInvalidScales.Count > 0)
             throw new EDexiGeneratorError(String.Format("Attribute hierarchy contains {0} attribute(s) with undefined or inappropriate scales", lInvalidScales.Count));

            if (lInvalidFuncts.Count > 0)
             throw new EDexiGeneratorError(String.Format("Attribute hierarchy contains {0} attribute(s) with undefined or inappropriate functions", lInvalidFuncts.Count));
        }
        //------------------------------
        private void MakeSequence()
        {
            // Orders fNodes so that Find can assign values top-down: every aggregate node comes
            // after all its parents, and all terminals follow all aggregates.
            var lDexiGenerator = this;
            var lSequence = new List<DexiGenNode>();
            
            // forward sequence
            Include(lDexiGenerator.Root);

            // backward sequence
            PostCheck(lDexiGenerator.Root);
            // A mismatch means some node was never placed, for example an aggregate whose outputs
            // never all entered the sequence.
            if (fNodes.Count != lSequence.Count) throw new EDexiGeneratorError($"DexiGenerator.MakeSequence Internal Error: Incompatible counts: nodes {fNodes.Count} vs sequence {lSequence.Count}");

            fNodes = lSequence;
            // Rebuilt after reordering, since the index is a node's position in the new list.
            fNodeToIndex = new Dictionary<DexiGenNode, Int32>();
            for (Int32 i = 0; i < lDexiGenerator.NodeCount; i++) {
                var lNode = fNodes[i];
                fNodeToIndex[lNode] = i;
            }

            void Include(DexiGenNode aNode)
            {
                if (aNode == null) return;
                // Terminals are left for PostCheck.
                if (aNode.InpCount == 0) return;
                // The node waits until every node in its Outputs is already sequenced; a shared
                // node is added only when reached from its last parent.
                if (aNode.Outputs != null) foreach (var node in aNode.Outputs) if (!lSequence.Contains(node)) return;
                if (!lSequence.Contains(aNode)) {
                    lSequence.Add(aNode);
                    if (aNode.Inputs != null) foreach (var node in aNode.Inputs) Include(node);
                }
            }

            void PostCheck(DexiGenNode aNode)
            {
                if (aNode == null) return;
                // Terminals are appended depth-first from the root, once each.
                if (aNode.IsTerminal) {
                    if (!lSequence.Contains(aNode)) {
                        lSequence.Add(aNode);
                    }
                } else {
                    if (aNode.Inputs != null) foreach (var node in aNode.Inputs) PostCheck(node);
                }
            }
        }
        //------------------------------
        private void SetupGenerator()
        {
            var lDexiGenerator = this;
            // Fresh collections; the three steps must run in this order because each reads what
            // the previous one built.
            fNodes = new List<DexiGenNode>();
            fAttToNode = new Dictionary<DexiAttribute, DexiGenNode>();
            lDexiGenerator.MakeHierarchy();
            lDexiGenerator.CheckHierarchy();
            lDexiGenerator.MakeSequence();
        }
        //------------------------------
        private void SetupAlternative(Boolean aSort)
        {
            // Two passes: the first must finish for every node because the second reads input
            // nodes' CurrentValues.
            DexiAttribute lAttribute = null;
            Int32[] lEvalSet = null;
            if (fNodes != null) foreach (var node in fNodes) {
             lAttribute = node.Attribute;
             DexiValue lValue = fAlternative[lAttribute];
             lEvalSet = DexiValue.MetaClass.Instance.ValueIsUndefined(lValue) ? DexiUtils.Values.EmptySet() : lValue.AsIntSet;
             // An undefined or empty value becomes the attribute's full set, so every node has a
             // non-empty current set.
             node.CurrentValues = (lEvalSet != null ? lEvalSet.Length : 0) != 0 ? lEvalSet : lAttribute.FullSet();
            }

            if (!aSort) return;
            if (fNodes != null) foreach (var node in fNodes) {
             if (node.InpCount > 0 && node.Attribute.Funct is DexiTabularFunction) {
              lEvalSet = DexiUtils.Utils.NewIntArray(node.InpCount, 0);
              for (Int32 i = 0; i < node.InpCount; i++) {
               Int32[] lValues = node.Inputs[i].CurrentValues;
               // Midpoint of the input's current values with integer division; for current values
               // {1, 4} this is (1 + 4) / 2 = 2.
               lEvalSet[i] = (DexiUtils.Values.MinValue(lValues) + DexiUtils.Values.MaxValue(lValues)) / 2;
              }
              // Rules are sorted against these midpoints; Find tries rules in the resulting order.
              node.SortRules(lEvalSet);
             }//if
            } // foreach
        }
        //------------------------------
        private void SetupAdmissible()
        {
            var lDexiGenerator = this;
            if (fNodes != null) foreach (var node in fNodes) {
                // The root may take only the target values, so Find starts only from targets.
                if (node.IsRoot) { node.Admissible = fTargets; continue; }
                node.Admissible = null;
                DexiAttribute lAttribute = node.Attribute;
                // A user-given set wins over everything computed below.
                if (fAdmissible != null && fAdmissible.ContainsKey(lAttribute)) { node.Admissible = fAdmissible[lAttribute]; continue; }
                // Aggregate nodes without a user-given set keep a null admissible set.
                if (!node.IsTerminal) continue;
                DexiValue lValue = fAlternative[lAttribute];
                Int32[] lEval = !DexiValue.MetaClass.Instance.ValueIsUndefined(lValue) ? lValue.AsIntSet : DexiUtils.Values.EmptySet();
                // Constants may only keep their current values.
                if (fConstants != null && fConstants.Contains(lAttribute)) {
                    node.Admissible = lEval;
                    continue;
                }

                // Unordered terminals keep their current values unless ChangeUnordered is set.
                if (lAttribute.Scale.Order == DexiOrder.None && !lDexiGenerator.ChangeUnordered) {
                    node.Admissible = lEval;
                    continue;
                }

                // With MaxSteps 1, an ascending scale of 5 values, current {2} and Improve, the
                // one-direction set is {2, 3}; the two-direction set is {1, 2, 3}.
                if (lDexiGenerator.MaxSteps > 0) {
                    if (lDexiGenerator.Unidirectional)
                        node.Admissible = ExtendEval(lAttribute, lEval, lDexiGenerator.MaxSteps, fDirection, true);
                    else
                        node.Admissible = ExtendEval(lAttribute, lEval, lDexiGenerator.MaxSteps, true);
                } else {
                    // Without a step limit, a unidirectional search allows the current values and
                    // every value on the chosen side; a bidirectional one leaves the set null.
                    if (lDexiGenerator.Unidirectional) {
                        if (fDirection == DexiGenDirection.Improve)
                            node.Admissible = AllBetterValues(lAttribute, lEval);
                        else 
                            node.Admissible = AllWorseValues(lAttribute, lEval);
                    }
                }
            } // foreach
        }
        //------------------------------
        private void SetupFinding()
        {
            var lDexiGenerator = this;
            lDexiGenerator.SetupAlternative(true);
            lDexiGenerator.SetupAdmissible();
            // MaxValue makes the first emitted assignment become the best; resetting fTerminated
            // stops an earlier Terminate from ending this search.
            fCurrentDistanceInDir = Int32.MaxValue;
            fCurrentDistanceOpDir = 0;
            fTerminated = false;
        }
        //------------------------------
        private void SetupOne()
        {
            var lDexiGenerator = this;
            // No rule sorting, since One does not walk rules; the distance fields are unused here.
            lDexiGenerator.SetupAlternative(false);
            lDexiGenerator.SetupAdmissible();
        }
        //------------------------------
        private DexiAlternative NewAlternative()
        {
            // Unnamed alternative holding only terminal values; undefined values become full sets
            // so evaluation considers every possible value.
            DexiAlternative lTmp = new DexiAlternative("", "");
            if (fNodes != null) foreach (var node in fNodes) {
             if (!node.IsTerminal) continue;
             DexiValue lValue = fAlternative[node.Attribute];
             DexiValue lNewValue = !DexiValue.MetaClass.Instance.ValueIsDefined(lValue) ? new DexiIntSet(node.Attribute.FullSet()) : lValue;
             lTmp[node.Attribute] = lNewValue;
            }
            return lTmp;
        } // NewAlternative
        //------------------------------
        private void ValidateAlternative()
        {
            // Both searches read fAlternative during setup.
            if (fAlternative == null) throw new EDexiGeneratorError("No alternative defined");
        }
        //------------------------------
        private void ValidateGenerator()
        {
            var lDexiGenerator = this;
            lDexiGenerator.ValidateAlternative();
            // Improve and Degrade derive their targets from the goal's current value.
            if (!DexiValue.MetaClass.Instance.ValueIsDefined(fAlternative[fGoal])) throw new EDexiGeneratorError("The current alternative has undefined value(s) of the goal attribute");
        }
        //------------------------------------
        private List<Int32[]> Find()
        {
            var lDexiGenerator = this;
            fEmitCount = 0;
            // With no nodes the result is null rather than an empty list.
            if (lDexiGenerator.NodeCount <= 0) return null;
            var lFound = new List<Int32[]>();
            // -1 marks a node whose value is not yet assigned.
            var lAssignment = DexiUtils.Utils.NewIntArray(lDexiGenerator.NodeCount, -1);
            if (fTargets != null) for (Int32 i = 0; i < fTargets.Length; i++) {
             Int32 lRootEval = fTargets[i];
             DexiGenNode lNode = fNodes[0];
             // lAssignment[0] is always -1 here, because it is reset after each target, so this
             // tests only the root's admissibility; negative targets pass unchecked.
             if (lRootEval >= 0 && !((lAssignment[0] < 0) ? lNode.IsAdmissible(lRootEval) : (lAssignment[0] == lRootEval))) continue;
             lAssignment[0] = lRootEval;
             Emit(0, lAssignment);
             lAssignment[0] = -1;
            } // for i
            // Holds whatever DoEmit or OnEmit kept; an empty list means no assignment was
            // accepted.
            return lFound;

            void Emit(Int32 aIdx, Int32[] aAssignment)
            {
                // After a Terminate, every pending call returns without further work.
                if (fTerminated) return;
                // Since terminals follow all aggregates in fNodes, reaching a terminal index means
                // every aggregate node has had a rule applied; the assignment is a complete
                // candidate.
                if ((fNodes[aIdx]).IsTerminal) {
                    fEmitCount = fEmitCount + 1;
                    // Without OnEmitCheck every candidate proceeds.
                    DexiGenCheck lEmitCheck = (fOnEmitCheck != null) ? fOnEmitCheck(aAssignment, lFound) : DexiGenCheck.Proceed;
                    switch (lEmitCheck) {
                     case DexiGenCheck.Proceed: 
                        {
                            if (fOnEmit != null) fOnEmit(aAssignment, lFound); else lDexiGenerator.DoEmit(aAssignment, lFound);
                        }
                        break;
                     case DexiGenCheck.Skip: 
                        {
                        }
                        break;
                     case DexiGenCheck.Terminate: 
                        {
                            fTerminated = true;
                        }
                        break;
                    } // switch
                    return;
                }
                // Branch pruning: the partial assignment is dropped if its change in the search
                // direction already exceeds the best found.
                Boolean lCheckProceed = false;
                if (fOnCanContinue != null) {
                    lCheckProceed = fOnCanContinue(aAssignment, lFound);
                } else {
                    Int32 lDistInDir = 0;
                    Int32 lDistOpDir = 0;
                    Int32 lSoFar = 0;
                    Boolean lStopped = false;
                    // Walks fNodes from the end, covering only terminals, and stops at the first
                    // aggregate node.
                    for (Int32 i = lDexiGenerator.NodeCount - 1; i >= 0; i--) {
                        DexiGenNode lNode = fNodes[i];
                        if (!lNode.IsTerminal) { lStopped = true; break; }
                        Int32? lIndex = fNodeToIndex[lNode];
                        Int32 lValue = aAssignment[lIndex.GetValueOrDefault()];
                        // Terminals not yet assigned add nothing.
                        if (lValue < 0) continue;
                        lSoFar++;
                        Int32[] lEvalSet = lNode.CurrentValues;
                        DexiOrder lOrder = lNode.Attribute.Scale.Order;
                        // Unordered scale: distance is the gap to the nearest current value; for
                        // current {1, 4} and value 2 it is 1. It counts in both directions.
                        if (lOrder == DexiOrder.None) {
                            Int32 lDist = 0;
                            if ((lEvalSet != null ? lEvalSet.Length : 0) != 0) {
                                Int32 lRad = Int32.MaxValue;
                                foreach (Int32 eval in lEvalSet) {
                                    if (eval == lValue) { // ideal alternative is found 
                                        lRad = 0;
                                        break;
                                    }
                                    Int32 lDiff = Math.Abs(eval - lValue);
                                    if (lDiff < lRad) lRad = lDiff;
                                }
                                lDist = lRad;
                            }
                            lDistInDir += lDist;
                            lDistOpDir += lDist;
                        } else {
                            Int32 lMinEval = DexiUtils.Values.MinValue(lEvalSet);
                            Int32 lMaxEval = DexiUtils.Values.MaxValue(lEvalSet);
                            Int32 lInDir = 0;
                            Int32 lOpDir = 0;
                            // True for Ascending with Improve or Descending with Degrade, where
                            // the search direction lies above the current maximum. With ascending,
                            // Improve, current {1, 2} and value 4, in-direction distance is 2 and
                            // the opposite one, -3, adds nothing.
                            if (lOrder == DexiOrder.Ascending ^ fDirection == DexiGenDirection.Degrade) {
                                lInDir = lValue - lMaxEval;
                                lOpDir = lMinEval - lValue;
                            } else {
                                lInDir = lMinEval - lValue;
                                lOpDir = lValue - lMaxEval;
                            }
                            if (lInDir > 0) lDistInDir += lInDir;
                            if (lOpDir > 0) lDistOpDir += lOpDir;
                        }
                    }
                    // lStopped stays false only when there are no aggregate nodes; then, with no
                    // terminal assigned, the in-direction distance is treated as unbounded.
                    if (!lStopped && lSoFar == 0) lDistInDir = Int32.MaxValue;
                    // Ties continue. Deeper calls only assign more terminals and each adds a
                    // non-negative amount, so a branch already above the best cannot come back
                    // below it.
                    lCheckProceed = lDistInDir <= CurrentDistanceInDir;
                }

                if (!lCheckProceed) return;
                DexiGenNode lGenNode = fNodes[aIdx];
                Int32 lNodeValue = aAssignment[aIdx];
                // Each rule works on this copy; aAssignment stays unchanged and serves as the
                // source for undoing.
                Int32[] lAssignNext = DexiUtils.Utils.CopyIntArray(aAssignment, 0, -1);
                // Rules are indexed by the node's assigned value; each row holds one value per
                // input that yields that output.
                var lRules = lGenNode.Rules[lNodeValue];
                if (lRules != null) foreach (var rule in lRules) {
                 lCheckProceed = true;
                 for (Int32 i = 0; i < (rule != null ? rule.Length : 0); i++) {
                  DexiGenNode lNode = lGenNode.Inputs[i];
                  Int32? lIndex = fNodeToIndex[lNode];
                  Int32 lInput = lIndex.GetValueOrDefault();
                  Int32[] lInputs = lAssignNext;
                  // An input already assigned, such as a shared node reached from another parent,
                  // must equal the rule value; otherwise the value must be admissible. Negative
                  // rule entries skip the check and are stored as they are.
                  if (rule[i] >= 0 && !((lInputs[lInput] < 0) ? lNode.IsAdmissible(rule[i]) : (lInputs[lInput] == rule[i]))) { lCheckProceed = false; break; }
                  lInputs[lInput] = rule[i];
                 } // for i
                 if (lCheckProceed) Emit(aIdx + 1, lAssignNext);
                 // Restores every input from aAssignment, including those after a break, so the
                 // next rule starts from the same state.
                 for (Int32 i = 0; i < (rule != null ? rule.Length : 0); i++) {
                  DexiGenNode lNode = lGenNode.Inputs[i];
                  Int32? lIndex = fNodeToIndex[lNode];
                  Int32 lInput = lIndex.GetValueOrDefault();
                  lAssignNext[lInput] = aAssignment[lInput];
                 } // for i
                } // foreach
            }
        }
        //------------------------------
        private DexiAlternatives One(Int32 aSteps)
        {
            var lDexiGenerator = this;
            fEmitCount = 0;
            // With no nodes the result is null rather than an empty collection.
            if (lDexiGenerator.NodeCount <= 0) return null;
            var lFound = new DexiAlternatives();
            var lAlternative = lDexiGenerator.NewAlternative();
            // Records the unchanged alternative first if it already reaches a target.
            Step1();
            // Each non-constant terminal is tried in turn, so every recorded alternative differs
            // from the current one in at most one terminal.
            if (fNodes != null) foreach (var node in fNodes) if (node.IsTerminal) OneNode(node);
            return lFound;

            Boolean Step1()
            {
                // Overwrites every node's value in lAlternative with its evaluated set.
                lDexiGenerator.EvaluateAlternative(lAlternative);
                Int32[] lEvalSet = lAlternative[lDexiGenerator.fGoal].AsIntSet;
                Boolean lOk = false;
                // Success when any evaluated goal value is among the targets.
                if (lEvalSet != null) foreach (var eval in lEvalSet) if (DexiUtils.Values.IntSetMember(lDexiGenerator.fTargets, eval)) {
                 lOk = true;
                 break;
                }
                if (lOk) {
                 lDexiGenerator.fEmitCount = lDexiGenerator.fEmitCount + 1;
                 lFound.AddAlternative(lAlternative);
                 // A fresh alternative replaces the recorded one, so later changes do not alter
                 // what was stored.
                 lAlternative = lDexiGenerator.NewAlternative();
                }

                return lOk;
            }

            void Step2(DexiGenNode aNode, DexiValue aCurrentValue, Int32 aValue)
            {
                // Values outside the node's admissible set are not tried.
                if (!(aNode.IsAdmissible(aValue))) return;
                lAlternative[aNode.Attribute] = new DexiIntSingle(aValue);
                // On failure the old value is put back; on success lAlternative is already a fresh
                // copy.
                if (!Step1()) lAlternative[aNode.Attribute] = aCurrentValue;
            }

            void OneNode(DexiGenNode aNode)
            {
                if (aNode == null) return;
                Boolean lOk = false;
                if (lDexiGenerator.fConstants != null) {
                 DexiAttribute lAtt = aNode.Attribute;
                 lOk = lDexiGenerator.fConstants.Contains(lAtt);
                }
                if (lOk) return;
                // Current values come from fAlternative, not from the working alternative.
                DexiValue lCurrentValue = lDexiGenerator.fAlternative[aNode.Attribute];
                Int32[] lCurrentEval = lCurrentValue.AsIntSet;
                DexiOrder lOrder = aNode.Attribute.Scale.Order;
                Int32 lMaxEval = aNode.Attribute.Scale.Count - 1;
                // Zero or negative steps allow the whole scale; for a 5-value scale lMaxEval is 4.
                Int32 lSteps = aSteps <= 0 ? lMaxEval : aSteps;
                if (lOrder == DexiOrder.None) {
                 if (!lDexiGenerator.ChangeUnordered) return;
                 // Unordered: tries every value within lSteps of the current range that is not
                 // itself current; for current {2} and one step on 5 values, 1 and 3 are tried.
                 Int32 lMin = Math.Max(DexiUtils.Values.MinValue(lCurrentEval) - lSteps, 0);
                 Int32 lMax = Math.Min(DexiUtils.Values.MaxValue(lCurrentEval) + lSteps, lMaxEval);
                 for (Int32 i = lMin; i <= lMax; i++) {
                  if (!(DexiUtils.Values.IntSetMember(lCurrentEval, i))) Step2(aNode, lCurrentValue, i);
                 }

                } else {
                 // Same direction test as in Find. With ascending, Improve, current {1} and two
                 // steps on a 5-value scale, values 2 and 3 are tried.
                 if (lOrder == DexiOrder.Ascending ^ lDexiGenerator.fDirection == DexiGenDirection.Degrade) {
                  Int32 lFrom = DexiUtils.Values.MaxValue(lCurrentEval) + 1;
                  Int32 lFrom2 = Math.Min(lFrom, lMaxEval);
                  Int32 lTo = DexiUtils.Values.MaxValue(lCurrentEval) + lSteps;
                  Int32 lTo2 = Math.Min(lTo, lMaxEval);
                  for (Int32 i = lFrom2; i <= lTo2; i++) Step2(aNode, lCurrentValue, i);
                 } else {
                  // Opposite side: counts down from just below the current minimum to at most
                  // lSteps below it, not under 0.
                  Int32 lFrom = DexiUtils.Values.MinValue(lCurrentEval) - 1;
                  Int32 lFrom2 = Math.Max(lFrom, 0);
                  Int32 lTo = DexiUtils.Values.MinValue(lCurrentEval) - lSteps;
                  Int32 lTo2 = Math.Max(lTo, 0);
                  for (Int32 i = lFrom2; i >= lTo2; i--) Step2(aNode, lCurrentValue, i);
                 }
                }
            }//OneNode
        }
        //------------------------------
        private DexiAlternatives AssignmentsToAlternatives(List<Int32[]> aList)
        {
            // An empty collection is returned for a null list.
            DexiAlternatives lAlternatives = new DexiAlternatives();
            if (aList != null) {
             Int32 lCount = 0;
             foreach (Int32[] assignment in aList) {
              Int32 lLength = assignment != null ? assignment.Length : 0;
              // Every assignment must cover every node.
              if (fNodes.Count != lLength) throw new EDexiGeneratorError(String.Format("DexiGenerator.AssignmentsToAlternatives Internal Error: Incompatible counts: nodes {0} vs assignment {1}", fNodes.Count, lLength));
              // Names number the results from 1 after the alternative's name, for example A<1>,
              // A<2>.
              DexiAlternative lAlternative = new DexiAlternative(String.Format("{0}<{1}>", fAlternative.Name, lCount + 1), fAlternative.Description);
              // Aggregate nodes get their assigned values too, not only terminals.
              for (Int32 i = 0; i < fNodes.Count; i++) lAlternative[fNodes[i].Attribute] = new DexiIntSingle(assignment[i]);
              lAlternatives.AddAlternative(lAlternative);
              lCount++;
             }
            }
            return lAlternatives;
        }//AssignmentsToAlternatives
        //------------------------------------
        private DexiGenNode Root
        {
            get { 
                var lDexiGenerator = this;
                // Null before any nodes exist.
                return (lDexiGenerator.NodeCount != 0) ? fNodes[0] : null; 
            }
        }
        //------------------------------
        //BEGIN PUBLIC METHODS
        //------------------------------
        public static Boolean ValidAttribute(DexiAttribute aAttribute)
        {
            // Returns a bool instead of throwing, and unlike ValidateAttribute requires a tabular
            // function even for an attribute with no inputs.
            Boolean lTmp = aAttribute != null && aAttribute.Link == null && aAttribute.Scale != null && !aAttribute.Scale.IsContinuous && aAttribute.Funct != null && aAttribute.Funct is DexiTabularFunction;
            return lTmp;
        } // ValidAttribute
        //------------------------------
        public static void ValidateAttribute(DexiAttribute aAttribute)
        {
            if (aAttribute == null) throw new EDexiGeneratorError("Attempted to add a NULL attribute");
            if (aAttribute.Link != null) throw new EDexiGeneratorError(String.Format("Attempted to add a linked attribute: \"{0}\"", aAttribute.Name));
            if (aAttribute.Scale == null || aAttribute.Scale.IsContinuous) throw new EDexiGeneratorError(String.Format("Attempted to add an attribute with an inappropriate scale: \"{0}\"", aAttribute.Name));
            // Only aggregate attributes need a tabular function here; basic attributes pass
            // without one.
            if (aAttribute.IsAggregate && !(aAttribute?.Funct is DexiTabularFunction)) throw new EDexiGeneratorError(String.Format("Attempted to add an attribute with an inappropriate function: \"{0}\"", aAttribute.Name));
        } // ValidateAttribute
        //------------------------------
        public static Int32[] IncreasingTargets(DexiAttribute aAttribute, Int32[] aValues, Int32 aLevels = 0)
        {
            ValidateAttribute(aAttribute);
            // With no current values every scale value is a target.
            if ((aValues != null ? aValues.Length : 0) == 0) return aAttribute.FullSet();
            Int32 lMin = DexiUtils.Values.MaxValue(aValues) + 1;
            // Null when the current maximum is already the top of the scale.
            if (lMin >= aAttribute.Scale.Count) return null;
            // For a 5-value scale, values {2} and aLevels 1 give lMin 3 and lMax min(4, 4) = 4, so
            // targets {3, 4}; aLevels 0 reaches the top.
            Int32 lMax = aLevels <= 0 ? aAttribute.Scale.Count - 1 : Math.Min(lMin + aLevels, aAttribute.Scale.Count - 1);
            Int32[] lTmp = DexiUtils.Values.IntSet(lMin, lMax);
            return lTmp;
        } // IncreasingTargets
        //------------------------------
        public static Int32[] DecreasingTargets(DexiAttribute aAttribute, Int32[] aValues, Int32 aLevels = 0)
        {
            ValidateAttribute(aAttribute);
            if ((aValues != null ? aValues.Length : 0) == 0) return aAttribute.FullSet();
            Int32 lMax = DexiUtils.Values.MinValue(aValues) - 1;
            // Null when the current minimum is already 0.
            if (lMax < 0) return null;
            // For values {2} and aLevels 0 the targets are {0, 1}.
            Int32 lMin = aLevels <= 0 ? 0 : Math.Max(lMax - aLevels, 0);
            Int32[] lTmp = DexiUtils.Values.IntSet(lMin, lMax);
            return lTmp;
        } // DecreasingTargets
        //------------------------------
        public static Int32[] BetterTargets(DexiAttribute aAttribute, Int32[] aValues, Int32 aLevels = 0)
        {
            // Unordered scales yield null, and for them ValidateAttribute is not reached.
            Int32[] lTmp = aAttribute.Scale.Order == DexiOrder.Ascending ? IncreasingTargets(aAttribute, aValues, aLevels) : aAttribute.Scale.Order == DexiOrder.Descending ? DecreasingTargets(aAttribute, aValues, aLevels) : null;
            return lTmp;
        } // BetterTargets
        //------------------------------
        public static Int32[] WorseTargets(DexiAttribute aAttribute, Int32[] aValues, Int32 aLevels = 0)
        {
            // Mirror of BetterTargets: worse means decreasing on ascending scales and increasing
            // on descending ones.
            Int32[] lTmp = aAttribute.Scale.Order == DexiOrder.Ascending ? DecreasingTargets(aAttribute, aValues, aLevels) : aAttribute.Scale.Order == DexiOrder.Descending ? IncreasingTargets(aAttribute, aValues, aLevels) : null;
            return lTmp;
        } // WorseTargets
        //------------------------------
        public static Int32[] AllIncreasingValues(DexiAttribute aAttribute, Int32[] aValues)
        {
            ValidateAttribute(aAttribute);
            if ((aValues != null ? aValues.Length : 0) == 0) return aAttribute.FullSet();
            Int32 lMin = DexiUtils.Values.MinValue(aValues);
            // Includes the current values; on a 5-value scale, values {1, 3} give {1, 2, 3, 4}.
            Int32[] lTmp = DexiUtils.Values.IntSet(lMin, aAttribute.Scale.Count - 1);
            return lTmp;
        } // AllIncreasingValues
        //------------------------------
        public static Int32[] AllDecreasingValues(DexiAttribute aAttribute, Int32[] aValues)
        {
            ValidateAttribute(aAttribute);
            if ((aValues != null ? aValues.Length : 0) == 0) return aAttribute.FullSet();
            Int32 lMax = DexiUtils.Values.MaxValue(aValues);
            // Includes the current values; values {1, 3} give {0, 1, 2, 3}.
            Int32[] lTmp = DexiUtils.Values.IntSet(0, lMax);
            return lTmp;
        } // AllDecreasingValues
        //------------------------------
        public static Int32[] AllBetterValues(DexiAttribute aAttribute, Int32[] aValues)
        {
            // Null for unordered scales.
            Int32[] lTmp = aAttribute.Scale.Order == DexiOrder.Ascending ? AllIncreasingValues(aAttribute, aValues) : aAttribute.Scale.Order == DexiOrder.Descending ? AllDecreasingValues(aAttribute, aValues) : null;
            return lTmp;
        } // AllBetterValues
        //------------------------------
        public static Int32[] AllWorseValues(DexiAttribute aAttribute, Int32[] aValues)
        {
            // Null for unordered scales.
            Int32[] lTmp = aAttribute.Scale.Order == DexiOrder.Ascending ? AllDecreasingValues(aAttribute, aValues) : aAttribute.Scale.Order == DexiOrder.Descending ? AllIncreasingValues(aAttribute, aValues) : null;
            return lTmp;
        } // AllWorseValues
        //------------------------------
        public static Int32[] ExtendEval(DexiAttribute aAtt, Int32[] aEval, Int32 aSteps, DexiGenDirection aDirection, Boolean aZeroStepsIsNil=true)
        {
            // Null for no current values, which leaves the node's admissible set null.
            if ((aEval != null ? aEval.Length : 0) == 0) return null;
            // Zero or negative steps give null by default, or the current values when
            // aZeroStepsIsNil is false.
            if (aSteps <= 0) return !aZeroStepsIsNil ? aEval : null;
            Int32 lMin = DexiUtils.Values.MinValue(aEval);
            Int32 lMax = DexiUtils.Values.MaxValue(aEval);
            Int32[] lTmp;
            // Unordered scales widen on both sides regardless of direction.
            if (aAtt.Scale.Order == DexiOrder.None) {
             lTmp = DexiUtils.Values.IntSet(Math.Max(lMin - aSteps, 0), Math.Min(lMax + aSteps, aAtt.Scale.Count - 1));
            } else {
             // Widens only toward the search direction; on an ascending 5-value scale with
             // Improve, {1, 2} and two steps give {1, 2, 3, 4}.
             if (aAtt.Scale.Order == DexiOrder.Ascending ^ aDirection == DexiGenDirection.Degrade) {
              lTmp = DexiUtils.Values.IntSet(lMin, Math.Min(lMax + aSteps, aAtt.Scale.Count - 1));
             } else {
              lTmp = DexiUtils.Values.IntSet(Math.Max(lMin - aSteps, 0), lMax);
             }
            }
            return lTmp;
        } // ExtendEval
        //------------------------------
        public static Int32[] ExtendEval(DexiAttribute aAtt, Int32[] aEval, Int32 aSteps, Boolean aZeroStepsIsNil = true)
        {
            if ((aEval != null ? aEval.Length : 0) == 0) return null;
            if (aSteps <= 0) return !aZeroStepsIsNil ? aEval : null;
            Int32 lMin = DexiUtils.Values.MinValue(aEval);
            Int32 lMax = DexiUtils.Values.MaxValue(aEval);
            // Widens both sides and clips to the scale; {1, 2} and one step on 5 values give {0,
            // 1, 2, 3}.
            Int32[] lTmp = DexiUtils.Values.IntSet(Math.Max(lMin - aSteps, 0), Math.Min(lMax + aSteps, aAtt.Scale.Count - 1));
            return lTmp;
        } // ExtendEval
        //------------------------------------
        public DexiGenerator(DexiAttribute aGoal, DexiList<DexiAttribute> aPrune=null)
        {
            var lDexiGenerator = this;
            // Throws before any state is set if the goal is unsuitable.
            ValidateAttribute(aGoal);
            fGoal = aGoal;
            fPrune = aPrune;
            fMaxSteps = 0;
            // The node graph is built once here and never rebuilt.
            lDexiGenerator.SetupGenerator();
        }
        //------------------------------
        public virtual Boolean IsPruned(DexiAttribute aAttribute)
        {
            // Called from the constructor through SetupGenerator, so an override runs before a
            // derived class's constructor body.
            Boolean lTmp = fPrune != null ? fPrune.Contains(aAttribute) : false;
            return lTmp;
        } // IsPruned
        //------------------------------
        public void ClearAlternative()
        {
            // Searches throw until an alternative is set again.
            fAlternative = null;
        } // ClearAlternative
        //------------------------------
        public void SetAlternative(DexiAlternative aAlternative)
        {
            // Stores a copy, so later changes to the caller's object do not affect searches.
            fAlternative = (DexiAlternative)aAlternative.Copy();
        } // SetAlternative
        //------------------------------
        public void ClearAdmissible()
        {
            fAdmissible = null;
        } // ClearAdmissible
        //------------------------------
        public void SetAdmissible(DexiAlternative aValues)
        {
            // Replaces all earlier entries; only each node's main attribute is read, and undefined
            // values are skipped.
            fAdmissible = new Dictionary<DexiAttribute, Int32[]>();
            if (fNodes != null) foreach (var node in fNodes) {
             DexiAttribute lAttribute = node.Attribute;
             DexiValue lValue = aValues[lAttribute];
             if (DexiValue.MetaClass.Instance.ValueIsDefined(lValue)) fAdmissible[lAttribute] = lValue.AsIntSet;
            }
        } // SetAdmissible
        //------------------------------
        public void SetAdmissible(DexiAttribute aAttribute, Int32[] aValues)
        {
            // An empty or null set removes the attribute's entry, so its admissible set is
            // computed again.
            if ((aValues != null ? aValues.Length : 0) == 0) {
             if (fAdmissible != null && fAdmissible.ContainsKey(aAttribute)) fAdmissible.Remove(aAttribute);
            } else {
             if (fAdmissible == null) fAdmissible = new Dictionary<DexiAttribute, Int32[]>();
             if (fAdmissible.ContainsKey(aAttribute)) fAdmissible[aAttribute] = aValues; else fAdmissible.Add(aAttribute, aValues);
            }
        } // SetAdmissible
        //------------------------------
        public String StructureToString()
        {
            var lDexiGenerator = this;
            var lTextBuffer = new System.Text.StringBuilder();
            Dive(lDexiGenerator.Root, 0);
            return lTextBuffer.ToString();

            void Dive(DexiGenNode aNode, Int32 aDepth)
            {
                if (aNode == null) return;
                // Indents four spaces per level, taken modulo 9 from an 8-space string: depths 0,
                // 1, 2, 3, 4 give 0, 4, 8, 3, 7 spaces. Shared nodes print under each parent.
                lTextBuffer.AppendFormat("{0}{1}\n", "        ".Substring(0, (aDepth * 4) % 9), aNode.Attribute.Name);
                if (aNode.Inputs != null) foreach (var input in aNode.Inputs) Dive(input, aDepth + 1);
            }
        } // StructureToString
        //------------------------------
        public void EvaluateAlternative(DexiAlternative aAlternative)
        {
            var lDexiGenerator = this;

            // Evaluates bottom-up and writes a set value for every node's main attribute into
            // aAlternative.
            Dive(lDexiGenerator.Root);

            void Dive(DexiGenNode aNode)
            {
                if (aNode == null) return;
                DexiAttribute lAttribute = aNode.Attribute;
                DexiValue lValue = aAlternative[lAttribute];
                Int32[] lEval;
                if (aNode.IsTerminal) {
                    // An undefined terminal counts as every scale value.
                    lEval = !DexiValue.MetaClass.Instance.ValueIsDefined(lValue) ? lAttribute.FullSet() : lValue.AsIntSet;
                } else {
                    if (aNode.Inputs != null) foreach (var node in aNode.Inputs) Dive(node);
                    // Inputs are evaluated first, so Aggregate reads their fresh sets.
                    lEval = Aggregate(aNode);
                }
                aAlternative[lAttribute] = new DexiIntSet(lEval);
            } // Dive

            Int32[] Aggregate(DexiGenNode aNode)
            {
                Int32[][] lInputValue = new Int32[aNode.InpCount][];
                for (Int32 i = 0; i < aNode.InpCount; i++) {
                 DexiAttribute lInpAtt = (aNode.Inputs[i]).Attribute;
                 DexiValue lInpVal = aAlternative[lInpAtt];
                 // If any input value is undefined, the node evaluates to null.
                 if (!DexiValue.MetaClass.Instance.ValueIsDefined(lInpVal)) return null;
                 lInputValue[i] = lInpVal.AsIntSet;
                } // for I

                Int32[] lEval = new Int32[0];
                // Rules are indexed by output value, so i is the candidate output.
                for (Int32 i = 0; i < (aNode.Rules == null ? 0 : aNode.Rules.Length); i++) {
                 List<Int32[]> lRules = aNode.Rules[i];
                 if (lRules != null) foreach (var rule in lRules) {
                  Boolean lOK = true;
                  for (Int32 j = 0; j < (rule != null ? rule.Length : 0); j++) {
                   // A rule fits when each of its input values is in that input's set.
                   if (!lInputValue[j].Contains(rule[j])) { lOK = false; break; }
                  } // for J

                  // Output i joins the result if any of its rules fits; with inputs {1, 2} and
                  // {0}, a row (2, 0) for output 3 adds 3.
                  if (lOK) DexiUtils.Values.IntSetInclude(ref lEval, i);
                 } // foreach
                } // for I
                return lEval;
            } // Aggregate
        } // EvaluateAlternative
        //------------------------------
        public virtual DexiAlternatives FindTargets(Int32[] aTargets, DexiGenDirection aDirection)
        {
            var lDexiGenerator = this;
            // Empty or null targets give null without any search.
            if ((aTargets != null ? aTargets.Length : 0) == 0) return null;
            lDexiGenerator.ValidateAlternative();
            fTargets = aTargets;
            fDirection = aDirection;
            // Setup reads the alternative and targets, so it must follow these assignments.
            lDexiGenerator.SetupFinding();
            List<Int32[]> lFound = lDexiGenerator.Find();
            // Converts kept assignments into named alternatives.
            DexiAlternatives lAlternativesTmp = lDexiGenerator.AssignmentsToAlternatives(lFound);
            return lAlternativesTmp;
        } // FindTargets
        //------------------------------
        public DexiAlternatives Improve(Int32 aLevels = 0)
        {
            var lDexiGenerator = this;
            lDexiGenerator.ValidateGenerator();
            // When the goal is already at the best value, BetterTargets returns null and
            // FindTargets returns null.
            Int32[] lTargets = BetterTargets(fGoal, fAlternative[fGoal].AsIntSet, aLevels);
            DexiAlternatives lTmp = FindTargets(lTargets, DexiGenDirection.Improve);
            return lTmp;
        } // Improve
        //------------------------------
        public DexiAlternatives Degrade(Int32 aLevels = 0)
        {
            var lDexiGenerator = this;
            lDexiGenerator.ValidateGenerator();
            // When the goal is already at the worst value, WorseTargets returns null and
            // FindTargets returns null.
            Int32[] lTargets = WorseTargets(fGoal, fAlternative[fGoal].AsIntSet, aLevels);
            DexiAlternatives lTmp = FindTargets(lTargets, DexiGenDirection.Degrade);
            return lTmp;
        } // Degrade
        //------------------------------
        public virtual DexiAlternatives FindOne(Int32[] aTargets, DexiGenDirection aDirection, Int32 aSteps = 1)
        {
            var lDexiGenerator = this;
            if ((aTargets != null ? aTargets.Length : 0) == 0) return null;
            lDexiGenerator.ValidateAlternative();
            fTargets = aTargets;
            fDirection = aDirection;
            // Admissible sets are rebuilt for each call, so changes to MaxSteps, Constants or
            // admissible sets take effect here.
            lDexiGenerator.SetupOne();
            DexiAlternatives lAlternativesTmp = lDexiGenerator.One(aSteps);
            return lAlternativesTmp;
        } // FindOne
        //------------------------------
        public DexiAlternatives ImproveOne(Int32 aLevels = 0, Int32 aSteps = 1)
        {
            var lDexiGenerator = this;
            lDexiGenerator.ValidateGenerator();
            // aLevels bounds the targets; aSteps bounds how far one terminal may move.
            Int32[] lTargets = BetterTargets(fGoal, fAlternative[fGoal].AsIntSet, aLevels);
            DexiAlternatives lTmp = FindOne(lTargets, DexiGenDirection.Improve, aSteps);
            return lTmp;
        } // ImproveOne
        //------------------------------
        public DexiAlternatives DegradeOne(Int32 aLevels = 0, Int32 aSteps = 1)
        {
            var lDexiGenerator = this;
            lDexiGenerator.ValidateGenerator();
            // Same as ImproveOne, toward worse goal values.
            Int32[] lTargets = WorseTargets(fGoal, fAlternative[fGoal].AsIntSet, aLevels);
            DexiAlternatives lTmp = FindOne(lTargets, DexiGenDirection.Degrade, aSteps);
            return lTmp;
        } // DegradeOne
        //------------------------------
        public void DoEmit(Int32[] aAssignment, List<Int32[]> aFound)
        {
            var lDexiGenerator = this;
            // Same distance measure as the pruning in Find; see the comments there.
            var lDistInDir = 0;
            var lDistOpDir = 0;
            var lSoFar = 0;
            Boolean lStopped = false;
            for (Int32 i = lDexiGenerator.NodeCount - 1; i >= 0; i--) {
             DexiGenNode lNode = fNodes[i];
             if (!lNode.IsTerminal) { lStopped = true; break; }
             Int32? lIndex = fNodeToIndex[lNode];
             Int32 lValue = aAssignment[lIndex.GetValueOrDefault()];
             if (lValue < 0) continue;
             lSoFar++;
             Int32[] lEvalSet = lNode.CurrentValues;

             DexiOrder lOrder = lNode.Attribute.Scale.Order;
             if (lOrder == DexiOrder.None) {
                Int32 lDist = 0;
                if ((lEvalSet != null ? lEvalSet.Length : 0) != 0) {
                 Int32 lRad = Int32.MaxValue;
                 foreach (Int32 eval in lEvalSet) {
                  if (eval == lValue) { lRad = 0; break; }
                  Int32 lDiff = Math.Abs(eval - lValue);
                  if (lDiff < lRad) lRad = lDiff;
                 } // foreach
                 lDist = lRad;
                }

                lDistInDir = lDistInDir + lDist;
                lDistOpDir = lDistOpDir + lDist;
             } else {
              Int32 lMinEval = DexiUtils.Values.MinValue(lEvalSet);
              Int32 lMaxEval = DexiUtils.Values.MaxValue(lEvalSet);
              Int32 lValue1 = 0;
              Int32 lValue2 = 0;
              if (lOrder == DexiOrder.Ascending ^ fDirection == DexiGenDirection.Degrade) {
               lValue1 = lValue - lMaxEval;
               lValue2 = lMinEval - lValue;
              } else {
               lValue1 = lMinEval - lValue;
               lValue2 = lValue - lMaxEval;
              }

              if (lValue1 > 0) lDistInDir = lDistInDir + lValue1;
              if (lValue2 > 0) lDistOpDir = lDistOpDir + lValue2;
             }
            }

            // With no assigned terminal and no aggregate node, the in-direction distance counts as
            // unbounded.
            if (!lStopped && lSoFar == 0) lDistInDir = Int32.MaxValue;

            // A strictly smaller in-direction change starts a new best; at equal in-direction
            // change, a larger opposite-direction distance also starts one. Either case empties
            // the kept list.
            if (lDistInDir < lDexiGenerator.CurrentDistanceInDir || (lDistInDir == lDexiGenerator.CurrentDistanceInDir && lDistOpDir > lDexiGenerator.CurrentDistanceOpDir)) {
             aFound.Clear();
             lDexiGenerator.CurrentDistanceInDir = lDistInDir;
             lDexiGenerator.CurrentDistanceOpDir = lDistOpDir;
            }

            // Only assignments matching the best pair exactly are kept.
            if (lDistInDir == lDexiGenerator.CurrentDistanceInDir && lDistOpDir == lDexiGenerator.CurrentDistanceOpDir) {
             // A copy is stored because Find keeps changing and restoring its arrays.
             Int32[] lTmp = DexiUtils.Utils.CopyIntArray(aAssignment, 0, -1);
             aFound.Add(lTmp);
            }
        } // DoEmit
        //------------------------------
        public DexiAttribute Goal
        {
            get { return fGoal;  } // Goal
        }
        //------------------------------
        public Int32 NodeCount
        {
            // Zero when no node list exists.
            get { return fNodes != null ? fNodes.Count : 0; } // NodeCount
        }
        //------------------------------
        public DexiList<DexiAttribute> Attributes
        {
            // Built afresh on each read.
            get { var lDexiGenerator = this; return lDexiGenerator.GetAttributes(); }
        }
        //------------------------------
        public DexiList<DexiAttribute> Linked
        {
            get { var lDexiGenerator = this; return lDexiGenerator.GetLinked(); }
        }
        //------------------------------
        public DexiList<DexiAttribute> Terminals
        {
            get { var lDexiGenerator = this; return lDexiGenerator.GetTerminals(); }
        }
        //------------------------------
        public DexiList<DexiAttribute> Constants
        {
            get { return fConstants;  }
            // Read at setup time by SetupAdmissible and by OneNode.
            set { fConstants = value; }
        }
        //------------------------------
        public Int32 MaxSteps
        {
            get { return fMaxSteps;  }
            set { fMaxSteps = value; }
        }
        //------------------------------
        public DexiAlternative Alternative
        {
            // Returns the stored copy itself; changes to it affect later searches.
            get { return fAlternative;  }
            // Setting goes through SetAlternative and stores a copy.
            set { var lDexiGenerator = this; lDexiGenerator.SetAlternative(value); }
        }
        //------------------------------
        public Dictionary<DexiAttribute, Int32[]> Admissible
        {
            // Null until an admissible set is given or after ClearAdmissible.
            get { return fAdmissible;   }
        }
        //------------------------------
        private Boolean fUnidirectional = true;
        /// <summary>
        /// Chooses one-sided or two-sided admissible sets for terminals in SetupAdmissible.
        /// </summary>
        public Boolean Unidirectional {
            get { return fUnidirectional;  }
            set { fUnidirectional = value; }
        }
        //------------------------------
        private Boolean fChangeUnordered = true;
        /// <summary>
        /// When false, unordered terminals keep their current values in both searches.
        /// </summary>
        public Boolean ChangeUnordered {
            get { return fChangeUnordered;  }
            set { fChangeUnordered = value; }
        }
        //------------------------------
        public DexiGenDirection Direction
        {
            get { return fDirection;  }
        }
        //------------------------------
        public Int64 EmitCount
        {
            // Reset at the start of each search.
            get { return fEmitCount;  }
        }
        //------------------------------
        public Int32 CurrentDistanceInDir {
          // Public so callbacks can read or adjust the bound that pruning and DoEmit use.
          get { return fCurrentDistanceInDir;  }
          set { fCurrentDistanceInDir = value; }
        }
        //------------------------------
        public Int32 CurrentDistanceOpDir {
          get { return fCurrentDistanceOpDir;  }
          set { fCurrentDistanceOpDir = value; }
        }
        //------------------------------
        public Boolean Terminated
        {
            // Stays true after a terminated search until the next SetupFinding.
            get { return fTerminated;  }
        }
        //------------------------------
        public OnEmitCheckMethod OnEmitCheck {
          // Called for each complete assignment; its answer decides whether to keep it, skip it or
          // stop the search.
          get { return fOnEmitCheck;  }
          set { fOnEmitCheck = value; }
        }
        //------------------------------
        public OnEmitMethod OnEmit {
          // Replaces DoEmit for assignments that proceed.
          get { return fOnEmit;  }
          set { fOnEmit = value; }
        }
        //------------------------------
        public OnCanContinueMethod OnCanContinue {
          // Replaces the built-in distance pruning; returning false drops the branch.
          get { return fOnCanContinue;  }
          set { fOnCanContinue = value; }
        }
        //------------------------------------
    } //DexiGenerator
} // namespace
