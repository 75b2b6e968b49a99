using System.Drawing;
using System.Windows.Forms;
using DexiLibrary;
using DexiUtils;

namespace DexiWin {
  /// <summary>
  /// Writes scales and values into a RichTextBox, bad values and good values in their own colours
  /// and font styles.
  /// </summary>
  public static class RichTextBoxExtend {
    private static readonly DexiScaleStrings fStrings = new DexiScaleStrings(false, ValueStringType.Text, -1);

    /// <summary>The values of aScale (nothing for null); aCompact leaves out the scale unit.</summary>
    public static void SetScale(this RichTextBox aBox, DexiScale aScale, Color aBack, bool aCompact) {
      Write(aBox, fStrings.ScaleComposite(aScale, aCompact), aBack);
    }

    public static void ShowScale(RichTextBox aBox, DexiScale aScale, Color aBack, bool aCompact) {
      aBox.SetScale(aScale, aBack, aCompact);
    }

    public static void SetValue(this RichTextBox aBox, DexiValue aValue, DexiScale aScale, Color aBack) {
      Write(aBox, fStrings.ValueOnScaleComposite(aValue, aScale), aBack);
    }

    private static void Write(RichTextBox aBox, CompositeString aStr, Color aBack) {
      aBox.Clear();
      aBox.BackColor = aBack;
      for (int i = 0; i < aStr.Count; i++) {
        aBox.SelectionStart = aBox.TextLength;
        aBox.SelectionLength = 0;
        aBox.SelectionFont = DexiFormatMaker.FontMaker(aStr[i].Tag, aBox.Font);
        using (var brush = DexiFormatMaker.BrushMaker(aStr[i].Tag))
          aBox.SelectionColor = (brush as SolidBrush)?.Color ?? aBox.ForeColor;
        aBox.AppendText(aStr[i].Str);
      }
    }
  }
}
