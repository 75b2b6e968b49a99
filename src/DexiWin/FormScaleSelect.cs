/*
 * Dialog for choosing the scale of one attribute, and optionally marking a discrete scale as the
 * default for new attributes. SetForm fills the list from the attribute's scales, merged with the
 * application's predefined scales when the checkbox is ticked, and selects the attribute's current
 * scale. The list-selection and default-checkbox handlers update fSelectedScale and fDefaultScale,
 * then call UpdateForm to refresh the labels, the scale preview and the enabled states.
 * fUpdateLevel is raised around programmatic changes so those handlers ignore the events they
 * cause. Callers read SelectedScale and DefaultScale after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DexiLibrary;
using static DexiWin.RichTextBoxExtend;

namespace DexiWin
{ 
   public partial class FormScaleSelect : Form
   {
      private CheckBox ChkPredefined;
      private OLVColumn ColScale;
      private OLVColumn ColName;
      private CheckBox ChkDefault;
      private ObjectListView ViewScales;
      private Label LblAvailable;
      private Label LblSelectedScale;
      private Label LblCurrentScale;
      private RichTextBox ScaleText;
      private Button BtnCancel;
      private Button BtnOK;

      public FormScaleSelect()
      {
         InitializeComponent();
         // The designer title holds a {0} placeholder; it is kept here because SetForm overwrites
         // Text with the formatted title and may run again when the predefined checkbox changes.
         fFormText = Text;
         LblSelectedScale.Left = LblCurrentScale.Left; // Align labels!
         ViewScales.SmallImageList = AppData.ScaleImages;
         ViewScales.SelectedBackColor = Color.SkyBlue;
         ViewScales.SelectedForeColor = this.ViewScales.ForeColor;
         ViewScales.FullRowSelect = true;
         ColScale.Renderer = new CompositeModelScaleRenderer();
         // Rows that are not DexiScale objects get an empty Name/Status cell.
         ColName.AspectGetter = x => x is DexiScale? this.ScaleNameStatus(x as DexiScale): "";
         // Discrete scales get the discrete icon; otherwise continuous scales get the continuous
         // icon; anything else gets no icon.
         ColName.ImageGetter = x => x is DexiScale ? (x as DexiScale).IsDiscrete ? "ImgScaleDiscrete" : (x as DexiScale).IsContinuous ? "ImgScaleContinuous" : null : null;
      }

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;

      #region Windows Form Designer generated code

      private void InitializeComponent()
      {
         this.BtnCancel = new Button();
         this.BtnOK = new Button();
         this.LblCurrentScale = new Label();
         this.ScaleText = new RichTextBox();
         this.LblSelectedScale = new Label();
         this.LblAvailable = new Label();
         this.ViewScales = new ObjectListView();
         this.ColName = new OLVColumn();
         this.ColScale = new OLVColumn();
         this.ChkDefault = new CheckBox();
         this.ChkPredefined = new CheckBox();
         ((System.ComponentModel.ISupportInitialize)(this.ViewScales)).BeginInit();
         this.SuspendLayout();
         // 
         // BtnCancel
         // 
         this.BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         this.BtnCancel.DialogResult = DialogResult.Cancel;
         this.BtnCancel.Location = new Point(94, 399);
         this.BtnCancel.Name = "BtnCancel";
         this.BtnCancel.Size = new Size(75, 23);
         this.BtnCancel.TabIndex = 101;
         this.BtnCancel.Text = "&Cancel";
         this.BtnCancel.UseVisualStyleBackColor = true;
         // 
         // BtnOK
         // 
         this.BtnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         this.BtnOK.DialogResult = DialogResult.OK;
         this.BtnOK.Location = new Point(12, 399);
         this.BtnOK.Name = "BtnOK";
         this.BtnOK.Size = new Size(75, 23);
         this.BtnOK.TabIndex = 100;
         this.BtnOK.Text = "&OK";
         this.BtnOK.UseVisualStyleBackColor = true;
         // 
         // LblCurrentScale
         // 
         this.LblCurrentScale.AutoSize = true;
         this.LblCurrentScale.Location = new Point(10, 14);
         this.LblCurrentScale.Name = "LblCurrentScale";
         this.LblCurrentScale.Size = new Size(69, 13);
         this.LblCurrentScale.TabIndex = 1;
         this.LblCurrentScale.Text = "Current scale";
         // 
         // ScaleText
         // 
         this.ScaleText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.ScaleText.BackColor = SystemColors.Window;
         this.ScaleText.BorderStyle = BorderStyle.FixedSingle;
         this.ScaleText.Location = new Point(12, 32);
         this.ScaleText.Multiline = false;
         this.ScaleText.Name = "ScaleText";
         this.ScaleText.ReadOnly = true;
         this.ScaleText.Size = new Size(780, 20);
         this.ScaleText.TabIndex = 3;
         this.ScaleText.TabStop = false;
         this.ScaleText.Text = "";
         this.ScaleText.WordWrap = false;
         // 
         // LblSelectedScale
         // 
         this.LblSelectedScale.AutoSize = true;
         this.LblSelectedScale.Location = new Point(192, 14);
         this.LblSelectedScale.Name = "LblSelectedScale";
         this.LblSelectedScale.Size = new Size(77, 13);
         this.LblSelectedScale.TabIndex = 2;
         this.LblSelectedScale.Text = "Selected scale";
         this.LblSelectedScale.Visible = false;
         // 
         // LblAvailable
         // 
         this.LblAvailable.AutoSize = true;
         this.LblAvailable.Location = new Point(10, 92);
         this.LblAvailable.Name = "LblAvailable";
         this.LblAvailable.Size = new Size(83, 13);
         this.LblAvailable.TabIndex = 5;
         this.LblAvailable.Text = "&Available scales";
         // 
         // ViewScales
         // 
         this.ViewScales.AllColumns.Add(this.ColName);
         this.ViewScales.AllColumns.Add(this.ColScale);
         this.ViewScales.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         this.ViewScales.CellEditUseWholeCell = false;
         this.ViewScales.Columns.AddRange(new ColumnHeader[] { this.ColName, this.ColScale });
         this.ViewScales.Cursor = Cursors.Default;
         this.ViewScales.HideSelection = false;
         this.ViewScales.Location = new Point(12, 110);
         this.ViewScales.MultiSelect = false;
         this.ViewScales.Name = "ViewScales";
         this.ViewScales.SelectAllOnControlA = false;
         this.ViewScales.SelectColumnsMenuStaysOpen = false;
         this.ViewScales.SelectColumnsOnRightClick = false;
         this.ViewScales.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.None;
         this.ViewScales.SelectedBackColor = Color.FromArgb(192, 255, 255);
         this.ViewScales.Size = new Size(780, 273);
         this.ViewScales.TabIndex = 6;
         this.ViewScales.UseCompatibleStateImageBehavior = false;
         this.ViewScales.View = View.Details;
         this.ViewScales.SelectedIndexChanged += new EventHandler(this.ViewScales_SelectedIndexChanged);
         // 
         // ColName
         // 
         this.ColName.AspectName = "";
         this.ColName.Groupable = false;
         this.ColName.Hideable = false;
         this.ColName.IsEditable = false;
         this.ColName.MinimumWidth = 100;
         this.ColName.Searchable = false;
         this.ColName.Sortable = false;
         this.ColName.Text = "Name/Status";
         this.ColName.Width = 200;
         // 
         // ColScale
         // 
         this.ColScale.AspectName = "ScaleComposite";
         this.ColScale.Groupable = false;
         this.ColScale.Hideable = false;
         this.ColScale.IsEditable = false;
         this.ColScale.MinimumWidth = 100;
         this.ColScale.Searchable = false;
         this.ColScale.Sortable = false;
         this.ColScale.Text = "Scale";
         this.ColScale.Width = 400;
         // 
         // ChkDefault
         // 
         this.ChkDefault.AutoSize = true;
         this.ChkDefault.Location = new Point(12, 58);
         this.ChkDefault.Name = "ChkDefault";
         this.ChkDefault.Size = new Size(172, 17);
         this.ChkDefault.TabIndex = 4;
         this.ChkDefault.Text = "&Default scale for new attributes";
         this.ChkDefault.UseVisualStyleBackColor = true;
         this.ChkDefault.CheckedChanged += new EventHandler(this.ChkDefault_CheckedChanged);
         // 
         // ChkPredefined
         // 
         this.ChkPredefined.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.ChkPredefined.AutoSize = true;
         this.ChkPredefined.Location = new Point(653, 58);
         this.ChkPredefined.Name = "ChkPredefined";
         this.ChkPredefined.Size = new Size(139, 17);
         this.ChkPredefined.TabIndex = 102;
         this.ChkPredefined.Text = "&Show predefined scales";
         this.ChkPredefined.UseVisualStyleBackColor = true;
         this.ChkPredefined.CheckedChanged += new EventHandler(this.ChkPredefined_CheckedChanged);
         // 
         // FormScaleSelect
         // 
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.ClientSize = new Size(803, 438);
         this.Controls.Add(this.ChkPredefined);
         this.Controls.Add(this.ChkDefault);
         this.Controls.Add(this.ViewScales);
         this.Controls.Add(this.LblAvailable);
         this.Controls.Add(this.LblSelectedScale);
         this.Controls.Add(this.LblCurrentScale);
         this.Controls.Add(this.ScaleText);
         this.Controls.Add(this.BtnCancel);
         this.Controls.Add(this.BtnOK);
         this.Name = "FormScaleSelect";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.StartPosition = FormStartPosition.CenterParent;
         this.Text = "Select scale of \"{0}\"";
         ((System.ComponentModel.ISupportInitialize)(this.ViewScales)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      public void SetForm(
         DexiAttribute aAttribute, 
         DexiScaleList aScales,
         DexiScale aDefaultScale)
      {
         fAttribute = aAttribute;
         fOriginalScale = fAttribute?.Scale;
         fSelectedScale = fAttribute?.Scale;
         fAttScales = aScales;
         // fScales starts as the attribute's own list; AddPredefinedScales swaps in a new list, so
         // fAttScales stays untouched and still tells model scales from predefined ones.
         fScales = aScales;
         fDefaultScale = aDefaultScale;
         fUpdateLevel = 0;
         if (this.ChkPredefined.Checked)
            AddPredefinedScales();
         // While the list is filled and the current scale selected, SelectedIndexChanged must not
         // overwrite fSelectedScale.
         fUpdateLevel++;
         try
         {
            Text = String.Format(fFormText, fAttribute?.Name);

            ViewScales.SetObjects(fScales);
            // Matching is by reference; if the original scale is null or not in the list, no row
            // is selected.
            for (int i = 0; i < fScales.Count; i++)
            {
               if (fScales[i] == fSelectedScale)
               {
                  ViewScales.SelectedIndex = i;
                  break;
               }
            }
            ActiveControl = ViewScales;
         }
         finally
         {
            fUpdateLevel--;
         }
         // Runs only after fUpdateLevel is back to zero, so the form refreshes once with the final
         // state.
         UpdateForm();
      }

      /// <summary>
      /// Updates form.
      /// </summary>
      public void UpdateForm()
      {
         if (fUpdateLevel > 0)
            return;

         // Exactly one of the two labels shows: "Current scale" while the selection equals the
         // original scale, "Selected scale" otherwise.
         AppUtils.Show(fOriginalScale == fSelectedScale, LblCurrentScale);
         AppUtils.Show(fOriginalScale != fSelectedScale, LblSelectedScale);
         // Only a discrete selected scale can be made the default.
         AppUtils.Enable(DexiScale.ScaleIsDiscrete(fSelectedScale), ChkDefault);
         ShowScale(ScaleText, fSelectedScale, ScaleText.BackColor, true);
         // Setting Checked raises ChkDefault_CheckedChanged; the raised level stops it from
         // rewriting fDefaultScale.
         fUpdateLevel++;
         try
         {
            ChkDefault.Checked = fSelectedScale == fDefaultScale;
         }
         finally
         {
            fUpdateLevel--;
         }
         // OK is enabled when a scale is selected, or when the attribute had no scale to begin
         // with.
         AppUtils.Enable(fSelectedScale != null || fOriginalScale == null, BtnOK);
      }

      /// <summary>
      /// Form text with place holder for attribute name.
      /// </summary>
      protected string fFormText;

      /// <summary>
      /// Attribute whose scale is selected.
      /// </summary>
      protected DexiAttribute fAttribute;

      /// <summary>
      /// Scales available for selection.
      /// </summary>
      protected DexiScaleList fScales;

      /// <summary>
      /// Scales local to the attribute.
      /// </summary>
      protected DexiScaleList fAttScales;

      /// <summary>
      /// Original attribute scale.
      /// </summary>
      protected DexiScale fOriginalScale;

      /// <summary>
      /// Selected attribute scale.
      /// </summary>
      protected DexiScale fSelectedScale;

      /// <summary>
      /// Default attribute scale.
      /// </summary>
      protected DexiScale fDefaultScale;

      /// <summary>
      /// Level of updates - prevents repeated attempt to update form.
      /// </summary>
      protected int fUpdateLevel;

      #region Properties

      /// <summary>
      /// Selected scale that must be used in an attribute.
      /// </summary>
      public DexiScale SelectedScale
      {
         get { return fSelectedScale; }
      }

      /// <summary>
      /// Selected scale that must be set as a default scale.
      /// </summary>
      public DexiScale DefaultScale
      {
         get { return fDefaultScale; }
      }

      #endregion

      private void ChkPredefined_CheckedChanged(object sender, EventArgs e)
      {
         // The list is rebuilt with the dialog's current default, so that choice survives. The
         // selection, however, returns to the attribute's original scale.
         SetForm(fAttribute, fAttScales, fDefaultScale);
      }

      private void ChkDefault_CheckedChanged(object sender, EventArgs e)
      {
         if (fUpdateLevel > 0)
            return;
         var lOldDefault = fDefaultScale;
         // Unchecking clears the default to null rather than restoring an earlier default.
         fDefaultScale = ChkDefault.Checked ? fSelectedScale : null;
         // Both the old and the new default rows are redrawn, so the "default" status text moves
         // between them.
         ViewScales.RefreshObject(lOldDefault);
         ViewScales.RefreshObject(fSelectedScale);
         UpdateForm();
      }

      private void ViewScales_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (fUpdateLevel > 0)
            return;
         int idx = ViewScales.SelectedIndex;
         // An index of -1 (no row selected) or any index out of range gives a null selection.
         fSelectedScale = 0 <= idx && idx < fScales.Count ? fScales[idx] : null;
         UpdateForm();
      }

      /// <summary>
      /// Text of the Name/Status column: the scale's name followed by its status: current (the
      /// attribute's own scale), default (for new attributes), predefined (not from the model).
      /// </summary>
      protected string ScaleNameStatus(DexiScale aScale)
      {
         // For example, a scale named "Grade" that is both the original and the default yields
         // "Grade (current, default)". An unnamed predefined scale yields "(predefined)".
         var st = new List<string>();
         if (aScale == fOriginalScale)
            st.Add("current");
         if (aScale == fDefaultScale)
            st.Add("default");
         // When fAttScales is null, every scale is labelled predefined.
         if (fAttScales == null || !fAttScales.Contains(aScale))
            st.Add("predefined");
         var s = st.Count == 0 ? "" : "(" + string.Join(", ", st) + ")";
         return String.IsNullOrEmpty(aScale.Name) ? s : (aScale.Name + " " + s).Trim();
      }

      /// <summary>
      /// Adds predefined scales.
      /// </summary>
      protected void AddPredefinedScales()
      {
         // A new list is built so the attribute's own list is never modified.
         fScales = new DexiScaleList();
         if (fAttScales != null)
            foreach (DexiScale scl in fAttScales)
               fScales.Add(scl);
         // Predefined scales follow the attribute's own scales, so model scales come first in the
         // view.
         DexiScaleList lPredefined = AppData.PredefinedScales;
         if (lPredefined != null)
            foreach (DexiScale scl in lPredefined)
               AddIfNotPresent(scl);
      }

      /// <summary>
      /// Adds scale if not present.
      /// </summary>
      /// <param name="aScl">Scale.</param>
      protected void AddIfNotPresent(DexiScale aScl)
      {
         if (aScl == null)
            return;
         // Scales that the attribute cannot take are left out of the list.
         if (!fAttribute.CanSetScale(aScl))
            return; //>>
         if (fScales != null)
            foreach (DexiScale scl in fScales)
               if (scl.EqualTo(aScl))
                  return; //>>
         fScales.Add(aScl);
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool aDisposing)
      {
         if (aDisposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
            // The image list belongs to AppData and is shared, so it is unhooked from the view
            // before the base class disposes the controls.
            this.ViewScales.SmallImageList = null;
         }
         base.Dispose(aDisposing);
      }
    }
}
