/*
 * Shows one row of a list: an indent panel, a spacer panel, a check box, a radio button, a
 * direction image and a text label. Configure stores three indices that choose which of these
 * parts appear and which arrow image is shown. Clicks on the parts are passed on as the
 * DirectionClick, CheckClick, RadioClick and TextClick events, with this control as sender. While
 * the control itself changes state, a shared update counter keeps those events from firing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DexiWin {

    public class CtrlDimItem : UserControl {

        private System.Windows.Forms.Panel ChkPanel;
        private System.Windows.Forms.Panel PanelIndent;
        private System.Windows.Forms.CheckBox ChkBox;
        private System.Windows.Forms.RadioButton RadioBtn;
        private System.Windows.Forms.Label LblText;
        private System.Windows.Forms.ImageList DimImgList;
        private System.Windows.Forms.Label LblImage;

        private int fAttIndex;
        private int fArgIndex;
        private int fValIndex;
        /// <summary>
        /// Kept here because the Reversed getter returns this flag rather than reading the image
        /// back.
        /// </summary>
        private bool fReversed;

		// Required designer variable.
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Above zero while the control changes its own children; every click handler returns early
        /// while it is non-zero.
        /// </summary>
        private int fUpdateLevel = 0;

        public CtrlDimItem() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		} // CtrlDimItem

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		} // Dispose

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlDimItem));
            this.PanelIndent = new System.Windows.Forms.Panel();
            this.ChkBox = new System.Windows.Forms.CheckBox();
            this.RadioBtn = new System.Windows.Forms.RadioButton();
            this.LblText = new System.Windows.Forms.Label();
            this.DimImgList = new System.Windows.Forms.ImageList(this.components);
            this.LblImage = new System.Windows.Forms.Label();
            this.ChkPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // PanelIndent
            // 
            this.PanelIndent.BackColor = System.Drawing.Color.Transparent;
            this.PanelIndent.Dock = System.Windows.Forms.DockStyle.Left;
            this.PanelIndent.Location = new System.Drawing.Point(0, 0);
            this.PanelIndent.Name = "PanelIndent";
            this.PanelIndent.Size = new System.Drawing.Size(32, 20);
            this.PanelIndent.TabIndex = 0;
            // 
            // ChkBox
            // 
            this.ChkBox.AutoCheck = false;
            this.ChkBox.AutoSize = true;
            this.ChkBox.BackColor = System.Drawing.Color.Transparent;
            this.ChkBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.ChkBox.Location = new System.Drawing.Point(47, 0);
            this.ChkBox.Name = "ChkBox";
            this.ChkBox.Size = new System.Drawing.Size(15, 20);
            this.ChkBox.TabIndex = 2;
            this.ChkBox.UseVisualStyleBackColor = false;
            this.ChkBox.Click += new System.EventHandler(this.ChkBox_Click);
            // 
            // RadioBtn
            // 
            this.RadioBtn.AutoCheck = false;
            this.RadioBtn.AutoSize = true;
            this.RadioBtn.BackColor = System.Drawing.Color.Transparent;
            this.RadioBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this.RadioBtn.Location = new System.Drawing.Point(62, 0);
            this.RadioBtn.Name = "RadioBtn";
            this.RadioBtn.Size = new System.Drawing.Size(14, 20);
            this.RadioBtn.TabIndex = 3;
            this.RadioBtn.TabStop = true;
            this.RadioBtn.UseVisualStyleBackColor = false;
            this.RadioBtn.Click += new System.EventHandler(this.RadioBtn_Click);
            // 
            // LblText
            // 
            this.LblText.BackColor = System.Drawing.Color.Transparent;
            this.LblText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LblText.ImageIndex = 0;
            this.LblText.Location = new System.Drawing.Point(92, 0);
            this.LblText.Name = "LblText";
            this.LblText.Size = new System.Drawing.Size(58, 20);
            this.LblText.TabIndex = 5;
            this.LblText.Text = "Text";
            this.LblText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LblText.Click += new System.EventHandler(this.LblText_Click);
            // 
            // DimImgList
            // 
            this.DimImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DimImgList.ImageStream")));
            this.DimImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.DimImgList.Images.SetKeyName(0, "ImgDimDown");
            this.DimImgList.Images.SetKeyName(1, "ImgDimLD");
            this.DimImgList.Images.SetKeyName(2, "ImgDimLU");
            this.DimImgList.Images.SetKeyName(3, "ImgDimRD");
            this.DimImgList.Images.SetKeyName(4, "ImgDimRU");
            this.DimImgList.Images.SetKeyName(5, "ImgDimUp");
            this.DimImgList.Images.SetKeyName(6, "ImgDimEmpty");
            // 
            // LblImage
            // 
            this.LblImage.BackColor = System.Drawing.Color.Transparent;
            this.LblImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.LblImage.ImageIndex = 5;
            this.LblImage.ImageList = this.DimImgList;
            this.LblImage.Location = new System.Drawing.Point(76, 0);
            this.LblImage.Name = "LblImage";
            this.LblImage.Size = new System.Drawing.Size(16, 20);
            this.LblImage.TabIndex = 4;
            this.LblImage.Click += new System.EventHandler(this.LblImage_Click);
            // 
            // ChkPanel
            // 
            this.ChkPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.ChkPanel.Location = new System.Drawing.Point(32, 0);
            this.ChkPanel.Name = "ChkPanel";
            this.ChkPanel.Size = new System.Drawing.Size(15, 20);
            this.ChkPanel.TabIndex = 1;
            // 
            // CtrlDimItem
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.LblText);
            this.Controls.Add(this.LblImage);
            this.Controls.Add(this.RadioBtn);
            this.Controls.Add(this.ChkBox);
            this.Controls.Add(this.ChkPanel);
            this.Controls.Add(this.PanelIndent);
            this.Name = "CtrlDimItem";
            this.Size = new System.Drawing.Size(150, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

		} // InitializeComponent
		#endregion

        private void LblText_Click(Object sender, EventArgs e) {
            if (fUpdateLevel > 0) return;
            if (TextClick != null) TextClick(this, e);
        } // LblText_Click

        private void RadioBtn_Click(Object sender, EventArgs e) {
            if (fUpdateLevel > 0) return;
            if (RadioClick != null) RadioClick(this, e);
        } // RadioBtn_Click

        private void ChkBox_Click(Object sender, EventArgs e) {
            if (fUpdateLevel > 0) return;
            if (CheckClick != null) CheckClick(this, e); 
        } // ChkBox_Click

        private void LblImage_Click(Object sender, EventArgs e) {
            if (fUpdateLevel > 0) return;
            // The empty image has no direction to toggle, so clicks on it raise no event.
            if (LblImage.ImageKey == "ImgDimEmpty") return; 
            if (DirectionClick != null) DirectionClick(this, e);
        } // LblImage_Click

        protected bool GetChecked() {
            // Both boxes have AutoCheck off, so their state changes only through SetChecked;
            // ShowCheck picks which one is read.
            bool vResult = ShowCheck ? ChkBox.Checked : RadioBtn.Checked;
            return vResult;
        } // GetChecked

        protected void SetChecked(bool aChecked) {
            ++fUpdateLevel;
            try {
                ChkBox.Checked = aChecked;
                // Both boxes are set, so the value holds whichever one is visible.
                RadioBtn.Checked = aChecked;
            } finally { --fUpdateLevel; }
        } // SetChecked

        protected void SetReversed(bool aReversed) {
            fReversed = aReversed;
            ++fUpdateLevel;
            try {
                // fAttIndex < 0 gives the up/down pair; otherwise fArgIndex 2 gives the R pair and
                // 1 the L pair; any other value gives the empty image. Example: fAttIndex 3,
                // fArgIndex 1, reversed true gives "ImgDimLD".
                LblImage.ImageKey = fAttIndex < 0  ?  (aReversed ? "ImgDimDown" : "ImgDimUp")  :
                    fArgIndex == 2  ?  (aReversed ? "ImgDimRD" : "ImgDimRU")  :
                    fArgIndex == 1  ?  (aReversed ? "ImgDimLD" : "ImgDimLU")  :  "ImgDimEmpty";
            } finally { --fUpdateLevel; }
        } // SetReversed

        protected void SetupControls() {
            ++fUpdateLevel;
            try {
                // Indented only when fArgIndex is 0 and fValIndex is non-negative.
                PanelIndent.Visible = fArgIndex == 0 && fValIndex >= 0;
                // The spacer matches the check box width, so rows that hide the check box stay
                // aligned with rows that show it.
                ChkPanel.Width = ChkBox.Width;
                if (fAttIndex < 0) {
                    ChkPanel.Show();
                    ChkBox.Hide();
                    RadioBtn.Hide();
                } else {
                    ChkPanel.Hide();
                    // Inside this branch fAttIndex is already non-negative, so only fValIndex < 0
                    // decides between check box and radio button.
                    bool vIsArg = fAttIndex >= 0 && fValIndex < 0;
                    if (vIsArg) {
                        ChkBox.Show();
                        RadioBtn.Hide();
                    }
                    else {
                        ChkBox.Hide();
                        RadioBtn.Show();
                    }
                }
                // The direction image is hidden when fValIndex is non-negative.
                LblImage.Visible = fValIndex < 0;
            } finally { --fUpdateLevel; }
        } // SetupControls

        /// <summary>
        /// SetupControls must run before Checked is set, because GetChecked reads whichever box
        /// ShowCheck reports as visible; Reversed comes last because its image depends on the
        /// indices stored here.
        /// </summary>
        public void Configure(string aText, int aAttIndex, int aArgIndex, int aValIndex, bool aChecked, bool aReversed) {
            Text = aText;
            fAttIndex = aAttIndex;
            fArgIndex = aArgIndex;
            fValIndex = aValIndex;
            SetupControls();
            Checked = aChecked;
            Reversed = aReversed;
        } // Configure

        public int IndentWidth {
            get { return PanelIndent.Width; }
            set { PanelIndent.Width = value; }
        }

        public bool ShowIndent {
            get { return PanelIndent.Visible; }
            set { PanelIndent.Visible = value; }
        }
        
        public bool ShowCheck {
            get { return ChkBox.Visible; }
            set { ChkBox.Visible = value; }
        }

        public bool ShowRadio {
            get { return RadioBtn.Visible; }
            set { RadioBtn.Visible = value; }
        }

        public int AttIndex {
            get { return fAttIndex; }
        }

        public int ArgIndex {
            get { return fArgIndex; }
        }

        public int ValIndex {
            get { return fValIndex; }
        }

        public bool Checked {
            get { return GetChecked(); }
            set { SetChecked(value); }
        }

        public string Text {
            get { return LblText.Text; }
            set { LblText.Text = value; }
        }

        public bool Reversed {
            get { return fReversed; }
            set { SetReversed(value); }
        }

        public event EventHandler DirectionClick;
        public event EventHandler CheckClick;
        public event EventHandler RadioClick;
        public event EventHandler TextClick;

    } // CtrlDimItem
} // DexiWin
