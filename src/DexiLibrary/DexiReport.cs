/*
 * Renders a model's attributes, scales and functions into an RptReport document made of sections,
 * lines and tables, as the common base of all report kinds. The static NewReport factory maps a
 * type string to a concrete report, and Copy and GetUndoState use it to rebuild a report of the
 * same kind. BeginReport resets the header, the break settings and the map of tree parents, and
 * the map must exist before WrTreeAttribute draws line patterns. A tabular function is written as
 * elementary rules, complex rules, a decision tree or bounds, as Parameters.Representation says.
 * Static helpers share the attribute, section and numeric models through small context structs
 * passed by reference. The setters for selection, title, parameters and format all flag the model
 * as modified.
 */
namespace DexiLibrary
{
    using DexiUtils;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public abstract partial class DexiReport : DexiUtils.IUndoable
    {
        /// <summary>
        /// The document being built. The constructor creates it through NewReport() while it is
        /// still null, so the first RptReport is built from a null source.
        /// </summary>
        private RptReport fReport;
        private bool fSelected;
        /// <summary>
        /// Source of Model, since Model reads Parameters.Model. Every setter that writes
        /// Model.Modified dereferences it, so it must carry a model before those setters run.
        /// </summary>
        private DexiReportParameters fParameters;
        private DexiReportFormat fFormat;
        /// <summary>
        /// Shared formatter for value and scale text, used by every row writer through ctx.Owner.
        /// The constructor sets its MemDecimals from the parameters.
        /// </summary>
        protected DexiScaleStrings fScaleStrings = new DexiScaleStrings(true, ValueStringType.Text, -1);
        /// <summary>
        /// Maps an aggregate attribute to the RptTreeParent added to its cell, so that its children
        /// can continue the tree lines from it. It stays null until ClearParents runs.
        /// </summary>
        private System.Collections.Generic.Dictionary<DexiAttribute, RptTreeParent> fTreeParents;  // attribute: tree parent of this attr

        /// <summary>
        /// The string returned must be one of the keys in the static NewReport switch. Copy and
        /// GetUndoState rebuild the report from it, and any other string gives them a null report.
        /// </summary>
        protected abstract string GetReportType();
        public abstract void MakeReport(bool aClear = true);
        /// <summary>
        /// False by default. AdaptToAttributes reads it to decide whether a root missing from the
        /// new attribute list makes adapting fail or just clears the root.
        /// </summary>
        protected virtual bool GetNeedsRoot()
        {
            bool result;
            result = false;
            return result;
        }

        /// <summary>
        /// A null format is replaced by a fresh default, so Format, FormatHead, FormatSection and
        /// FormatTableHead never return from a null fFormat once the constructor ends.
        /// </summary>
        protected virtual void SetFormat(DexiReportFormat aFormat)
        {
            fFormat = aFormat ?? new DexiReportFormat();
            Model.Modified = true;
        }

        /// <summary>
        /// Unlike SetFormat, this keeps a null as it is. Model is read after the assignment, so the
        /// model of the new parameters is the one flagged as modified.
        /// </summary>
        protected virtual void SetParameters(DexiReportParameters aParameters)
        {
            fParameters = aParameters;
            Model.Modified = true;
        }

        /// <summary>
        /// The base report has no chart parameters. Copy takes the null to mean that there is
        /// nothing to copy.
        /// </summary>
        protected virtual DexiChartParameters GetChartParameters()
        {
            DexiChartParameters result;
            result = null;
            return result;
        }

        /// <summary>
        /// Left empty, so the ChartParameters assignment made by the factory has no effect unless a
        /// subclass overrides this setter.
        /// </summary>
        protected virtual void SetChartParameters(DexiChartParameters aParameters)
        {
        }

        protected virtual void SetSelected(bool aSelected)
        {
            fSelected = aSelected;
            Model.Modified = true;
        }

        /// <summary>
        /// Unselects every selected attribute that is no longer in aAttList. The loop runs over an
        /// array snapshot because UnSelectAttribute changes the selection while the loop is still
        /// running. In this base class the result is always true.
        /// </summary>
        protected virtual bool AdaptSelectedAttributes(DexiList<DexiAttribute> aAttList)
        {
            bool result;
            result = true;
            DexiAttribute[] tSelected;
            if (Parameters?.SelectedAttributes != null)
            {
                var i = 0;
                tSelected = Parameters.SelectedAttributes.ToArray();
                for (i = 0; i < tSelected.Length; i++)
                {
                    var el = tSelected[i];
                    if (!aAttList.Contains(el))
                        Parameters.UnSelectAttribute(el);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes through to fReport, which the constructor creates before it sets the title.
        /// </summary>
        protected virtual void SetTitle(string aTitle)
        {
            fReport.Title = aTitle;
            Model.Modified = true;
        }

        /// <summary>
        /// Returns the index of the single true element, or -1 when there is none or more than one.
        /// For example, [false, true, false] gives 1, [true, true] gives -1, and a null array skips
        /// the loop and gives -1.
        /// </summary>
        protected int TruePos(bool[] aBools)
        {
            int TheOnlyOne;
            int num;
            int result;
            TheOnlyOne = -1;
            num = 0;
            {
                var i = 0;
                for (i = 0; i <= (aBools?.Length ?? 0) - 1; i++)
                {
                    if (aBools[i])
                    {
                        ++num;
                        TheOnlyOne = i;
                    }
                }

            }

            result = num == 1 ? TheOnlyOne : -1;
            return result;
        }

        /// <summary>
        /// Prepares the report for a run of MakeReport. When aClear is false, the earlier contents
        /// are kept and new output is appended to them. The header and the section, table and tree
        /// settings are read again from the model settings on each call, so changes to those
        /// settings take effect on the next build.
        /// </summary>
        protected void BeginReport(bool aClear = true)
        {
            if (aClear)
                Report.Clear();
            Report.Header = ReportHeader();
            Report.SectionBreak = Model.Settings.SectionBreak;
            Report.TableBreak = Model.Settings.TableBreak;
            Report.TreePattern = Model.Settings.TreePattern;
            // Gives each report run an empty parent map, so tree lines never link to cells from an
            // earlier build.
            ClearParents();
        }

        protected void ClearParents()
        {
            fTreeParents = new System.Collections.Generic.Dictionary<DexiAttribute, RptTreeParent>();
        }

        /// <summary>
        /// Filters a column list against the model's alternatives. The index i walks from the end
        /// and deletions are made at index i of result, so a removal never shifts positions that
        /// are still to be visited. With aAltOnly, only indexes 0 to AltCount-1 survive. Otherwise
        /// negative codes such as ColDescr or ColBreak stay, and only indexes of AltCount or more
        /// are dropped. For example, with AltCount 3 the list [0, -1, 5, 2] gives [0, 2] or [0, -1,
        /// 2].
        /// </summary>
        protected int[] PrepareColumns(int[] aColumns, bool aAltOnly)
        {
            int[] result;
            result = aColumns != null ? Utils.CopyIntArray(aColumns, 0, -1) : new int[0];
            {
                var i = default(int);
                for (i = (aColumns?.Length ?? 0) - 1; i >= 0; --i)
                {
                    bool tNotOk;
                    if (aAltOnly)
                    {
                        int e;
                        e = aColumns[i];
                        tNotOk = !(0 <= e && e < Model.AltCount);
                    }
                    else
                    {
                        tNotOk = aColumns[i] >= Model.AltCount;
                    }
                    if (tNotOk)
                        result = Utils.IntArrayDelete(result, i);
                }

            }

            return result;
        }

        /// <summary>
        /// Removes the first occurrence of aExcludeAlt. When it is absent, the same array instance
        /// is returned and not a new one. For example, [0, 2, 1] with 2 excluded gives [0, 1].
        /// </summary>
        protected int[] PrepareColumns(int[] aColumns, int aExcludeAlt)
        {
            int tIndex;
            int[] result;
            tIndex = Utils.IntArrayIndex(aColumns, aExcludeAlt);
            result = tIndex < 0 ? aColumns : Utils.IntArrayDelete(aColumns, tIndex);
            return result;
        }

        /// <summary>
        /// A null root stands for the whole model and yields every input under the model root, or
        /// null if there is no model or root. Any other root yields a one-element list.
        /// </summary>
        protected System.Collections.Generic.List<DexiAttribute> Rooted(DexiAttribute aRoot)
        {
            System.Collections.Generic.List<DexiAttribute> result;
            result = aRoot == null
                ? Model?.Root?.AllInputs()
                : new System.Collections.Generic.List<DexiAttribute>(new DexiAttribute[] { aRoot });
            return result;
        }

        /// <summary>
        /// Called from the constructor before fParameters is set. At that point Model is null, so
        /// ReportHeader returns null, and the real header is only set later by BeginReport.
        /// </summary>
        protected virtual RptReport NewReport()
        {
            RptReport result;
            result = new RptReport(fReport);
            result.Header = ReportHeader();
            return result;
        }

        /// <summary>
        /// An unknown type string returns null. Chart parameters are assigned only after
        /// construction, through the virtual setter, so only reports that override
        /// SetChartParameters keep them.
        /// </summary>
        public static DexiReport NewReport(string aType, DexiReportParameters aParameters, DexiChartParameters aChartParameters, DexiReportFormat aFormat)
        {
            DexiReport result;
            switch (aType)
            {
                case "MODEL":
                    result = new DexiModelReport(aParameters, aFormat);
                    break;
                case "STATISTICS":
                    result = new DexiStatisticsReport(aParameters, aFormat);
                    break;
                case "ATTRIBUTE":
                    result = new DexiAttributeReport(aParameters, aFormat);
                    break;
                case "FUNCTION":
                    result = new DexiSingleFunctionReport(aParameters, aFormat);
                    break;
                case "TREE":
                    result = new DexiTreeReport(aParameters, aFormat);
                    break;
                case "TREEATT":
                    result = new DexiTreeAttributeReport(aParameters, aFormat);
                    break;
                case "ALTERNATIVES":
                    result = new DexiTreeAlternativesReport(aParameters, aFormat);
                    break;
                case "TREEEVAL":
                    result = new DexiTreeEvaluationReport(aParameters, aFormat);
                    break;
                case "TREEEVALQQ":
                    result = new DexiTreeQQEvaluationReport(aParameters, aFormat);
                    break;
                case "TABEVAL":
                    result = new DexiTabEvaluationReport(aParameters, aFormat);
                    break;
                case "FUNCTIONS":
                    result = new DexiFunctionsReport(aParameters, aFormat);
                    break;
                case "WEIGHTS":
                    result = new DexiWeightsReport(aParameters, aFormat);
                    break;
                case "SELECTIVE":
                    result = new DexiSelectiveExplanationReport(aParameters, aFormat);
                    break;
                case "COMPARE":
                    result = new DexiAlternativeComparisonReport(aParameters, aFormat);
                    break;
                case "PLUS/MINUS":
                    result = new DexiPlusMinusReport(aParameters, aFormat);
                    break;
                case "TARGET":
                    result = new DexiTargetReport(aParameters, aFormat);
                    break;
                case "CHART":
                    result = new DexiChartReport(aParameters, aFormat);
                    break;
                case "REPORTS":
                    result = new DexiReportGroup(aParameters, aFormat);
                    break;
                default:
                    result = null;
                    break;
            }

            if (result != null)
                result.ChartParameters = aChartParameters;
            return result;
        }

        /// <summary>
        /// Linked takes precedence over aggregate, and aggregate over basic. An attribute that is
        /// none of these gets a null format, which leaves its name in the default style.
        /// </summary>
        protected RptFormatSettings AttFormat(DexiAttribute aAtt)
        {
            RptFormatSettings result;
            result = aAtt.IsLinked ? Format.FormatAttLink
                : aAtt.IsAggregate ? Format.FormatAttAggregate
                : aAtt.IsBasic ? Format.FormatAttBasic
                : null;
            return result;
        }

        /// <summary>
        /// Writes an attribute name into a tree cell, with its indent. In line-pattern mode it
        /// links the cell to the parent attribute's cell through fTreeParents, so BeginReport or
        /// ClearParents must have run first.
        /// </summary>
        protected void WrTreeAttribute(RptCell aCell, DexiAttribute aAtt, bool aIncludeIndent = true, bool aUseParents = true)
        {
            if (aIncludeIndent)
            {
                if (Model.Settings.TreePattern != RptTreePattern.Lines) // default indent
                    aCell.Tree(aAtt.TreeIndent());
                else
                {
                    // indent of lines, always make a fresh parent for aggregate attributes
                    var lNewParent = (aUseParents && aAtt.IsAggregate) ? new RptTreeParent() : null;
                    // The lookup only finds a parent that was itself written earlier in this run.
                    // Writing in tree order, parents before children, therefore matters. When no
                    // entry is found, lParent stays null.
                    RptTreeParent lParent = null;
                    if (aUseParents && aAtt.Parent != null)
                        fTreeParents.TryGetValue(aAtt.Parent, out lParent);
                    aCell.Tree(aAtt.TreeIndent(), lParent, aUseParents);
                    if (lNewParent != null)
                    {
                        // The fresh parent node is added after the indent and recorded under aAtt.
                        // Children written later link to it, and writing the same attribute again
                        // replaces its entry.
                        aCell.Add(lNewParent);
                        fTreeParents[aAtt] = lNewParent;
                    }
                }
            }

            aCell.Wr(aAtt.Name, AttFormat(aAtt));
        }

        /// <summary>
        /// A null object or an empty description writes nothing, not even the trailing empty line.
        /// Otherwise each line of the broken text becomes a paragraph, and empty lines are written
        /// as a single space, so blank lines of the description still produce a paragraph.
        /// </summary>
        protected void WrDescription(RptSection aSection, DexiObject aObj)
        {
            if (string.IsNullOrEmpty(aObj?.Description))
                return;
            var tLines = Utils.BreakToLines(aObj.Description);
            if (tLines != null)
                foreach (var line in tLines)
                {
                    var el = line;
                    if (string.IsNullOrEmpty(el))
                        el = " ";
                    aSection.NewParagraph(el);
                }

            aSection.NewLine();
        }

        protected void WrNameAndDescription(RptSection aSection, DexiObject aObj, string aObjectIntro = null, RptFormatSettings aFormat = null)
        {
            WrName(aSection, aObj, aObjectIntro, aFormat);
            WrDescription(aSection, aObj);
        }

        /// <summary>
        /// Writes a Scale subsection. A discrete scale gets a table of numbered values with their
        /// descriptions. A continuous scale gets one composite line. Any other scale type shows
        /// only its name and description.
        /// </summary>
        protected void WrScale(RptSection aSection, DexiAttribute aAtt)
        {
            var lScaleSect = aSection.NewSection("Scale", Model.Settings.SectionBreak);
            var tScale = aAtt?.Scale;
            if (tScale == null)
                lScaleSect.NewLine().Wr("Undefined scale");
            else
            {
                WrNameAndDescription(lScaleSect, tScale, "Scale name");
                if (tScale is DexiDiscreteScale)
                {
                    var lTable = lScaleSect.NewTable("Discrete scale");
                    AddScaleColumns(lTable);
                    WrScaleValues(lTable, tScale as DexiDiscreteScale);
                }
                else if (tScale is DexiContinuousScale)
                    lScaleSect.NewLine().Wr(fScaleStrings.ScaleComposite(tScale, false));
            }

            lScaleSect.NewLine();
        }

        /// <summary>
        /// The explicit aFunct takes precedence over the attribute's own function. A tabular
        /// function gets its table and, as the parameters ask, its status and properties. A
        /// discretize function gets its interval table. Any other function shows only its name and
        /// description.
        /// </summary>
        protected void WrFunction(RptSection aSection, DexiAttribute aAtt, DexiFunction aFunct = null)
        {
            var lFunctSect = aSection.NewSection("Function", Model.Settings.SectionBreak);
            var tFunct = aFunct ?? aAtt?.Funct;
            if (tFunct == null)
                lFunctSect.NewLine().Wr("Undefined function");
            else
            {
                WrNameAndDescription(lFunctSect, tFunct, "Function name");
                if (tFunct is DexiTabularFunction)
                {
                    WrTabularFunction(lFunctSect, aAtt, tFunct);
                    // Parameters is dereferenced here with no null check, so a tabular function
                    // needs parameters set.
                    if (Parameters.FncStatus)
                        WrFunctionStatus(lFunctSect, aAtt, tFunct);
                    if (Parameters.FncShowProperties)
                        WrFunctionProperties(lFunctSect, aAtt, tFunct);
                }
                else if (tFunct is DexiDiscretizeFunction)
                    WrDiscretizeFunction(lFunctSect, aAtt, tFunct);
            }

            aSection.NewLine();
        }

        /// <summary>
        /// Collects the tabular writers' shared state into ctx. The cast throws if the function is
        /// not tabular. The decision-tree and bounds representations return early and write no
        /// table.
        /// </summary>
        protected void WrTabularFunction(RptSection aSection, DexiAttribute aAtt, DexiFunction aFunct = null)
        {
            TabularContext ctx;
            DexiTabularFunction tTabFunct;
            RptTable lTable;
            ctx = new TabularContext();
            ctx.Owner = this;
            ctx.aAtt = aAtt;
            ctx.aSection = aSection;
            if (aFunct == null)
                aFunct = ctx.aAtt?.Funct;
            tTabFunct = (DexiTabularFunction)aFunct;
            // Both helpers return null outside the Elementary representation. They must be built
            // before AddTabularColumns and WrTabularHeader, because the number of columns depends
            // on whether each of them is null.
            ctx.NumInfo = MakeNumericInfo(ref ctx, tTabFunct);
            ctx.MultiLin = MakeMultilinearModel(ref ctx, tTabFunct);

            if (Parameters.Representation == DexiRptFunctionRepresentation.DecisionTree)
            {
                WrDecisionTree(ref ctx, tTabFunct);
                return;
            }

            if (Parameters.Representation == DexiRptFunctionRepresentation.Bounds)
            {
                WrFunctionBounds(ref ctx, tTabFunct);
                return;
            }

            lTable = ctx.aSection.NewTable("Tabular function");
            AddTabularColumns(ref ctx, lTable);
            WrTabularHeader(ref ctx, lTable);
            // The weights row is written only when it is requested and the function reports that
            // weights can be used.
            if (Parameters.FncShowWeights && tTabFunct.CanUseWeights())
                WrTabularWeights(ref ctx, lTable, tTabFunct);
            // Any representation other than Elementary, DecisionTree or Bounds is written as
            // complex rules.
            if (Parameters.Representation == DexiRptFunctionRepresentation.Elementary)
                WrElementaryRules(ref ctx, lTable, tTabFunct);
            else
                WrComplexRules(ref ctx, lTable, tTabFunct);
        }

        /// <summary>
        /// Writes a Status subsection only when FunctionStatusReport returns at least one message.
        /// The messages follow an empty line, one line each.
        /// </summary>
        protected void WrFunctionStatus(RptSection aSection, DexiAttribute aAtt, DexiFunction aFunct = null)
        {
            if (aFunct == null)
                aFunct = aAtt.Funct;
            var tTabFunct = (DexiTabularFunction)aFunct;
            var lStatus = tTabFunct.FunctionStatusReport();
            if (lStatus.Count == 0)
                return;

            var lStatSection = aSection.NewSection("Status", Model.Settings.SectionBreak);
            lStatSection.NewLine();
            foreach (var tStatus in lStatus)
                lStatSection.NewLine().Wr(tStatus);
        }

        /// <summary>
        /// Writes a weights table with one row per measure. Every measure uses the same all-rules
        /// flag, taken from FncEnteredOnly. The header cell states which of the two flag values
        /// applies.
        /// </summary>
        protected void WrFunctionAllWeights(RptSection aSection, DexiAttribute aAtt, DexiFunction aFunct = null)
        {
            WeightsContext ctx;
            ctx = new WeightsContext();
            ctx.aAtt = aAtt;
            ctx.Owner = this;
            if (aFunct == null)
                aFunct = ctx.aAtt.Funct;
            var tTabFunct = (DexiTabularFunction)aFunct;
            var tAllRules = !Parameters.FncEnteredOnly;

            aSection.NewLine();
            var lWeiSect = aSection.NewSection("Weights", Model.Settings.SectionBreak);
            var lWeiTable = lWeiSect.NewTable("Weights");
            AddWeightsColumns(ref ctx, lWeiTable);
            WrWeightsHeader(ref ctx, lWeiTable);

            // Runs before ActualWeights and NormActualWeights are read by the next two rows.
            tTabFunct.CalcActualWeights(tAllRules);
            WrFunctionWeights(ref ctx, lWeiTable, "Actual", tTabFunct.ActualWeights);
            WrFunctionWeights(ref ctx, lWeiTable, "Normalized", tTabFunct.NormActualWeights);
            WrFunctionWeights(ref ctx, lWeiTable, "Inf.Gain", tTabFunct.InformationGain(tAllRules));
            WrFunctionWeights(ref ctx, lWeiTable, "GainRatio", tTabFunct.GainRatio(tAllRules));
            WrFunctionWeights(ref ctx, lWeiTable, "GiniGain", tTabFunct.GiniGain(tAllRules));
            // The Chi2 row is the last one, so it draws the closing rule under the table. Any row
            // whose array does not have one entry per input is skipped.
            WrFunctionWeights(ref ctx, lWeiTable, "Chi2", tTabFunct.ChiSquare(tAllRules), true);
        }

        /// <summary>
        /// Writes one row per input with every value of that input's scale and the normalized
        /// marginal from Marginals(true). Values are separated by "; ", so two values give "low:
        /// 0.25; high: 0.75" with FltDecimals applied to the numbers.
        /// </summary>
        protected void WrFunctionMarginals(RptSection aSection, DexiAttribute aAtt, DexiFunction aFunct = null)
        {
            if (aFunct == null)
                aFunct = aAtt.Funct;
            var tTabFunct = (DexiTabularFunction)aFunct;
            var lValues = tTabFunct.Marginals(true);

            aSection.NewLine();
            var lSect = aSection.NewSection("Marginal values", Model.Settings.SectionBreak);
            lSect.Wr("Normalized marginal values");
            var lTable = aSection.NewTable("Marginal values");
            lTable.AddColumn("Attribute");
            lTable.AddColumn("Marginals");

            for (var varIndex = 0; varIndex <= aAtt.InpCount - 1; varIndex++)
            {
                var lRow = lTable.NewRow();
                var lCell = lRow.NewCell();
                lCell.Wr(aAtt[varIndex]?.Name);
                lCell = lRow.NewCell();
                var lMarg = lValues[varIndex];

                for (var valIndex = 0; valIndex <= (lMarg?.Length ?? 0) - 1; valIndex++)
                {
                    if (valIndex > 0)
                        lCell.Wr("; ");
                    lCell.Wr(fScaleStrings.ValueOnScaleComposite(valIndex, aAtt[varIndex]?.Scale));
                    lCell.Wr(": ");
                    lCell.Wr(Utils.FltToStr(lMarg[valIndex], Parameters.FltDecimals));
                }
            }
        }

        protected void WrFunctionProperties(RptSection aSection, DexiAttribute aAtt, DexiFunction aFunct = null)
        {
            WrFunctionCharacteristics(aSection, aAtt, aFunct);
            WrFunctionAllWeights(aSection, aAtt, aFunct);
            WrFunctionMarginals(aSection, aAtt, aFunct);
        }

        /// <summary>
        /// Writes one row per interval, whose input is the attribute's first input aAtt[0]. With
        /// FncEnteredOnly, intervals that were not entered are skipped, but the row numbers still
        /// count from the full interval list.
        /// </summary>
        protected void WrDiscretizeFunction(RptSection aSection, DexiAttribute aAtt, DexiFunction aFunct = null)
        {
            DiscretizeContext ctx;
            ctx = new DiscretizeContext();
            ctx.Owner = this;
            ctx.aAtt = aAtt;
            if (aFunct == null)
                aFunct = ctx.aAtt?.Funct;
            var tDiscFunct = (DexiDiscretizeFunction)aFunct;

            var lInpAtt = ctx.aAtt[0];
            var lTable = aSection.NewTable("Discretize function");
            AddDiscretizeColumns(ref ctx, lTable);
            WrDiscretizeHeader(ref ctx, lTable, lInpAtt);

            for (var i = 0; i <= tDiscFunct.IntervalCount - 1; i++)
            {
                var lShow = Parameters.FncEnteredOnly ? tDiscFunct.IntervalEntered[i] : true;
                if (lShow)
                {
                    var lRow = lTable.NewRow();
                    RptCell lCell;
                    if (Parameters.FncShowNumbers)
                    {
                        lCell = lRow.NewCell();
                        lCell.Wr(Utils.IntToStr(i + 1));
                        lCell.HIntAlign = RptAlign.Last;
                    }
                    var lBound = tDiscFunct.IntervalLowBound[i];
                    lCell = lRow.NewCell();
                    // An Up association on the low bound opens with "[" and any other with "(". On
                    // the high bound, Up closes with ")" and any other with "]". A low bound 0
                    // marked Up and a high bound 10 not marked Up give "[ 0 10 ]".
                    lCell.Wr(lBound.Association == DexiBoundAssociation.Up ? "[" : "(");
                    lCell = lRow.NewCell();
                    lCell.Wr(fScaleStrings.ValueOnScaleComposite(lBound.Bound, lInpAtt?.Scale));
                    lBound = tDiscFunct.IntervalHighBound[i];
                    lCell = lRow.NewCell();
                    lCell.Wr(fScaleStrings.ValueOnScaleComposite(lBound.Bound, lInpAtt?.Scale));
                    lCell = lRow.NewCell();
                    lCell.Wr(lBound.Association == DexiBoundAssociation.Up ? ")" : "]");
                    lCell = lRow.NewCell();
                    lCell.Wr(fScaleStrings.ValueOnScaleComposite(tDiscFunct.IntervalValue[i], ctx.aAtt?.Scale));
                }
            }
        }

        public bool Selected { get { return fSelected; } set { SetSelected(value); } }

        public RptReport Report { get { return fReport; } }

        public string ReportType { get { return GetReportType(); } }

        public bool NeedsRoot { get { return GetNeedsRoot(); } }

        public DexiReportParameters Parameters { get { return fParameters; } set { SetParameters(value); } }

        public DexiReportFormat Format { get { return fFormat; } set { SetFormat(value); } }

        public DexiChartParameters ChartParameters { get { return GetChartParameters(); } set { SetChartParameters(value); } }

        /// <summary>
        /// Null-safe read. The setter goes through SetTitle, which writes to fReport directly.
        /// </summary>
        public string Title { get { return fReport?.Title; } set { SetTitle(value); } }

        /// <summary>
        /// Null while the parameters are unset. This is why ReportHeader yields nothing during
        /// construction.
        /// </summary>
        public DexiModel Model { get { return Parameters?.Model; } }

        public string Software { get { return Format?.Software; } }

        public string FileName { get { return Format?.FileName; } }

        /// <summary>
        /// These three read fFormat without a null check. They rely on the constructor and
        /// SetFormat never leaving fFormat null.
        /// </summary>
        public RptFormatSettings FormatHead { get { return fFormat.FormatHead; } }

        public RptFormatSettings FormatSection { get { return fFormat.FormatSection; } }

        public RptFormatSettings FormatTableHead { get { return fFormat.FormatTableHead; } }

        /// <summary>
        /// Builds a report of the same type with new parameter, chart-parameter and format objects
        /// created from the current ones, and then copies the title. Selection and report contents
        /// are not carried over, so the copy starts selected and empty.
        /// </summary>
        public virtual DexiReport Copy()
        {
            DexiReport result;
            DexiReportParameters tParameters;
            DexiChartParameters tChartParams;
            DexiReportFormat tFormat;
            tParameters = new DexiReportParameters(fParameters);
            tChartParams = ChartParameters != null ? new DexiChartParameters(ChartParameters) : null;
            tFormat = new DexiReportFormat(fFormat, null);
            result = NewReport(ReportType, tParameters, tChartParams, tFormat);
            result.Title = Title;
            return result;
        }

        /// <summary>
        /// Adjusts the report to a new attribute list. A root that is missing from the list makes
        /// the call return false when NeedsRoot is true, and the selection is left untouched.
        /// Otherwise the root is cleared and the selected attributes are pruned, and their result
        /// is returned.
        /// </summary>
        public virtual bool AdaptToAttributes(DexiList<DexiAttribute> aAttList)
        {
            bool result;
            result = true;
            if (Parameters?.Root != null)
            {
                var tRoot = Parameters.Root;
                if (!aAttList.Contains(tRoot))
                {
                    if (NeedsRoot)
                        return false;
                    Parameters.Root = null;
                }
            }

            result = AdaptSelectedAttributes(aAttList);
            return result;
        }
        /// <summary>
        /// Called when model settings change, so that the parameters refresh whatever they take
        /// from those settings.
        /// </summary>
        public virtual void SettingsChanged()
        {
            // settings may have changed scale description options
            fParameters.UpdateFromSettings();
        }

        /// <summary>
        /// Only the parameters are registered as undoable. Format and title changes are not tracked
        /// through this list.
        /// </summary>
        public virtual void CollectUndoableObjects(System.Collections.Generic.List<DexiUtils.IUndoable> aList)
        {
            UndoUtils.Include(aList, fParameters);
        }

        /// <summary>
        /// Any DexiReport counts as equal in state, and any other object does not. No content is
        /// compared.
        /// </summary>
        public virtual bool EqualStateAs(DexiUtils.IUndoable aObj)
        {
            if (!(aObj is DexiReport))
                return false;
            bool result;
            result = true;
            return result;
        }

        /// <summary>
        /// The snapshot gets its own format object and the current title, but it shares the live
        /// chart parameters object with this report.
        /// </summary>
        public virtual DexiUtils.IUndoable GetUndoState()
        {
            DexiUtils.IUndoable result;
            // do not copy parameters --> this report dialog will modify them
            var report = NewReport(ReportType, fParameters, ChartParameters, new DexiReportFormat(fFormat, null));
            report.Title = Title;
            result = report as DexiUtils.IUndoable;
            return result;
        }

        /// <summary>
        /// Restores only the parameters reference. Title, format and selection remain as they are
        /// now. The cast throws if aState is not a DexiReport.
        /// </summary>
        public virtual void SetUndoState(DexiUtils.IUndoable aState)
        {
            DexiReport tState;
            tState = (DexiReport)aState;
            // do not copy parameters --> this report dialog will modify them
            fParameters = tState.Parameters;
        }

        /// <summary>
        /// Negative column codes stand for the description, scale and function columns, and
        /// ColBreak marks where BreakColumns splits a column list. PrepareColumns with aAltOnly
        /// drops all of these codes.
        /// </summary>
        public const int ColDescr = -1;
        public const int ColScale = -2;
        public const int ColFunct = -3;
        public const int ColBreak = Int32.MinValue;

        /// <summary>
        /// Chains to the main constructor with an empty title.
        /// </summary>
        public DexiReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null)
        : this("", aParameters, aFormat)
        {
        }

        /// <summary>
        /// The order of steps matters. fFormat must exist before NewReport and the Format getters
        /// run. fParameters must be set before Title and SetFormat, because both write
        /// Model.Modified. The last line needs a non-null aParameters. SetFormat(fFormat) reassigns
        /// the same object and flags the model as modified.
        /// </summary>
        public DexiReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null)
        {
            fSelected = true;
            fFormat = aFormat ?? new DexiReportFormat();
            fReport = NewReport();
            fParameters = aParameters;
            Title = aTitle;
            SetFormat(fFormat);
            fScaleStrings.MemDecimals = fParameters.MemDecimals;
        }

        /// <summary>
        /// Passed by reference through the static tabular writers. Owner gives access to
        /// Parameters, the formats and fScaleStrings. NumInfo and MultiLin are null whenever their
        /// extra columns are off.
        /// </summary>
        private struct TabularContext
        {
            public DexiReport Owner;
            public DexiAttribute aAtt;
            public TabNumericInfo NumInfo;
            public DexiMultilinearModel MultiLin;
            public RptSection aSection;
        }

        /// <summary>
        /// Holds the line being written and the indent prefix of the current decision-tree depth.
        /// WrDecisionTreeNode changes Indent while it recurses and restores it afterwards.
        /// </summary>
        private struct TreeContext
        {
            public RptLine lLine;
            public string Indent;
            public DexiTabularFunction aFunct;
        }

        /// <summary>
        /// Holds the current line and table of the bounds output, so WrBounds and StartLine can
        /// move through the section in turn.
        /// </summary>
        private struct BoundsContext
        {
            public RptLine lLine;
            public RptTable lTable;
            public DexiTabularFunction aFunct;
        }

        private struct PropertiesContext
        {
            public DexiReport Owner;
            public DexiAttribute aAtt;
        }

        private struct WeightsContext
        {
            public DexiAttribute aAtt;
            public DexiReport Owner;
        }

        private struct DiscretizeContext
        {
            public DexiReport Owner;
            public DexiAttribute aAtt;
        }

        /// <summary>
        /// Three columns that match, cell for cell, the rows written by WrScaleValues. No head row
        /// is added.
        /// </summary>
        private void AddScaleColumns(RptTable aTable)
        {
            aTable.AddColumn("Number");
            aTable.AddColumn("Value");
            aTable.AddColumn("Description");
        }

        /// <summary>
        /// One row per scale value, numbered from 1 and right-aligned. The description cell is
        /// always created, even when empty, so the columns stay aligned.
        /// </summary>
        private void WrScaleValues(RptTable aTable, DexiDiscreteScale aScale)
        {
            {
                var value = 0;
                for (value = 0; value <= aScale.Count - 1; ++value)
                {
                    var tRow = aTable.NewRow();
                    var tCell = tRow.NewCell();
                    tCell.Wr(Utils.IntToStr(value + 1));
                    tCell.HIntAlign = RptAlign.Last;
                    tCell = tRow.NewCell();
                    tCell.Wr(fScaleStrings.ValueOnScaleComposite(value, aScale));
                    tCell = tRow.NewCell();
                    if (!string.IsNullOrEmpty(aScale.Descriptions[value]))
                        tCell.Wr(aScale.Descriptions[value]);
                }

            }

        }

        /// <summary>
        /// Numeric values are shown only in the Elementary representation, and only when
        /// FncShowNumericValues is set. Otherwise the result is null and no numeric columns appear.
        /// </summary>
        private static TabNumericInfo MakeNumericInfo(ref TabularContext ctx, DexiTabularFunction aFunct)
        {
            TabNumericInfo result;
            result = (ctx.Owner.Parameters.FncShowNumericValues && ctx.Owner.Parameters.Representation == DexiRptFunctionRepresentation.Elementary)
                ? new TabNumericInfo(aFunct)
                : null;
            return result;
        }

        /// <summary>
        /// All three conditions must hold: the Elementary representation, FncShowDerivatives set,
        /// and a function that accepts a multilinear model. Otherwise the result is null and no
        /// derivative columns appear.
        /// </summary>
        private static DexiMultilinearModel MakeMultilinearModel(ref TabularContext ctx, DexiTabularFunction aFunct)
        {
            DexiMultilinearModel result;
            result = ((ctx.Owner.Parameters.Representation == DexiRptFunctionRepresentation.Elementary) && ctx.Owner.Parameters.FncShowDerivatives && aFunct.CanUseMultilinear())
                ? new DexiMultilinearModel(aFunct)
                : null;
            return result;
        }

        /// <summary>
        /// The column order is number, inputs, value, Linear, QQ1, QQ2, then derivatives.
        /// WrTabularHeader and WrElementaryRules must add their cells in the same order.
        /// </summary>
        private static void AddTabularColumns(ref TabularContext ctx, RptTable aTable)
        {
            if (ctx.Owner.Parameters.FncShowNumbers)
                aTable.AddColumn("Number");
            {
                var aIndex = 0;
                for (aIndex = 0; aIndex <= ctx.aAtt.InpCount - 1; ++aIndex)
                    aTable.AddColumn($"Input {aIndex}");
            }

            aTable.AddColumn("Value");
            if (ctx.NumInfo != null)
            {
                if (ctx.NumInfo.Linear)
                    aTable.AddColumn("Linear");
                if (ctx.NumInfo.QQ1)
                    aTable.AddColumn("QQ1");
                if (ctx.NumInfo.QQ2)
                    aTable.AddColumn("QQ2");
            }

            if (ctx.MultiLin != null)
            {
                {
                    var aIndex = 0;
                    for (aIndex = 0; aIndex <= ctx.aAtt.InpCount - 1; ++aIndex)
                        aTable.AddColumn($"d{aIndex}");
                }

            }
        }

        /// <summary>
        /// Each enabled numeric column gets exactly one cell per row, and the cell is left empty
        /// when the rule is undefined, so the columns stay aligned. Linear uses the regression of
        /// QQModel, QQ1 evaluates QQModel, and QQ2 evaluates QQ2Model. NaN entries are removed
        /// before formatting.
        /// </summary>
        private static void WrNumericValues(ref TabularContext ctx, DexiTabularFunction aFunct, int aRule, RptRow aRow)
        {
            int[] lArgs;
            double lReg;
            RptCell lCell;
            double[] lEval;
            lArgs = aFunct.ArgValues[aRule];
            if (ctx.NumInfo.Linear)
            {
                if (aFunct.RuleDefined[aRule])
                {
                    lReg = ctx.NumInfo.QQModel.Regression(lArgs);
                    lCell = aRow.NewCell();
                    lCell.Wr(Utils.FltToStr(lReg, ctx.Owner.Parameters.FltDecimals));
                    lCell.HIntAlign = RptAlign.Last;
                }
                else
                    aRow.NewCell();
            }

            if (ctx.NumInfo.QQ1)
            {
                if (aFunct.RuleDefined[aRule])
                {
                    lEval = ctx.NumInfo.QQModel.Evaluate(lArgs);
                    lEval = Utils.RemoveNaN(lEval);
                    lCell = aRow.NewCell();
                    lCell.Wr(Utils.FltArrayToStr(lEval, ctx.Owner.Parameters.FltDecimals));
                    lCell.HIntAlign = RptAlign.Last;
                }
                else
                    aRow.NewCell();
            }

            if (ctx.NumInfo.QQ2)
            {
                if (aFunct.RuleDefined[aRule])
                {
                    lEval = ctx.NumInfo.QQ2Model.Evaluate(lArgs);
                    lEval = Utils.RemoveNaN(lEval);
                    lCell = aRow.NewCell();
                    lCell.Wr(Utils.FltArrayToStr(lEval, ctx.Owner.Parameters.FltDecimals));
                    lCell.HIntAlign = RptAlign.Last;
                }
                else
                    aRow.NewCell();
            }
        }

        /// <summary>
        /// The rule's integer argument values are converted to doubles for the multilinear model.
        /// Each derivative gets its own right-aligned cell, always with two decimals rather than
        /// FltDecimals.
        /// </summary>
        private static void WrDerivatives(ref TabularContext ctx, DexiTabularFunction aFunct, int aRule, RptRow aRow)
        {
            int[] lArgs;
            double[] lValues;
            double[] lDer;
            RptCell lCell;
            lArgs = aFunct.ArgValues[aRule];
            lValues = Utils.IntToFltArray(lArgs);
            lDer = ctx.MultiLin.Derivatives(lValues);
            {
                var i = default(int);
                for (i = 0; i <= (lDer?.Length ?? 0) - 1; ++i)
                {
                    double lVal;
                    lVal = lDer[i];
                    lCell = aRow.NewCell();
                    lCell.Wr(Utils.FltToStr(lVal, 2));
                    lCell.HIntAlign = RptAlign.Last;
                }

            }

        }

        /// <summary>
        /// Writes one row per rule, or only entered rules when FncEnteredOnly is set. Numbers keep
        /// the rule's own index, so filtering leaves gaps: rules 1 and 3 entered show as 1 and 3.
        /// Entered rules are numbered in bold.
        /// </summary>
        private static void WrElementaryRules(ref TabularContext ctx, RptTable aTable, DexiTabularFunction aFunct)
        {
            RptRow lRow;
            RptCell lCell;
            {
                var ruleIndex = 0;
                for (ruleIndex = 0; ruleIndex <= aFunct.Count - 1; ++ruleIndex)
                    if ((!ctx.Owner.Parameters.FncEnteredOnly) || aFunct.RuleEntered[ruleIndex])
                    {
                        lRow = aTable.NewRow();
                        if (ctx.Owner.Parameters.FncShowNumbers)
                        {
                            lCell = lRow.NewCell();
                            lCell.Wr(Utils.IntToStr(ruleIndex + 1), aFunct.RuleEntered[ruleIndex] ? RptFormatSettings.BoldFormat : null);
                            lCell.HIntAlign = RptAlign.Last;
                        }

                        {
                            var inpIndex = 0;
                            for (inpIndex = 0; inpIndex <= ctx.aAtt.InpCount - 1; ++inpIndex)
                            {
                                lCell = lRow.NewCell();
                                lCell.Wr(ctx.Owner.fScaleStrings.ValueOnScaleComposite(aFunct[inpIndex, ruleIndex], ctx.aAtt[inpIndex]?.Scale));
                            }

                        }

                        lCell = lRow.NewCell();
                        lCell.Wr(ctx.Owner.fScaleStrings.ValueOnScaleComposite(aFunct.RuleValue[ruleIndex], ctx.aAtt?.Scale));
                        if (ctx.NumInfo != null)
                            WrNumericValues(ref ctx, aFunct, ruleIndex, lRow);
                        if (ctx.MultiLin != null)
                            WrDerivatives(ref ctx, aFunct, ruleIndex, lRow);
                    }

            }

        }

        /// <summary>
        /// Groups the rules by output value, from value 0 up to the last value of the attribute's
        /// scale. Each row shows, for every input, the interval from the rule's Low to High.
        /// Numbering runs on across groups, and the last row of each group draws a rule. For
        /// example, groups of 2 and 3 rules are numbered 1 to 5, with rules drawn under rows 2 and
        /// 5.
        /// </summary>
        private static void WrComplexRules(ref TabularContext ctx, RptTable aTable, DexiTabularFunction aFunct)
        {
            int numRows;
            numRows = 0;
            {
                var level = 0;
                for (level = 0; level <= ctx.aAtt.Scale.Count - 1; ++level)
                {
                    var lCompositeRules = aFunct.ComplexRules(level, !ctx.Owner.Parameters.FncEnteredOnly);
                    {
                        var i = 0;
                        for (i = 0; i <= lCompositeRules.Count - 1; ++i)
                        {
                            ++numRows;
                            var lRow = aTable.NewRow();
                            if (i == lCompositeRules.Count - 1)
                                lRow.Liner(1);
                            RptCell lCell;
                            if (ctx.Owner.Parameters.FncShowNumbers)
                            {
                                lCell = lRow.NewCell();
                                lCell.Wr(Utils.IntToStr(numRows), RptFormatSettings.BoldFormat);
                            }

                            var lRule = lCompositeRules[i];
                            {
                                var input = 0;
                                for (input = 0; input <= ctx.aAtt.InpCount - 1; ++input)
                                {
                                    var lInterval = new DexiIntInterval(lRule.Low[input], lRule.High[input]);
                                    lCell = lRow.NewCell();
                                    lCell.Wr(ctx.Owner.fScaleStrings.ValueOnScaleComposite(lInterval, ctx.aAtt[input]?.Scale));
                                }

                            }

                            lCell = lRow.NewCell();
                            lCell.Wr(ctx.Owner.fScaleStrings.ValueOnScaleComposite(level, ctx.aAtt?.Scale));
                            if (i == lCompositeRules.Count - 1)
                                lRow.EndLiner();
                        }

                    }

                }

            }

        }

        /// <summary>
        /// The tree is grown with information gain as the split measure. The first line is started
        /// before the recursion, so the root's output name opens it.
        /// </summary>
        private static void WrDecisionTree(ref TabularContext ctx, DexiTabularFunction aFunct)
        {
            TreeContext tree;
            DecisionTree lTree;
            tree = new TreeContext();
            tree.aFunct = aFunct;
            lTree = new DecisionTree(tree.aFunct, SplitMeasure.InfGain);
            StartLine(ref ctx, ref tree);
            WrDecisionTreeNode(ref ctx, ref tree, lTree.Root, 0);
        }

        /// <summary>
        /// Starts a new line in the section and makes it the one later writes go to. The
        /// BoundsContext overload below does the same for bounds.
        /// </summary>
        private static void StartLine(ref TabularContext ctx, ref TreeContext tree)
        {
            tree.lLine = ctx.aSection.NewLine();
        }

        private static void StartLine(ref TabularContext ctx, ref BoundsContext bounds)
        {
            bounds.lLine = ctx.aSection.NewLine();
        }

        /// <summary>
        /// Writes the lower-bound block, then the upper-bound block, each skipped when it is empty,
        /// and ends with a fresh line. The all-rules flag follows FncEnteredOnly.
        /// </summary>
        private static void WrFunctionBounds(ref TabularContext ctx, DexiTabularFunction aFunct)
        {
            BoundsContext bounds;
            bool lAll;
            int[][] lLowerBounds;
            int[][] lUpperBounds;
            bounds = new BoundsContext();
            bounds.aFunct = aFunct;
            lAll = !ctx.Owner.Parameters.FncEnteredOnly;
            lLowerBounds = bounds.aFunct.LowerBoundRules(lAll);
            lUpperBounds = bounds.aFunct.UpperBoundRules(lAll);
            WrBounds(ref ctx, ref bounds, lLowerBounds, "Lower bounds");
            WrBounds(ref ctx, ref bounds, lUpperBounds, "Upper bounds");
            StartLine(ref ctx, ref bounds);
        }

        /// <summary>
        /// Same layout as the elementary table, but without numeric or derivative columns.
        /// </summary>
        private static void AddBoundsColumns(ref TabularContext ctx, ref BoundsContext bounds, RptTable aTable)
        {
            if (ctx.Owner.Parameters.FncShowNumbers)
                aTable.AddColumn("Number");
            for (var aIndex = 0; aIndex <= ctx.aAtt.InpCount - 1; ++aIndex)
                aTable.AddColumn($"Input {aIndex}");
            aTable.AddColumn("Value");
        }

        /// <summary>
        /// The head row leaves the number cell empty, names each input and the output in the head
        /// format, and draws a rule under itself.
        /// </summary>
        private static void WrBoundsHeader(ref TabularContext ctx, ref BoundsContext bounds, RptTable aTable)
        {
            var lRow = aTable.NewRow();
            lRow.Liner(1);
            if (ctx.Owner.Parameters.FncShowNumbers)
                lRow.NewCell();
            for (var aIndex = 0; aIndex <= ctx.aAtt.InpCount - 1; ++aIndex)
            {
                var lCell = lRow.NewCell();
                lCell.Wr(ctx.aAtt[aIndex]?.Name, ctx.Owner.FormatTableHead);
            }

            var lValCell = lRow.NewCell();
            lValCell.Wr(ctx.aAtt?.Name, ctx.Owner.FormatTableHead);
            lRow.EndLiner();
        }

        /// <summary>
        /// One row for the rule at aRuleIndex. Its number keeps the rule's own index and is bold
        /// when the rule was entered. aLine draws a rule under the row to close a group.
        /// </summary>
        private static void WrBoundsRule(ref TabularContext ctx, ref BoundsContext bounds, RptTable aTable, DexiTabularFunction aFunct, int aRuleIndex, bool aLine = false)
        {
            var lRow = aTable.NewRow();
            if (aLine)
                lRow.Liner(1);
            RptCell lCell;
            if (ctx.Owner.Parameters.FncShowNumbers)
            {
                lCell = lRow.NewCell();
                lCell.Wr(Utils.IntToStr(aRuleIndex + 1), aFunct.RuleEntered[aRuleIndex] ? RptFormatSettings.BoldFormat : null);
                lCell.HIntAlign = RptAlign.Last;
            }

            {
                var inpIndex = 0;
                for (inpIndex = 0; inpIndex <= ctx.aAtt.InpCount - 1; ++inpIndex)
                {
                    lCell = lRow.NewCell();
                    lCell.Wr(ctx.Owner.fScaleStrings.ValueOnScaleComposite(aFunct[inpIndex, aRuleIndex], ctx.aAtt[inpIndex]?.Scale));
                }

            }

            lCell = lRow.NewCell();
            lCell.Wr(ctx.Owner.fScaleStrings.ValueOnScaleComposite(aFunct.RuleValue[aRuleIndex], ctx.aAtt?.Scale));
            if (aLine)
                lRow.EndLiner();
        }

        /// <summary>
        /// lBounds holds groups of rule indexes. Each non-empty group is written in order, and its
        /// last row draws a rule. For example, groups [4, 7] and [2] give rows 5, 8 (ruled) and 3
        /// (ruled). The output is the heading on one line, an empty line, the table, then a closing
        /// line.
        /// </summary>
        private static void WrBounds(ref TabularContext ctx, ref BoundsContext bounds, int[][] lBounds, string lHead)
        {
            if ((lBounds == null) || (lBounds.Length == 0))
                return;
            StartLine(ref ctx, ref bounds);
            bounds.lLine.Wr(lHead);
            StartLine(ref ctx, ref bounds);
            bounds.lTable = ctx.aSection.NewTable(lHead);
            AddBoundsColumns(ref ctx, ref bounds, bounds.lTable);
            WrBoundsHeader(ref ctx, ref bounds, bounds.lTable);
            {
                var i = 0;
                for (i = 0; i <= lBounds.Length - 1; ++i)
                {
                    var lRules = lBounds[i];
                    var lCount = lRules?.Length ?? 0;
                    if (lCount > 0)
                    {
                        {
                            var varIndex = 0;
                            for (varIndex = 0; varIndex <= lCount - 1; ++varIndex)
                            {
                                WrBoundsRule(ref ctx, ref bounds, bounds.lTable, bounds.aFunct, lRules[varIndex], varIndex == lCount - 1);
                            }
                        }

                    }
                }

            }

            StartLine(ref ctx, ref bounds);
        }

        private static void AddPropertyColumns(ref PropertiesContext ctx, RptTable aTable)
        {
            aTable.AddColumn("Property");
            aTable.AddColumn("Value");
        }

        private static void WrPropertyHeader(ref PropertiesContext ctx, RptTable aTable)
        {
            var lRow = aTable.NewRow();
            lRow.Liner(1);
            lRow.NewCell().Wr("Property", ctx.Owner.FormatTableHead);
            var lCell = lRow.NewCell();
            lCell.Wr("Value", ctx.Owner.FormatTableHead);
            lCell.HIntAlign = RptAlign.Last;
            lRow.EndLiner();
        }

        /// <summary>
        /// With aLast, the row draws a rule under itself and closes the table.
        /// </summary>
        private static void WrProperty(ref PropertiesContext ctx, RptTable aTable, string aProperty, string aValue, bool aLast = false)
        {
            var lRow = aTable.NewRow();
            if (aLast)
                lRow.Liner(1);
            var lCell = lRow.NewCell();
            lCell.Wr(aProperty);
            lCell = lRow.NewCell();
            lCell.Wr(aValue);
            lCell.HIntAlign = RptAlign.Last;
            if (aLast)
                lRow.EndLiner();
        }

        /// <summary>
        /// Checks every input pair i&lt;j. The result is "Yes" only when every pair is symmetric;
        /// otherwise it lists the symmetric pairs joined by ";", or says "No" if there are none.
        /// With three inputs where only the first two are symmetric, the result is "A-B" for inputs
        /// named A and B. With fewer than two inputs there are no pairs, so the result is "Yes".
        /// </summary>
        private static string SymmetryText(ref PropertiesContext ctx, DexiTabularFunction aFunct)
        {
            string result;
            bool lSymAll;
            System.Collections.Generic.List<string> tSym;
            lSymAll = true;
            tSym = new System.Collections.Generic.List<string>();
            {
                var varIndex = 0;
                for (varIndex = 0; varIndex <= aFunct.ArgCount - 2; ++varIndex)
                {
                    var i = 0;
                    for (i = varIndex + 1; i <= aFunct.ArgCount - 1; ++i)
                        if (aFunct.ArgIsSymmetricWith(varIndex, i))
                        {
                            var tSymName = $"{ctx.aAtt[varIndex]?.Name}-{ctx.aAtt[i]?.Name}";
                            tSym.Add(tSymName);
                        }
                        else
                            lSymAll = false;
                }

            }

            result = lSymAll ? "Yes" : (tSym.Count != 0 ? string.Join(";", tSym) : "No");
            return result;
        }

        /// <summary>
        /// A label column followed by one column per input, matching WrWeightsHeader and
        /// WrFunctionWeights.
        /// </summary>
        private static void AddWeightsColumns(ref WeightsContext ctx, RptTable aTable)
        {
            aTable.AddColumn("Weights");
            {
                var aIndex = 0;
                for (aIndex = 0; aIndex <= ctx.aAtt.InpCount - 1; ++aIndex)
                    aTable.AddColumn($"Input {aIndex}");
            }

        }

        private static void WrWeightsHeader(ref WeightsContext ctx, RptTable aTable)
        {
            var lRow = aTable.NewRow();
            lRow.Liner(1);
            lRow.NewCell().Wr(ctx.Owner.Parameters.FncEnteredOnly ? "Weights (entered rules)" : "Weights (all rules)", ctx.Owner.FormatTableHead);
            {
                var aIndex = 0;
                for (aIndex = 0; aIndex <= ctx.aAtt.InpCount - 1; ++aIndex)
                {
                    var lCell = lRow.NewCell();
                    lCell.Wr(ctx.aAtt[aIndex]?.Name, ctx.Owner.FormatTableHead);
                }

            }

            lRow.EndLiner();
        }

        /// <summary>
        /// Writes one row of weights, one cell per input. The row is skipped unless the array has
        /// exactly one entry per input, and a null array counts as length zero. The weights are
        /// passed to Values.NormSum with 100 before they are printed with WeiDecimals.
        /// </summary>
        private static void WrFunctionWeights(ref WeightsContext ctx, RptTable aTable, string aWeiType, double[] aWeights, bool aLast = false)
        {
            if ((aWeights?.Length ?? 0) != ctx.aAtt.InpCount)
                return;
            Values.NormSum(ref aWeights, 100d);
            var lRow = aTable.NewRow();
            if (aLast)
                lRow.Liner(1);
            RptCell lCell;
            lCell = lRow.NewCell();
            lCell.Wr(aWeiType);
            {
                var i = 0;
                for (i = 0; i <= (aWeights?.Length ?? 0) - 1; ++i)
                {
                    lCell = lRow.NewCell();
                    lCell.Wr(Utils.FltToStr(aWeights[i], ctx.Owner.Parameters.WeiDecimals));
                    lCell.HIntAlign = RptAlign.Last;
                }

            }

            if (aLast)
                lRow.EndLiner();
        }

        /// <summary>
        /// The two unnamed columns hold the opening and closing brackets around the From and To
        /// bounds.
        /// </summary>
        private static void AddDiscretizeColumns(ref DiscretizeContext ctx, RptTable aTable)
        {
            if (ctx.Owner.Parameters.FncShowNumbers)
                aTable.AddColumn("Number");
            aTable.AddColumn("");
            aTable.AddColumn("From");
            aTable.AddColumn("To");
            aTable.AddColumn("");
            aTable.AddColumn("Value");
        }

        /// <summary>
        /// The input's name heads the From column and the output's name heads the Value column.
        /// Every other head cell is left empty.
        /// </summary>
        private static void WrDiscretizeHeader(ref DiscretizeContext ctx, RptTable aTable, DexiAttribute aInpAtt)
        {
            var lRow = aTable.NewRow();
            lRow.Liner(1);
            if (ctx.Owner.Parameters.FncShowNumbers)
                lRow.NewCell();
            lRow.NewCell();
            var lCell = lRow.NewCell();
            lCell.Wr(aInpAtt?.Name, ctx.Owner.FormatTableHead);
            lRow.NewCell();
            lRow.NewCell();
            lCell = lRow.NewCell();
            lCell.Wr(ctx.aAtt?.Name, ctx.Owner.FormatTableHead);
            lRow.EndLiner();
        }

        /// <summary>
        /// Appends the slice from aFrom to aTo only when it is non-empty, then moves aFrom to aNext
        /// in either case. This is how consecutive breaks produce no empty chunk.
        /// </summary>
        private static void AddColumnRange(ref ColumnsContext ctx, ref int aFrom, int aTo, int aNext, System.Collections.Generic.List<int[]> aList)
        {
            int[] tColumns;
            if (aFrom <= aTo)
            {
                tColumns = Utils.CopyIntArray(ctx.aColumns, aFrom, aTo - aFrom + 1);
                aList.Add(tColumns);
            }

            aFrom = aNext;
        }

        /// <summary>
        /// Splits a column list into chunks at ColBreak markers and at aMaxColumns entries. The
        /// markers themselves are dropped, and aMaxColumns of zero or less means no width limit.
        /// For example, [0, 1, ColBreak, 2, 3, 4] with a maximum of 2 gives [0, 1], [2, 3] and [4].
        /// An empty or null input gives an empty list.
        /// </summary>
        public static System.Collections.Generic.List<int[]> BreakColumns(int[] aColumns, int aMaxColumns)
        {
            ColumnsContext ctx;
            System.Collections.Generic.List<int[]> result;
            int lFrom, lTo;
            ctx = new ColumnsContext();
            ctx.aColumns = aColumns;
            result = new System.Collections.Generic.List<int[]>();
            if ((ctx.aColumns?.Length ?? 0) == 0)
                return result;
            if (aMaxColumns <= 0)
                aMaxColumns = Int32.MaxValue;
            lFrom = 0;
            for (lTo = 0; lFrom <= ctx.aColumns.Length - 1; lTo++)
            {
                var lLength = lTo - lFrom + 1;
                // The loop lets lTo run one step past the end so that this branch can flush the
                // last chunk.
                if (lTo > ctx.aColumns.Length - 1)
                    AddColumnRange(ref ctx, ref lFrom, lTo - 1, lTo, result);
                else if (ctx.aColumns[lTo] == ColBreak)
                    AddColumnRange(ref ctx, ref lFrom, lTo - 1, lTo + 1, result);
                else if (lLength >= aMaxColumns)
                    AddColumnRange(ref ctx, ref lFrom, lTo, lTo + 1, result);
            }

            return result;
        }

        /// <summary>
        /// The page header: software, model file name and page number over a rule; null when the
        /// model settings do not ask for one (or the report has no model yet).
        /// </summary>
        public RptGroup ReportHeader()
        {
            // Comparing with true treats a null from a missing model or missing settings the same
            // as false.
            if (Model?.Settings?.UseReportHeader != true)
                return null;
            var lHeader = new RptVerticalGroup(null);
            var lLine = lHeader.NewLine();
            lLine.Liner(1);
            lLine.Wr(Software, FormatHead);
            lLine.Fill(RptDirection.Horizontal);
            lLine.Wr(" " + FileName + " ");
            lLine.Fill(RptDirection.Horizontal);
            lLine.Wr("Page ");
            lLine.Macro(RptMacro.PageKey);
            lLine.Wr("/");
            lLine.Macro(RptMacro.PagesKey);
            lLine.EndLiner();
            lHeader.NewLine();
            return lHeader;
        }

        /// <summary>
        /// One line "aObjectIntro: name", the name in aFormat (bold by default); nothing when the
        /// object has no name.
        /// </summary>
        protected void WrName(RptSection aSection, DexiObject aObj, string aObjectIntro = null, RptFormatSettings aFormat = null)
        {
            if (string.IsNullOrEmpty(aObj?.Name))
                return;
            var lLine = aSection.NewLine();
            if (!string.IsNullOrEmpty(aObjectIntro))
                lLine.Wr(aObjectIntro + ": ");
            lLine.Wr(aObj.Name, aFormat ?? RptFormatSettings.BoldFormat);
        }

        /// <summary>
        /// The head row of the tabular function, cell for cell as AddTabularColumns.
        /// </summary>
        private static void WrTabularHeader(ref TabularContext ctx, RptTable aTable)
        {
            var lRow = aTable.NewRow();
            lRow.Liner(1);
            if (ctx.Owner.Parameters.FncShowNumbers)
                lRow.NewCell();
            for (var i = 0; i < ctx.aAtt.InpCount; i++)
                lRow.NewCell().Wr(ctx.aAtt[i]?.Name, ctx.Owner.FormatTableHead);
            lRow.NewCell().Wr(ctx.aAtt?.Name, ctx.Owner.FormatTableHead);
            if (ctx.NumInfo != null)
            {
                if (ctx.NumInfo.Linear)
                    lRow.NewCell().Wr("Linear", ctx.Owner.FormatTableHead);
                if (ctx.NumInfo.QQ1)
                    lRow.NewCell().Wr("QQ1", ctx.Owner.FormatTableHead);
                if (ctx.NumInfo.QQ2)
                    lRow.NewCell().Wr("QQ2", ctx.Owner.FormatTableHead);
            }
            // Adds one head cell per derivative, over the d columns that AddTabularColumns adds
            // when MultiLin is present.
            if (ctx.MultiLin != null)
                for (var i = 0; i < ctx.aAtt.InpCount; i++)
                    lRow.NewCell().Wr($"d{i + 1}", ctx.Owner.FormatTableHead);
            lRow.EndLiner();
        }

        /// <summary>
        /// A row of the inputs' weights in percent, under the head row; normalized or plain as
        /// Parameters.UseNormalizedWeights says.
        /// </summary>
        private static void WrTabularWeights(ref TabularContext ctx, RptTable aTable, DexiTabularFunction aFunct)
        {
            // Weights are computed from all rules or only entered ones, as FncEnteredOnly says.
            // The row fills only the number cell and the input cells, leaving the value and later
            // columns without cells.
            aFunct.CalcActualWeights(!ctx.Owner.Parameters.FncEnteredOnly);
            var lWeights = ctx.Owner.Parameters.UseNormalizedWeights ? aFunct.NormActualWeights : aFunct.ActualWeights;
            var lRow = aTable.NewRow();
            if (ctx.Owner.Parameters.FncShowNumbers)
                lRow.NewCell();
            for (var i = 0; i < ctx.aAtt.InpCount; i++)
            {
                var lCell = lRow.NewCell();
                lCell.Wr(Utils.FltToStr(lWeights[i], ctx.Owner.Parameters.WeiDecimals) + "%");
                lCell.HIntAlign = RptAlign.Last;
            }
        }

        /// <summary>
        /// A property table of the function: size, entered and defined parts, status, value
        /// distribution and, for tables, the symmetric input pairs.
        /// </summary>
        protected void WrFunctionCharacteristics(RptSection aSection, DexiAttribute aAtt, DexiFunction aFunct = null)
        {
            PropertiesContext ctx;
            ctx = new PropertiesContext();
            ctx.Owner = this;
            ctx.aAtt = aAtt;
            // Unlike WrFunction, this path never checks for a null function, so aFunct or
            // aAtt.Funct must be set.
            if (aFunct == null)
                aFunct = aAtt.Funct;
            aSection.NewLine();
            var lSect = aSection.NewSection("Characteristics", Model.Settings.SectionBreak);
            var lTable = lSect.NewTable("Characteristics");
            AddPropertyColumns(ref ctx, lTable);
            WrPropertyHeader(ref ctx, lTable);
            WrProperty(ref ctx, lTable, "Entered/all", aFunct.ItemRatio);
            WrProperty(ref ctx, lTable, "Defined", Utils.FltToStr(100 * aFunct.Defined, Parameters.DefDetDecimals) + "%");
            WrProperty(ref ctx, lTable, "Determined", Utils.FltToStr(100 * aFunct.Determined, Parameters.DefDetDecimals) + "%");
            WrProperty(ref ctx, lTable, "Status", aFunct.FunctStatus);
            var lTabFunct = aFunct as DexiTabularFunction;
            // The Values row closes the table only for non-tabular functions. For a tabular
            // function, the Symmetric row is written last and draws the closing rule.
            WrProperty(ref ctx, lTable, "Values", aFunct.FunctClassDistr, lTabFunct == null);
            if (lTabFunct != null)
                WrProperty(ref ctx, lTable, "Symmetric", SymmetryText(ref ctx, lTabFunct), true);
        }

        /// <summary>
        /// Writes aNode into the current line (the output name on the first, a leaf's value after
        /// "input = value" on the others), then one line per child, indented as a tree.
        /// </summary>
        private static void WrDecisionTreeNode(ref TabularContext ctx, ref TreeContext tree, DecisionTreeNode aNode, int aLevel)
        {
            // Each child line gets the current prefix plus "+" for the last child or "*" for the
            // others, and that child's descendants extend the prefix with "." or "|". For example,
            // an output splitting on A into a leaf "low" and a node "high" that splits on B gives
            // "* A = low: value", then "+ A = high", then lines prefixed ".*" and ".+". Indent is
            // restored after the loop so the parent's siblings keep their own prefix.
            if (aLevel == 0)
                tree.lLine.Wr(ctx.aAtt?.Name, ctx.Owner.AttFormat(ctx.aAtt));
            if (aNode.IsLeaf)
            {
                tree.lLine.Wr(": ");
                tree.lLine.Wr(ctx.Owner.fScaleStrings.ValueOnScaleComposite(aNode.Value, ctx.aAtt?.Scale));
                return;
            }
            var lIndent = tree.Indent ?? "";
            var lInput = ctx.aAtt[aNode.Arg];
            for (var i = 0; i < aNode.Children.Count; i++)
            {
                var lChild = aNode.Children[i];
                var lLast = i == aNode.Children.Count - 1;
                StartLine(ref ctx, ref tree);
                tree.lLine.Tree(lIndent + (lLast ? "+" : "*"));
                tree.lLine.Wr(lInput?.Name + " = ");
                tree.lLine.Wr(ctx.Owner.fScaleStrings.ValueOnScaleComposite(lChild.ArgValue, lInput?.Scale));
                tree.Indent = lIndent + (lLast ? "." : "|");
                WrDecisionTreeNode(ref ctx, ref tree, lChild, aLevel + 1);
            }
            tree.Indent = lIndent;
        }

        /// <summary>
        /// Carries the column list being split, so AddColumnRange can slice it.
        /// </summary>
        private struct ColumnsContext
        {
            public int[] aColumns;
        }
    }

}
