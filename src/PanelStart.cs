/*
 * Start screen control with a title label and five buttons: start campaign, settings, map editor,
 * operation editor and quit. Each button's text is bound to an application setting and refreshes
 * when that setting changes. The controls are public fields so the host can wire their events.
 */
using System.Windows.Forms;

namespace CampaignGenerator
{
	public class PanelStart : UserControl
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Button btnSettings;
		public System.Windows.Forms.Button btnStartCampaign;
		public System.Windows.Forms.Button btnQuit;
		public System.Windows.Forms.Label lblStartText;
		public System.Windows.Forms.Button btnMapEditor;
		public System.Windows.Forms.Button btnOperationEditor;
		
		public PanelStart() {
			InitializeComponent();
		}
		
		#region Windows Forms Designer generated code
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			lblStartText = new System.Windows.Forms.Label();
			btnOperationEditor = new System.Windows.Forms.Button();
			btnMapEditor = new System.Windows.Forms.Button();
			btnQuit = new System.Windows.Forms.Button();
			btnSettings = new System.Windows.Forms.Button();
			btnStartCampaign = new System.Windows.Forms.Button();
			SuspendLayout();
			//
			//lblStartText
			//
			lblStartText.Anchor = AnchorStyles.None;
			lblStartText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			lblStartText.Location = new System.Drawing.Point(3, 0);
			lblStartText.Name = "lblStartText";
			lblStartText.Size = new System.Drawing.Size(344, 68);
			lblStartText.TabIndex = 3;
			lblStartText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//btnOperationEditor
			//
			btnOperationEditor.Anchor = AnchorStyles.None;
			btnOperationEditor.DataBindings.Add(new Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelStart_OperationEditor", true, DataSourceUpdateMode.OnPropertyChanged));
			btnOperationEditor.Location = new System.Drawing.Point(62, 169);
			btnOperationEditor.Name = "btnOperationEditor";
			btnOperationEditor.Size = new System.Drawing.Size(227, 23);
			btnOperationEditor.TabIndex = 3;
			btnOperationEditor.Text = global::CampaignGenerator.Properties.Settings.Default.PanelStart_OperationEditor;
			btnOperationEditor.UseVisualStyleBackColor = true;
			//
			//btnMapEditor
			//
			btnMapEditor.Anchor = AnchorStyles.None;
			btnMapEditor.DataBindings.Add(new Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelStart_MapDataEditor", true, DataSourceUpdateMode.OnPropertyChanged));
			btnMapEditor.Location = new System.Drawing.Point(62, 140);
			btnMapEditor.Name = "btnMapEditor";
			btnMapEditor.Size = new System.Drawing.Size(227, 23);
			btnMapEditor.TabIndex = 2;
			btnMapEditor.Text = global::CampaignGenerator.Properties.Settings.Default.PanelStart_MapDataEditor;
			btnMapEditor.UseVisualStyleBackColor = true;
			//
			//btnQuit
			//
			btnQuit.Anchor = AnchorStyles.None;
			btnQuit.DataBindings.Add(new Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelStart_Quit", true, DataSourceUpdateMode.OnPropertyChanged));
			btnQuit.Location = new System.Drawing.Point(62, 198);
			btnQuit.Name = "btnQuit";
			btnQuit.Size = new System.Drawing.Size(227, 23);
			btnQuit.TabIndex = 4;
			btnQuit.Text = global::CampaignGenerator.Properties.Settings.Default.PanelStart_Quit;
			btnQuit.UseVisualStyleBackColor = true;
			//
			//btnSettings
			//
			btnSettings.Anchor = AnchorStyles.None;
			btnSettings.DataBindings.Add(new Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelStart_Settings", true, DataSourceUpdateMode.OnPropertyChanged));
			btnSettings.Location = new System.Drawing.Point(62, 111);
			btnSettings.Name = "btnSettings";
			btnSettings.Size = new System.Drawing.Size(227, 23);
			btnSettings.TabIndex = 1;
			btnSettings.Text = global::CampaignGenerator.Properties.Settings.Default.PanelStart_Settings;
			btnSettings.UseVisualStyleBackColor = true;
			//
			//btnStartCampaign
			//
			btnStartCampaign.Anchor = AnchorStyles.None;
			btnStartCampaign.DataBindings.Add(new Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelStart_StartaNewCampaign", true, DataSourceUpdateMode.OnPropertyChanged));
			btnStartCampaign.Location = new System.Drawing.Point(62, 82);
			btnStartCampaign.Name = "btnStartCampaign";
			btnStartCampaign.Size = new System.Drawing.Size(227, 23);
			btnStartCampaign.TabIndex = 0;
			btnStartCampaign.Text = global::CampaignGenerator.Properties.Settings.Default.PanelStart_StartaNewCampaign;
			btnStartCampaign.UseVisualStyleBackColor = true;
			//
			//PanelStart
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(btnOperationEditor);
			Controls.Add(btnMapEditor);
			Controls.Add(lblStartText);
			Controls.Add(btnQuit);
			Controls.Add(btnSettings);
			Controls.Add(btnStartCampaign);
			this.Name = "PanelStart";
			this.Size = new System.Drawing.Size(350, 231);
			ResumeLayout(false);
		}
		#endregion
	}
}
