using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DexiWin
{
  public class CtrlNameEdit : UserControl
  {
    public CtrlNameEdit()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // Force a real change (otherwise handlers are not set up)
      if (fMultiline != TextDescription.Multiline)
      {
        // The designer leaves the description box multiline, so the stored flag is copied to it
        // only when the two differ.
        Multiline = fMultiline;
      }
    }

    private System.Windows.Forms.TextBox TextName;
    private System.Windows.Forms.TextBox TextDescription;
    private System.Windows.Forms.Label LblName;
    private System.Windows.Forms.Label LblDescription;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    private bool fMultiline = true;

    /// <summary>
    /// Sets whether the description is multiline or not.
    /// </summary>
    public bool Multiline
    {
      get { return fMultiline; }
      set { SetMultiline(value); }
    }

    /// <summary>
    /// Sets whether the description is multiline or not.
    /// </summary>
    /// <param name="aMultiline">True would set multi line, false would not</param>
    protected void SetMultiline(bool aMultiline)
    {
      fMultiline = aMultiline;
      // This may run before InitializeComponent has created the box. The constructor applies the
      // stored flag afterwards.
      if (TextDescription != null)
      {
        TextDescription.Multiline = fMultiline;
      }
    }

    /// <summary>
    /// This is above zero while SetTexts is running, so text set by code does not raise
    /// EditChanged. It is a counter, so nested calls are counted.
    /// </summary>
    private int fEditLevel = 0;

    /// <summary>
    /// Set the texts of the labels
    /// </summary>
    /// <param name="aName">Label for Name (null = keep)</param>
    /// <param name="aDescription">Label for description (null = keep)</param>
    public void SetLabels(string aName = null, string aDescription = null)
    {
      if (aName != null)
      {
        LblName.Text = aName;
      }
      if (aDescription != null)
      {
        LblDescription.Text = aDescription;
      }
    }

    /// <summary>
    /// Sets the content of the fields.
    /// </summary>
    /// <param name="aName">The content of the name (null = keep)</param>
    /// <param name="aDescription">The content of the description (null = keep)</param>
    public void SetTexts(string aName = null, string aDescription = null)
    {
      // Decremented in finally, so an exception cannot leave change reports suppressed.
      fEditLevel++;
      try
      {
        if (aName != null)
        {
          TextName.Text = aName;
        }
        if (aDescription != null)
        {
          TextDescription.Text = aDescription;
        }
      }
      finally
      {
        fEditLevel--;
      }
    }

    public string NameText
    {
      get { return TextName.Text; }
      // This does not raise fEditLevel, so it can still raise EditChanged when TextName has focus.
      set { TextName.Text = value; }
    }

    public string DescriptionText
    {
      get { return TextDescription.Text; }
      set { TextDescription.Text = value; }
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      LblName = new Label();
      LblDescription = new Label();
      TextName = new TextBox();
      TextDescription = new TextBox();
      SuspendLayout();
      // 
      // LblName
      // 
      LblName.AutoSize = true;
      LblName.Location = new Point(4, 12);
      LblName.Name = "LblName";
      LblName.Size = new Size(35, 13);
      LblName.TabIndex = 0;
      LblName.Text = "&Name";
      // 
      // LblDescription
      // 
      LblDescription.AutoSize = true;
      LblDescription.Location = new Point(4, 60);
      LblDescription.Name = "LblDescription";
      LblDescription.Size = new Size(60, 13);
      LblDescription.TabIndex = 2;
      LblDescription.Text = "&Description";
      // 
      // TextName
      // 
      TextName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      TextName.Location = new Point(6, 30);
      TextName.Name = "TextName";
      TextName.Size = new Size(526, 20);
      TextName.TabIndex = 1;
      TextName.TextChanged += new EventHandler(TextName_TextChanged);
      // 
      // TextDescription
      // 
      TextDescription.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      TextDescription.Location = new Point(6, 78);
      TextDescription.Multiline = true;
      TextDescription.Name = "TextDescription";
      TextDescription.Size = new Size(526, 184);
      TextDescription.TabIndex = 3;
      TextDescription.SizeChanged += new EventHandler(TextDescription_TextChanged);
      TextDescription.TextChanged += new EventHandler(TextDescription_TextChanged);
      // 
      // CtrlNameEdit
      // 
      Controls.Add(TextDescription);
      Controls.Add(TextName);
      Controls.Add(LblDescription);
      Controls.Add(LblName);
      Name = "CtrlNameEdit";
      Size = new Size(538, 270);
      ResumeLayout(false);
      PerformLayout();
    }
    #endregion

    private void TextName_TextChanged(object sender, EventArgs e)
    {
      // Only changes made while this box is the active control count as user edits.
      if ((fEditLevel <= 0) && (ActiveControl == TextName))
      {
        OnEditChanged(EventArgs.Empty);
      }
    }

    private void TextDescription_TextChanged(object sender, EventArgs e)
    {
      if ((fEditLevel <= 0) && (ActiveControl == TextDescription))
      {
        OnEditChanged(EventArgs.Empty);
      }

      // The scroll bar check runs on resize as well, because SizeChanged is wired to this handler.
      if (!Multiline)
      {
        return;
      }

      // Measures the wrapped height at the box's width with unlimited height. The vertical scroll
      // bar is shown only when that height exceeds the box.
      Size tsSize = TextRenderer.MeasureText(TextDescription.Text, TextDescription.Font, 
        new Size(TextDescription.Width, Int32.MaxValue),
        TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);

      try
      {
        TextDescription.ScrollBars = (tsSize.Height > TextDescription.Height) ? 
          ScrollBars.Vertical : ScrollBars.None;
      }
      catch (Exception) { }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// OnEditChanged event
    /// </summary>
    public event EventHandler EditChanged;

    /// <summary>
    /// Calls the EditChanged event if assigned
    /// </summary>
    /// <param name="e">Event parameters</param>
    protected virtual void OnEditChanged(EventArgs e)
    {
      EditChanged?.Invoke(this, e);
    }
  }
}
