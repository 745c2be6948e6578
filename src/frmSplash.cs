/*
 * Borderless, centred 360×120 window kept off the taskbar; one filling label shows the title and a
 * loading line.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CampaignGenerator
{
    /// <summary>
    /// Shown while the unit icons load.
    /// </summary>
    public class frmSplash : Form
    {
        private Label lblTitle;

        public frmSplash()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Dynamic Campaign Generator" + System.Environment.NewLine + "Loading...";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmSplash
            // 
            this.ClientSize = new System.Drawing.Size(360, 120);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
