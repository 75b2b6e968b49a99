/*
 * Shows a rotatable 3-D chart of a tabular decision function next to a panel of dimension rows and
 * overlay check boxes. SetForm stores the model, attribute and function, creates fresh chart
 * parameters and the four overlay boxes, then builds the rows (UpdateDims) and renders
 * (UpdateChart). Row clicks, arrow clicks, overlay boxes and mouse drags all edit the one shared
 * Parameters object and then redraw. The chart is rendered into an offscreen bitmap sized to the
 * panel, and the Paint handler only copies that bitmap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DexiLibrary;

namespace DexiWin {
  /// <summary>
  /// The 3-D chart of a decision table (DexiFunct3DChart). On the left, a CtrlDimItem row per
  /// dimension: the output (its arrow reverses the vertical axis), each input (checked: one of
  /// the two charted inputs, argument 1 left and 2 right, its arrow reverses that axis) and,
  /// under each input that is not charted, its values (the radio button fixes the value the
  /// chart is drawn at); below them the overlays. Dragging the chart rotates it, a double click
  /// resets the rotation.
  /// </summary>
  public class CtrlFormFunctChart : UserControl {
    /// <summary>
    /// Shared formatter that turns an input value into the composite text shown on each fixed-value
    /// row.
    /// </summary>
    private static readonly DexiScaleStrings fStrings = new DexiScaleStrings(false, ValueStringType.Text, -1);
    private Panel PanelDims;
    private Panel PanelChart;
    private CheckBox ChkLinear, ChkMultilinear, ChkQQ, ChkQQ2;
    /// <summary>
    /// The last rendered chart; UpdateChart replaces it and disposes the previous one, and Dispose
    /// releases the last one.
    /// </summary>
    private Bitmap fBitmap;
    /// <summary>
    /// Position of the last mouse down or move; each drag step is measured from it.
    /// </summary>
    private Point fMouse;

    public CtrlFormFunctChart() {
      PanelChart = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
      // Paint only copies the bitmap; it stays null until UpdateChart has run with a function and
      // a panel of non-zero size.
      PanelChart.Paint += (s, e) => { if (fBitmap != null) e.Graphics.DrawImage(fBitmap, 0, 0); };
      // Redraws at the new size; before SetForm, Funct is null and UpdateChart returns at once.
      PanelChart.Resize += (s, e) => UpdateChart();
      PanelChart.MouseDown += (s, e) => fMouse = e.Location;
      PanelChart.MouseMove += PanelChart_MouseMove;
      PanelChart.DoubleClick += (s, e) => {
        if (Parameters == null)
          return;
        // Only the rotation is reset; reversals, charted inputs and overlays stay as they are.
        Parameters.HorizontalRotation = Map3to2D.DefHorizontal;
        Parameters.VerticalRotation = Map3to2D.DefVertical;
        UpdateChart();
      };
      // PanelChart is added first, so as the top of the z-order it is docked last and fills
      // whatever the 220-pixel left panel leaves.
      PanelDims = new Panel { Dock = DockStyle.Left, Width = 220, AutoScroll = true, BorderStyle = BorderStyle.FixedSingle };
      Controls.Add(PanelChart);
      Controls.Add(PanelDims);
    }

    public DexiModel Model { get; private set; }
    public DexiAttribute Attribute { get; private set; }
    public DexiTabularFunction Funct { get; private set; }
    public DexiFunct3DChartParameters Parameters { get; private set; }

    public void SetForm(DexiModel aModel, DexiAttribute aAttribute, DexiTabularFunction aFunct) {
      Model = aModel;
      Attribute = aAttribute;
      Funct = aFunct;
      // A new parameter object on every SetForm, so rotation, reversals and overlay flags start
      // from the function's defaults; the overlay boxes are recreated too.
      Parameters = new DexiFunct3DChartParameters(aFunct);
      // The linear, QQ and QQ2 overlays are enabled only when the function can use weights, the
      // multilinear one only when it can use multilinear interpolation.
      ChkLinear = Overlay("Linear approximation", aFunct.CanUseWeights(), v => Parameters.OverlayLinear = v);
      ChkMultilinear = Overlay("Multilinear interpolation", aFunct.CanUseMultilinear(), v => Parameters.OverlayMultilinear = v);
      ChkQQ = Overlay("QQ", aFunct.CanUseWeights(), v => Parameters.OverlayQQ = v);
      ChkQQ2 = Overlay("QQ2", aFunct.CanUseWeights(), v => Parameters.OverlayQQ2 = v);
      UpdateDims();
      UpdateChart();
    }

    /// <summary>
    /// Creates an unchecked box whose change handler passes its new state to aSet and redraws the
    /// chart.
    /// </summary>
    private CheckBox Overlay(string aText, bool aEnabled, Action<bool> aSet) {
      var lResult = new CheckBox { Text = aText, Enabled = aEnabled, AutoSize = true };
      lResult.CheckedChanged += (s, e) => { aSet(lResult.Checked); UpdateChart(); };
      return lResult;
    }

    /// <summary>Rebuilds the dimension rows from Parameters.</summary>
    public void UpdateDims() {
      PanelDims.SuspendLayout();
      try {
        // The controls are copied out before Clear because the collection changes; the overlay
        // check boxes are kept alive for re-adding below, every other old control is disposed.
        var lOld = new Control[PanelDims.Controls.Count];
        PanelDims.Controls.CopyTo(lOld, 0);
        PanelDims.Controls.Clear();
        foreach (var c in lOld)
          if (!(c is CheckBox))
            c.Dispose();
        // Docking Top and moving to index 0 makes each added control dock after the earlier ones,
        // so rows appear top to bottom in the order they are added.
        void Add(Control aCtrl) {
          aCtrl.Dock = DockStyle.Top;
          PanelDims.Controls.Add(aCtrl);
          PanelDims.Controls.SetChildIndex(aCtrl, 0);
        }
        // aAtt is -1 for the output row, aArg the chart slot (1, 2, or 0 when not charted), aVal
        // -1 except on value rows; check, radio and text clicks all go to DimItem_Click.
        void AddItem(string aText, int aAtt, int aArg, int aVal, bool aChecked, bool aReversed) {
          var lItem = new CtrlDimItem();
          lItem.Configure(aText, aAtt, aArg, aVal, aChecked, aReversed);
          lItem.DirectionClick += DimItem_DirectionClick;
          lItem.CheckClick += DimItem_Click;
          lItem.RadioClick += DimItem_Click;
          lItem.TextClick += DimItem_Click;
          Add(lItem);
        }
        // The output row has no attribute index; its arrow state comes from Rev0.
        AddItem(Attribute.Name, -1, 0, -1, false, Parameters.Rev0);
        for (int k = 0; k < Funct.ArgCount; k++) {
          // For example with three inputs, Att1Idx 0 and Att2Idx 2, inputs 0 and 2 get checked
          // rows and only input 1 is followed by value rows.
          int lArg = k == Parameters.Att1Idx ? 1 : k == Parameters.Att2Idx ? 2 : 0;
          AddItem(Attribute[k].Name, k, lArg, -1, lArg > 0, Parameters.Reversed[k]);
          // An uncharted input lists its values 0 to Dimension[k] - 1, with the radio checked on
          // the value stored in Match[k].
          if (lArg == 0)
            for (int v = 0; v < Parameters.Dimension[k]; v++)
              AddItem(fStrings.ValueOnScaleComposite(v, Attribute[k].Scale).AsString, k, 0, v, Parameters.Match[k] == v, false);
        }
        Add(new Label { Text = "Overlays:", Height = 24, TextAlign = ContentAlignment.BottomLeft });
        foreach (var c in new[] { ChkLinear, ChkMultilinear, ChkQQ, ChkQQ2 })
          Add(c);
      }
      finally {
        PanelDims.ResumeLayout();
      }
    }

    /// <summary>Draws the chart anew to the size of its panel.</summary>
    public void UpdateChart() {
      // Nothing to draw without a function, and a zero-sized bitmap cannot be created, for example
      // while the panel is collapsed.
      if (Funct == null || PanelChart.ClientSize.Width <= 0 || PanelChart.ClientSize.Height <= 0)
        return;
      // The previous image is disposed only after fBitmap refers to the new one.
      var lOld = fBitmap;
      try {
        fBitmap = new DexiFunct3DChart(PanelChart.ClientSize.Width, PanelChart.ClientSize.Height, Model, Attribute, Funct, Parameters).MakeBitmap();
      }
      catch (Exception ex) {
        fBitmap = new Bitmap(PanelChart.ClientSize.Width, PanelChart.ClientSize.Height);
        using (var g = Graphics.FromImage(fBitmap))
          g.DrawString(ex.Message, Font, Brushes.Red, 10, 10);
      }
      lOld?.Dispose();
      PanelChart.Invalidate();
    }

    private void DimItem_Click(object sender, EventArgs e) {
      var lItem = (CtrlDimItem)sender;
      // The output row has no input to change, so its clicks are ignored.
      if (lItem.AttIndex < 0)
        return;
      // A value row fixes that input's value; an uncharted input row shifts the charted pair, e.g.
      // with Att1Idx 0 and Att2Idx 2, clicking input 1 gives Att1Idx 2 and Att2Idx 1; a click on
      // an already charted input changes nothing.
      if (lItem.ValIndex >= 0)
        Parameters.Match[lItem.AttIndex] = lItem.ValIndex;
      else if (lItem.ArgIndex == 0) {
        // A newly chosen input replaces the one chosen earlier.
        Parameters.Att1Idx = Parameters.Att2Idx;
        Parameters.Att2Idx = lItem.AttIndex;
      }
      else
        return;
      // Deferred with BeginInvoke because UpdateDims disposes the very row that raised this event;
      // the rebuild runs after the handler has returned.
      BeginInvoke((Action)(() => { UpdateDims(); UpdateChart(); }));
    }

    private void DimItem_DirectionClick(object sender, EventArgs e) {
      var lItem = (CtrlDimItem)sender;
      // The output's reversal lives in Rev0, an input's in Reversed; the row's arrow is flipped in
      // place instead of rebuilding the rows.
      if (lItem.AttIndex < 0)
        Parameters.Rev0 = !Parameters.Rev0;
      else
        Parameters.Reversed[lItem.AttIndex] = !Parameters.Reversed[lItem.AttIndex];
      lItem.Reversed = !lItem.Reversed;
      UpdateChart();
    }

    private void PanelChart_MouseMove(object sender, MouseEventArgs e) {
      if (e.Button != MouseButtons.Left || Parameters == null)
        return;
      // Half a unit per pixel: a 20-pixel drag to the right adds 10 to the horizontal rotation,
      // which is unbounded, while the vertical one is clamped to 0..90.
      Parameters.HorizontalRotation += (e.X - fMouse.X) / 2.0;
      Parameters.VerticalRotation = Math.Max(0, Math.Min(90, Parameters.VerticalRotation + (e.Y - fMouse.Y) / 2.0));
      // The reference point moves on, so the next step measures only the new movement.
      fMouse = e.Location;
      UpdateChart();
    }

    protected override void Dispose(bool aDisposing) {
      if (aDisposing)
        fBitmap?.Dispose();
      base.Dispose(aDisposing);
    }
  }
}
