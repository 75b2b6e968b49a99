using System;
using System.Drawing;
using System.Windows.Forms;

namespace DexiWin
{
  /// <summary>
  /// Progress dialog of a long job: OnRun starts when the dialog shows, and the dialog closes when
  /// it returns. The job reports through Percentage (and keeps the dialog alive with DoEvents) and
  /// stops when it finds Cancelled, set by Cancel or by closing the window.
  /// </summary>
  public class FormRunner : Form
  {
    public FormRunner()
    {
      InitializeComponent();
    }

    private Label LblRunning;

    private ProgressBar BarProgress;

    private Button BtnCancel;

    private bool fCancelled;

    private bool fRunning;

    private void InitializeComponent()
    {
      this.LblRunning = new Label();
      this.BarProgress = new ProgressBar();
      this.BtnCancel = new Button();
      this.SuspendLayout();
      // 
      // LblRunning
      // 
      this.LblRunning.AutoSize = true;
      this.LblRunning.Location = new Point(12, 12);
      this.LblRunning.Name = "LblRunning";
      this.LblRunning.Text = "Writing data...";
      // 
      // BarProgress
      // 
      this.BarProgress.Location = new Point(12, 34);
      this.BarProgress.Name = "BarProgress";
      this.BarProgress.Size = new Size(300, 20);
      this.BarProgress.Maximum = 100;
      // 
      // BtnCancel
      // 
      this.BtnCancel.Location = new Point(125, 66);
      this.BtnCancel.Name = "BtnCancel";
      this.BtnCancel.Size = new Size(75, 23);
      this.BtnCancel.Text = "&Cancel";
      this.BtnCancel.UseVisualStyleBackColor = true;
      this.BtnCancel.Click += new EventHandler(this.BtnCancel_Click);
      // 
      // FormRunner
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.BtnCancel;
      this.ClientSize = new Size(324, 101);
      this.Controls.Add(this.LblRunning);
      this.Controls.Add(this.BarProgress);
      this.Controls.Add(this.BtnCancel);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormRunner";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Running";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void BtnCancel_Click(Object sender, EventArgs e)
    {
      fCancelled = true;
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      fRunning = true;
      try
      {
        OnRun?.Invoke();
      }
      finally
      {
        fRunning = false;
        Close();
      }
    }

    /// <summary>
    /// Closing the window while the job runs only cancels it; the dialog closes when it stops.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      if (fRunning)
      {
        fCancelled = true;
        e.Cancel = true;
      }
      base.OnFormClosing(e);
    }

    public bool Cancelled => fCancelled;

    public int Percentage
    {
      set { BarProgress.Value = Math.Max(0, Math.Min(100, value)); }
    }

    /// <summary>
    /// The job, run when the dialog shows.
    /// </summary>
    public OnRunnerRun OnRun { get; set; }
  }
}
