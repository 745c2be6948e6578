namespace CampaignGenerator
{
    partial class frmSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.txtFolderGame = new System.Windows.Forms.TextBox();
            this.btnFolderGame = new System.Windows.Forms.Button();
            this.btnFolderMission = new System.Windows.Forms.Button();
            this.txtFolderMission = new System.Windows.Forms.TextBox();
            this.btnFolderSave = new System.Windows.Forms.Button();
            this.txtFolderSave = new System.Windows.Forms.TextBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.chkNoNightBattles = new System.Windows.Forms.CheckBox();
            this.btnDone = new System.Windows.Forms.Button();
            this.chkEasy = new System.Windows.Forms.CheckBox();
            this.chkPlayerOrders = new System.Windows.Forms.CheckBox();
            this.lblNewMap = new System.Windows.Forms.Label();
            this.btnAddNewMap = new System.Windows.Forms.Button();
            this.lblExtractMaps = new System.Windows.Forms.Label();
            this.btnExtractAllMaps = new System.Windows.Forms.Button();
            this.chkConsumption = new System.Windows.Forms.CheckBox();
            this.lblFolderSave = new System.Windows.Forms.Label();
            this.lblFolderMission = new System.Windows.Forms.Label();
            this.lblFolderGame = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtFolderGame
            // 
            this.txtFolderGame.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolderGame.Enabled = false;
            this.txtFolderGame.Location = new System.Drawing.Point(121, 9);
            this.txtFolderGame.Name = "txtFolderGame";
            this.txtFolderGame.Size = new System.Drawing.Size(532, 20);
            this.txtFolderGame.TabIndex = 1;
            this.txtFolderGame.TextChanged += new System.EventHandler(this.txtFolderGame_TextChanged);
            // 
            // btnFolderGame
            // 
            this.btnFolderGame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderGame.Location = new System.Drawing.Point(659, 9);
            this.btnFolderGame.Name = "btnFolderGame";
            this.btnFolderGame.Size = new System.Drawing.Size(26, 20);
            this.btnFolderGame.TabIndex = 2;
            this.btnFolderGame.Text = "...";
            this.btnFolderGame.UseVisualStyleBackColor = true;
            this.btnFolderGame.Click += new System.EventHandler(this.btnFolderGame_Click);
            // 
            // btnFolderMission
            // 
            this.btnFolderMission.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderMission.Location = new System.Drawing.Point(659, 35);
            this.btnFolderMission.Name = "btnFolderMission";
            this.btnFolderMission.Size = new System.Drawing.Size(26, 20);
            this.btnFolderMission.TabIndex = 5;
            this.btnFolderMission.Text = "...";
            this.btnFolderMission.UseVisualStyleBackColor = true;
            this.btnFolderMission.Click += new System.EventHandler(this.btnFolderMission_Click);
            // 
            // txtFolderMission
            // 
            this.txtFolderMission.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolderMission.Enabled = false;
            this.txtFolderMission.Location = new System.Drawing.Point(121, 35);
            this.txtFolderMission.Name = "txtFolderMission";
            this.txtFolderMission.Size = new System.Drawing.Size(532, 20);
            this.txtFolderMission.TabIndex = 4;
            // 
            // btnFolderSave
            // 
            this.btnFolderSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderSave.Location = new System.Drawing.Point(659, 61);
            this.btnFolderSave.Name = "btnFolderSave";
            this.btnFolderSave.Size = new System.Drawing.Size(26, 20);
            this.btnFolderSave.TabIndex = 8;
            this.btnFolderSave.Text = "...";
            this.btnFolderSave.UseVisualStyleBackColor = true;
            this.btnFolderSave.Click += new System.EventHandler(this.btnFolderSave_Click);
            // 
            // txtFolderSave
            // 
            this.txtFolderSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolderSave.Location = new System.Drawing.Point(121, 61);
            this.txtFolderSave.Name = "txtFolderSave";
            this.txtFolderSave.Size = new System.Drawing.Size(532, 20);
            this.txtFolderSave.TabIndex = 7;
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblVersion.Location = new System.Drawing.Point(11, 256);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(96, 13);
            this.lblVersion.TabIndex = 19;
            this.lblVersion.Text = "version:  ";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(-1, 272);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(699, 37);
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // chkNoNightBattles
            // 
            this.chkNoNightBattles.AutoSize = true;
            this.chkNoNightBattles.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_NoNightBattles", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkNoNightBattles.Location = new System.Drawing.Point(121, 221);
            this.chkNoNightBattles.Name = "chkNoNightBattles";
            this.chkNoNightBattles.Size = new System.Drawing.Size(103, 17);
            this.chkNoNightBattles.TabIndex = 18;
            this.chkNoNightBattles.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_NoNightBattles;
            this.chkNoNightBattles.UseVisualStyleBackColor = true;
            // 
            // btnDone
            // 
            this.btnDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDone.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_Done", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnDone.Location = new System.Drawing.Point(581, 243);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(104, 23);
            this.btnDone.TabIndex = 0;
            this.btnDone.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_Done;
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // chkEasy
            // 
            this.chkEasy.AutoSize = true;
            this.chkEasy.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_Easy", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkEasy.Location = new System.Drawing.Point(121, 198);
            this.chkEasy.Name = "chkEasy";
            this.chkEasy.Size = new System.Drawing.Size(171, 17);
            this.chkEasy.TabIndex = 17;
            this.chkEasy.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_Easy;
            this.chkEasy.UseVisualStyleBackColor = true;
            // 
            // chkPlayerOrders
            // 
            this.chkPlayerOrders.AutoSize = true;
            this.chkPlayerOrders.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_PlayerUnitsBeginwithOrders", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkPlayerOrders.Location = new System.Drawing.Point(121, 175);
            this.chkPlayerOrders.Name = "chkPlayerOrders";
            this.chkPlayerOrders.Size = new System.Drawing.Size(168, 17);
            this.chkPlayerOrders.TabIndex = 16;
            this.chkPlayerOrders.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_PlayerUnitsBeginwithOrders;
            this.chkPlayerOrders.UseVisualStyleBackColor = true;
            // 
            // lblNewMap
            // 
            this.lblNewMap.AutoSize = true;
            this.lblNewMap.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_Usethistoloadthedata", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblNewMap.Location = new System.Drawing.Point(248, 128);
            this.lblNewMap.Name = "lblNewMap";
            this.lblNewMap.Size = new System.Drawing.Size(229, 13);
            this.lblNewMap.TabIndex = 13;
            this.lblNewMap.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_Usethistoloadthedata;
            // 
            // btnAddNewMap
            // 
            this.btnAddNewMap.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_AddNewMap", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnAddNewMap.Location = new System.Drawing.Point(121, 123);
            this.btnAddNewMap.Name = "btnAddNewMap";
            this.btnAddNewMap.Size = new System.Drawing.Size(121, 23);
            this.btnAddNewMap.TabIndex = 11;
            this.btnAddNewMap.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_AddNewMap;
            this.btnAddNewMap.UseVisualStyleBackColor = true;
            this.btnAddNewMap.Click += new System.EventHandler(this.btnAddNewMap_Click);
            // 
            // lblExtractMaps
            // 
            this.lblExtractMaps.AutoSize = true;
            this.lblExtractMaps.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_Dothisonlyonceafterinstall", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblExtractMaps.Location = new System.Drawing.Point(248, 99);
            this.lblExtractMaps.Name = "lblExtractMaps";
            this.lblExtractMaps.Size = new System.Drawing.Size(142, 13);
            this.lblExtractMaps.TabIndex = 10;
            this.lblExtractMaps.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_Dothisonlyonceafterinstall;
            // 
            // btnExtractAllMaps
            // 
            this.btnExtractAllMaps.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_ExtractAllMaps", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnExtractAllMaps.Location = new System.Drawing.Point(121, 93);
            this.btnExtractAllMaps.Name = "btnExtractAllMaps";
            this.btnExtractAllMaps.Size = new System.Drawing.Size(121, 24);
            this.btnExtractAllMaps.TabIndex = 9;
            this.btnExtractAllMaps.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_ExtractAllMaps;
            this.btnExtractAllMaps.UseVisualStyleBackColor = true;
            this.btnExtractAllMaps.Click += new System.EventHandler(this.btnExtractAllMaps_Click);
            // 
            // chkConsumption
            // 
            this.chkConsumption.AutoSize = true;
            this.chkConsumption.Checked = true;
            this.chkConsumption.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkConsumption.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_FuelAmmoComsumptionEnabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkConsumption.Location = new System.Drawing.Point(121, 152);
            this.chkConsumption.Name = "chkConsumption";
            this.chkConsumption.Size = new System.Drawing.Size(188, 17);
            this.chkConsumption.TabIndex = 14;
            this.chkConsumption.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_FuelAmmoComsumptionEnabled;
            this.chkConsumption.UseVisualStyleBackColor = true;
            // 
            // lblFolderSave
            // 
            this.lblFolderSave.AutoSize = true;
            this.lblFolderSave.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_SaveFolder", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblFolderSave.Location = new System.Drawing.Point(12, 61);
            this.lblFolderSave.Name = "lblFolderSave";
            this.lblFolderSave.Size = new System.Drawing.Size(64, 13);
            this.lblFolderSave.TabIndex = 6;
            this.lblFolderSave.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_SaveFolder;
            // 
            // lblFolderMission
            // 
            this.lblFolderMission.AutoSize = true;
            this.lblFolderMission.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_MissionFolder", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblFolderMission.Location = new System.Drawing.Point(12, 35);
            this.lblFolderMission.Name = "lblFolderMission";
            this.lblFolderMission.Size = new System.Drawing.Size(74, 13);
            this.lblFolderMission.TabIndex = 3;
            this.lblFolderMission.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_MissionFolder;
            // 
            // lblFolderGame
            // 
            this.lblFolderGame.AutoSize = true;
            this.lblFolderGame.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmSettings_MenofWarFolder", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblFolderGame.Location = new System.Drawing.Point(12, 9);
            this.lblFolderGame.Name = "lblFolderGame";
            this.lblFolderGame.Size = new System.Drawing.Size(95, 13);
            this.lblFolderGame.TabIndex = 0;
            this.lblFolderGame.Text = global::CampaignGenerator.Properties.Settings.Default.frmSettings_MenofWarFolder;
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(697, 321);
            this.Controls.Add(this.chkNoNightBattles);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.chkEasy);
            this.Controls.Add(this.chkPlayerOrders);
            this.Controls.Add(this.lblNewMap);
            this.Controls.Add(this.btnAddNewMap);
            this.Controls.Add(this.lblExtractMaps);
            this.Controls.Add(this.btnExtractAllMaps);
            this.Controls.Add(this.chkConsumption);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnFolderSave);
            this.Controls.Add(this.txtFolderSave);
            this.Controls.Add(this.lblFolderSave);
            this.Controls.Add(this.btnFolderMission);
            this.Controls.Add(this.txtFolderMission);
            this.Controls.Add(this.lblFolderMission);
            this.Controls.Add(this.btnFolderGame);
            this.Controls.Add(this.txtFolderGame);
            this.Controls.Add(this.lblFolderGame);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(497, 357);
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblFolderGame;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        private System.Windows.Forms.Button btnFolderGame;
        private System.Windows.Forms.Button btnFolderMission;
        private System.Windows.Forms.Label lblFolderMission;
        private System.Windows.Forms.Button btnFolderSave;
        private System.Windows.Forms.Label lblFolderSave;
        public System.Windows.Forms.TextBox txtFolderGame;
        public System.Windows.Forms.TextBox txtFolderMission;
        public System.Windows.Forms.TextBox txtFolderSave;
        public System.Windows.Forms.CheckBox chkConsumption;
        private System.Windows.Forms.Button btnExtractAllMaps;
        private System.Windows.Forms.Label lblExtractMaps;
        private System.Windows.Forms.Button btnAddNewMap;
        private System.Windows.Forms.Label lblNewMap;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        public System.Windows.Forms.CheckBox chkPlayerOrders;
        public System.Windows.Forms.CheckBox chkEasy;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnDone;
        public System.Windows.Forms.CheckBox chkNoNightBattles;
        public System.Windows.Forms.Label lblVersion;
    }
}
