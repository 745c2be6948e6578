/*
 * Shows one unit's details in a dialog and lets the player change its camouflage and pay points to
 * refuel it. The constructor builds the name, picture, description, inventory and fuel lines from
 * the Entity and, when given, its EntityType, then calls UpdateRefuel to set the refuel button and
 * the points label. Refuelling and camouflage choices are applied to the stored entity, and points
 * are spent from a private balance; getEntity and getCurrency return both.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CampaignGenerator
{
    /// <summary>
    /// Shows a unit's type, picture, description, inventory and fuel. The player may pick its
    /// camouflage among the type's texture numbers and, for points, refuel a vehicle that came
    /// back from a battle with part of its fuel.
    /// </summary>
    public class frmDetails : Form
    {
        /// <summary>
        /// Points spent per refuel; a balance of 9 leaves the refuel button disabled.
        /// </summary>
        public const int RefuelCost = 10;

        private Label lblName;
        private PictureBox picUnit;
        private TextBox txtDetails;
        private Label lblCamouflage;
        private ComboBox cboCamouflage;
        private Button btnRefuel;
        private Label lblCurrency;
        private Button btnDone;

        private Entity _entity;
        private EntityType _entityType;
        private int _currency;

        /// <summary>
        /// entityType is null for a squad member, whose details then show its type only.
        /// </summary>
        public frmDetails(Entity entity, EntityType entityType, int currency)
        {
            InitializeComponent();
            _entity = entity;
            _entityType = entityType;
            _currency = currency;

            lblName.Text = entity.Type;
            string details = string.Empty;
            if (entityType != null)
            {
                lblName.Text = entityType.name + " (" + entity.Type + ")";
                details = entityType.description.TrimEnd() + Environment.NewLine + Environment.NewLine;
                if (entityType.picture != null && File.Exists(Path.Combine(Application.StartupPath, entityType.picture)))
                {
                    picUnit.Image = new Bitmap(Path.Combine(Application.StartupPath, entityType.picture).Replace('\\', '/'));
                }
                string[] texnumbers = entityType.getTexNumbers();
                if (texnumbers != null)
                {
                    cboCamouflage.Items.AddRange(texnumbers);
                    // Setting the selection raises SelectedIndexChanged, so the camouflage handler
                    // may already write TexModDir and TexModNum here.
                    cboCamouflage.SelectedItem = entity.TexModNum;
                    cboCamouflage.Enabled = true;
                }
            }
            details += "Inventory: " + (entity.Inventory == null ? "default loadout" : entity.Inventory);
            if (!entity.Human)
            {
                // A negative FuelBag means a full tank; zero or more is the amount left.
                details += Environment.NewLine + "Fuel: " + (entity.FuelBag < 0 ? "full" : Local.FloatToString(entity.FuelBag) + " left");
            }
            txtDetails.Text = details;
            btnRefuel.Text = "Refuel (cost " + RefuelCost + ")";
            UpdateRefuel();
        }

        public Entity getEntity()
        {
            return _entity;
        }

        public int getCurrency()
        {
            return _currency;
        }

        /// <summary>
        /// A vehicle carries a fuel amount only when it came back from a battle with part of its
        /// fuel; refuelling takes the amount away, so that it starts the next battle full.
        /// </summary>
        private void UpdateRefuel()
        {
            // Enabled only for a vehicle with a partial tank (FuelBag zero or more) and at least
            // RefuelCost points.
            btnRefuel.Enabled = !_entity.Human && _entity.FuelBag >= 0 && _currency >= RefuelCost;
            lblCurrency.Text = "Procurement Points: " + _currency;
        }

        private void btnRefuel_Click(object sender, EventArgs e)
        {
            // The same test as UpdateRefuel is repeated, so points are spent only when all three
            // conditions hold.
            if (!_entity.Human && _entity.FuelBag >= 0 && _currency >= RefuelCost)
            {
                _currency -= RefuelCost;
                _entity.FuelBag = -1.0F;
                // The fuel line is the last one the constructor builds, so everything from the
                // last "Fuel: " onward is replaced and the earlier lines are kept.
                txtDetails.Text = txtDetails.Text.Substring(0, txtDetails.Text.LastIndexOf("Fuel: ")) + "Fuel: full";
            }
            UpdateRefuel();
        }

        private void cboCamouflage_SelectedIndexChanged(object sender, EventArgs e)
        {
            string texnumber = (string)cboCamouflage.SelectedItem;
            // Items are only added when an EntityType was given, so the handler reaches
            // _entityType only with a value; a null item means nothing is selected.
            if (texnumber != null && _entityType.hasTexNumber(texnumber))
            {
                _entity.TexModDir = _entityType.texfile;
                _entity.TexModNum = texnumber;
            }
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.picUnit = new System.Windows.Forms.PictureBox();
            this.txtDetails = new System.Windows.Forms.TextBox();
            this.lblCamouflage = new System.Windows.Forms.Label();
            this.cboCamouflage = new System.Windows.Forms.ComboBox();
            this.btnRefuel = new System.Windows.Forms.Button();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.btnDone = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picUnit)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 9);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(460, 13);
            this.lblName.TabIndex = 0;
            // 
            // picUnit
            // 
            this.picUnit.Location = new System.Drawing.Point(12, 28);
            this.picUnit.Name = "picUnit";
            this.picUnit.Size = new System.Drawing.Size(140, 167);
            this.picUnit.TabIndex = 1;
            this.picUnit.TabStop = false;
            // 
            // txtDetails
            // 
            this.txtDetails.Location = new System.Drawing.Point(158, 28);
            this.txtDetails.Multiline = true;
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDetails.Size = new System.Drawing.Size(314, 167);
            this.txtDetails.TabIndex = 2;
            this.txtDetails.TabStop = false;
            // 
            // lblCamouflage
            // 
            this.lblCamouflage.Location = new System.Drawing.Point(12, 207);
            this.lblCamouflage.Name = "lblCamouflage";
            this.lblCamouflage.Size = new System.Drawing.Size(140, 13);
            this.lblCamouflage.TabIndex = 3;
            this.lblCamouflage.Text = "Camouflage";
            // 
            // cboCamouflage
            // 
            this.cboCamouflage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCamouflage.Enabled = false;
            this.cboCamouflage.Location = new System.Drawing.Point(158, 204);
            this.cboCamouflage.Name = "cboCamouflage";
            this.cboCamouflage.Size = new System.Drawing.Size(140, 21);
            this.cboCamouflage.TabIndex = 4;
            this.cboCamouflage.SelectedIndexChanged += new System.EventHandler(this.cboCamouflage_SelectedIndexChanged);
            // 
            // btnRefuel
            // 
            this.btnRefuel.Location = new System.Drawing.Point(12, 236);
            this.btnRefuel.Name = "btnRefuel";
            this.btnRefuel.Size = new System.Drawing.Size(140, 23);
            this.btnRefuel.TabIndex = 5;
            this.btnRefuel.UseVisualStyleBackColor = true;
            this.btnRefuel.Click += new System.EventHandler(this.btnRefuel_Click);
            // 
            // lblCurrency
            // 
            this.lblCurrency.Location = new System.Drawing.Point(158, 241);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(200, 13);
            this.lblCurrency.TabIndex = 6;
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(368, 236);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(104, 23);
            this.btnDone.TabIndex = 7;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // frmDetails
            // 
            this.AcceptButton = this.btnDone;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 271);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.picUnit);
            this.Controls.Add(this.txtDetails);
            this.Controls.Add(this.lblCamouflage);
            this.Controls.Add(this.cboCamouflage);
            this.Controls.Add(this.btnRefuel);
            this.Controls.Add(this.lblCurrency);
            this.Controls.Add(this.btnDone);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDetails";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Unit Details";
            ((System.ComponentModel.ISupportInitialize)(this.picUnit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
