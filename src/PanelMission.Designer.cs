namespace CampaignGenerator
{
 public partial class PanelMission
 {
  /// <summary> 
  /// Required designer variable.
  /// </summary>
  private System.ComponentModel.IContainer components = null;
  public System.Windows.Forms.Button btnDone;
  private System.Windows.Forms.TextBox txtUnit;
  private System.Windows.Forms.PictureBox picUnit;
  private System.Windows.Forms.Label lblKey;
  private CampaignGenerator.ScrollPictureBox picMission;
  private System.Windows.Forms.TextBox txtMessage;
  private System.Windows.Forms.Label lblMap;
  private System.Windows.Forms.Label lblUnits;
  private System.Windows.Forms.TreeView treeUnits;

  /// <summary> 
  /// Clean up any resources being used.
  /// </summary>
  /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
     components.Dispose();
    }
    base.Dispose(disposing);
  }

  #region Component Designer generated code

  /// <summary> 
  /// Required method for Designer support - do not modify 
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
   this.txtUnit = new System.Windows.Forms.TextBox();
   this.picUnit = new System.Windows.Forms.PictureBox();
   this.txtMessage = new System.Windows.Forms.TextBox();
   this.btnDone = new System.Windows.Forms.Button();
   this.treeUnits = new System.Windows.Forms.TreeView();
   this.picMission = new CampaignGenerator.ScrollPictureBox();
   this.lblKey = new System.Windows.Forms.Label();
   this.lblMap = new System.Windows.Forms.Label();
   this.lblUnits = new System.Windows.Forms.Label();
   ((System.ComponentModel.ISupportInitialize)(this.picUnit)).BeginInit();
   this.SuspendLayout();
   // 
   // txtUnit
   // 
   this.txtUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
   this.txtUnit.Location = new System.Drawing.Point(157, 355);
   this.txtUnit.Multiline = true;
   this.txtUnit.Name = "txtUnit";
   this.txtUnit.ReadOnly = true;
   this.txtUnit.Size = new System.Drawing.Size(154, 167);
   this.txtUnit.TabIndex = 30;
   this.txtUnit.TabStop = false;
   this.txtUnit.WordWrap = false;
   // 
   // picUnit
   // 
   this.picUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
   this.picUnit.Location = new System.Drawing.Point(11, 355);
   this.picUnit.Name = "picUnit";
   this.picUnit.Size = new System.Drawing.Size(140, 167);
   this.picUnit.TabIndex = 29;
   this.picUnit.TabStop = false;
   // 
   // txtMessage
   // 
   this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
     | System.Windows.Forms.AnchorStyles.Right)));
   this.txtMessage.BackColor = System.Drawing.SystemColors.Window;
   this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
   this.txtMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.txtMessage.ForeColor = System.Drawing.SystemColors.ControlText;
   this.txtMessage.Location = new System.Drawing.Point(11, 12);
   this.txtMessage.Multiline = true;
   this.txtMessage.Name = "txtMessage";
   this.txtMessage.ReadOnly = true;
   this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
   this.txtMessage.Size = new System.Drawing.Size(654, 63);
   this.txtMessage.TabIndex = 27;
   // 
   // btnDone
   // 
   this.btnDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.btnDone.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelMission_Done", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
   this.btnDone.Location = new System.Drawing.Point(561, 499);
   this.btnDone.Name = "btnDone";
   this.btnDone.Size = new System.Drawing.Size(104, 23);
   this.btnDone.TabIndex = 0;
   this.btnDone.Text = global::CampaignGenerator.Properties.Settings.Default.PanelMission_Done;
   this.btnDone.UseVisualStyleBackColor = true;
   // 
   // treeUnits
   // 
   this.treeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
     | System.Windows.Forms.AnchorStyles.Left)));
   this.treeUnits.HideSelection = false;
   this.treeUnits.Location = new System.Drawing.Point(11, 94);
   this.treeUnits.Name = "treeUnits";
   this.treeUnits.Size = new System.Drawing.Size(300, 255);
   this.treeUnits.TabIndex = 22;
   this.treeUnits.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeUnits_AfterSelect);
   // 
   // picMission
   // 
   this.picMission.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
     | System.Windows.Forms.AnchorStyles.Left) 
     | System.Windows.Forms.AnchorStyles.Right)));
   this.picMission.AutoScroll = true;
   this.picMission.Image = null;
   this.picMission.Location = new System.Drawing.Point(340, 94);
   this.picMission.Name = "picMission";
   this.picMission.Size = new System.Drawing.Size(322, 371);
   this.picMission.TabIndex = 28;
   this.picMission.TabStop = false;
   this.picMission.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMission_MouseUp);
   // 
   // lblKey
   // 
   this.lblKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
     | System.Windows.Forms.AnchorStyles.Right)));
   this.lblKey.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelMissionKey", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
   this.lblKey.Location = new System.Drawing.Point(337, 468);
   this.lblKey.Name = "lblKey";
   this.lblKey.Size = new System.Drawing.Size(325, 29);
   this.lblKey.TabIndex = 31;
   this.lblKey.Text = global::CampaignGenerator.Properties.Settings.Default.PanelMissionKey;
   // 
   // lblMap
   // 
   this.lblMap.AutoSize = true;
   this.lblMap.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelMission_BattleDeploymentMap", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
   this.lblMap.Location = new System.Drawing.Point(337, 78);
   this.lblMap.Name = "lblMap";
   this.lblMap.Size = new System.Drawing.Size(117, 13);
   this.lblMap.TabIndex = 24;
   this.lblMap.Text = global::CampaignGenerator.Properties.Settings.Default.PanelMission_BattleDeploymentMap;
   // 
   // lblUnits
   // 
   this.lblUnits.AutoSize = true;
   this.lblUnits.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelMission_PlayerUnits", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
   this.lblUnits.Location = new System.Drawing.Point(11, 78);
   this.lblUnits.Name = "lblUnits";
   this.lblUnits.Size = new System.Drawing.Size(63, 13);
   this.lblUnits.TabIndex = 23;
   this.lblUnits.Text = global::CampaignGenerator.Properties.Settings.Default.PanelMission_PlayerUnits;
   // 
   // PanelMission
   // 
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.lblKey);
   this.Controls.Add(this.txtUnit);
   this.Controls.Add(this.picUnit);
   this.Controls.Add(this.picMission);
   this.Controls.Add(this.txtMessage);
   this.Controls.Add(this.btnDone);
   this.Controls.Add(this.lblMap);
   this.Controls.Add(this.lblUnits);
   this.Controls.Add(this.treeUnits);
   this.Name = "PanelMission";
   this.Size = new System.Drawing.Size(677, 534);
   ((System.ComponentModel.ISupportInitialize)(this.picUnit)).EndInit();
   this.ResumeLayout(false);
   this.PerformLayout();

  }

  #endregion
 }
}
