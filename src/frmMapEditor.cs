using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CampaignGenerator
{
    /// <summary>
    /// Allows the user to edit the selected map's Zones and map description.
    /// </summary>
    public class frmMapEditor : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ScrollPictureBox picMission;
        private Button btnDone;
        private ComboBox cboSelectMap;
        private Label lblSelectMap;
        private Label lblEdge;
        private ListBox lstEdge;
        private GroupBox grpZoneType;
        private CheckBox chkEntrenchment;
        private CheckBox chkInvasion;
        private Label lblCategory;
        private ComboBox cboCategory;
        private CheckedListBox lstRegion;
        private Label lblSeason;
        private ComboBox cboSeason;
        private Label lblRegion;
        private Button btnSave;

        private MapManager _mapmanager;
        private Map _map;
        private Bitmap _bmp;
        private int edge;
        private Point startPoint;
        /// <summary>
        /// One slot per edge, indexed by the lstEdge selection. It holds the default zones for a
        /// map with no Zones array until the user keeps a drawn zone.
        /// </summary>
        private Zone[] edgeZones = new Zone[4];

        /// <summary>
        /// Map units added beyond each map edge when mapping to the minimap. convertRectangle,
        /// convertPosition and convertFromScreenPixel must all use the same margin, or drawn shapes
        /// and mouse input no longer line up. With edges 0 and 4000, the span runs from -500 to
        /// 4500, which is 5000 units; on a 500 pixel image that is 10 units per pixel.
        /// </summary>
        public const int FogMargin = 500;

        /// <summary>
        /// Initializes the form with the given MapManager.
        /// </summary>
        /// <param name="mapmanager">Campaign with which to dislay maps and map information.</param>
        public frmMapEditor(MapManager mapmanager)
        {
            InitializeComponent();
            this._mapmanager = mapmanager;

            //Populates the maps listbox
            foreach (Map ma in _mapmanager.Maps)
            {
                cboSelectMap.Items.Add(ma.MapFilename);
            }

            //Selects the left edge by default
            lstEdge.SelectedIndex = 0;

            //Adds all the categories to the combobox
            for (int i = 0; i < _mapmanager.Categories.Length; i++)
            {
                string category = _mapmanager.Categories[i];
                // Empty entries are skipped, so combo positions can differ from array positions.
                // findIndex and UpdateForm map between them by text.
                if (category != string.Empty)
                {
                    cboCategory.Items.Add(category);
                }
            }

            //Adds all the regions to the checkbox
            for (int i = 0; i < _mapmanager.Regions.Length; i++)
            {
                string region = _mapmanager.Regions[i];
                // Empty regions are skipped here too, so UpdateForm finds list entries by name
                // rather than by array index.
                if (region != string.Empty)
                {
                    lstRegion.Items.Add(region);
                }
            }

            //Adds all the seasons to the combobox
            for (int i = 0; i < _mapmanager.Seasons.Length; i++)
            {
                string season = _mapmanager.Seasons[i];
                if (season != string.Empty)
                {
                    cboSeason.Items.Add(season);
                }
            }
        }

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

        /// <summary>
        /// Creates and lays out the form's controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMapEditor));
            this.btnDone = new System.Windows.Forms.Button();
            this.cboSelectMap = new System.Windows.Forms.ComboBox();
            this.lblSelectMap = new System.Windows.Forms.Label();
            this.lblEdge = new System.Windows.Forms.Label();
            this.lstEdge = new System.Windows.Forms.ListBox();
            this.grpZoneType = new System.Windows.Forms.GroupBox();
            this.chkEntrenchment = new System.Windows.Forms.CheckBox();
            this.chkInvasion = new System.Windows.Forms.CheckBox();
            this.lblCategory = new System.Windows.Forms.Label();
            this.cboCategory = new System.Windows.Forms.ComboBox();
            this.lstRegion = new System.Windows.Forms.CheckedListBox();
            this.lblSeason = new System.Windows.Forms.Label();
            this.cboSeason = new System.Windows.Forms.ComboBox();
            this.lblRegion = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.picMission = new ScrollPictureBox();
            this.grpZoneType.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDone
            // 
            this.btnDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDone.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmMapEditor_Done", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnDone.Location = new System.Drawing.Point(516, 411);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(104, 23);
            this.btnDone.TabIndex = 7;
            this.btnDone.Text = global::CampaignGenerator.Properties.Settings.Default.frmMapEditor_Done;
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // cboSelectMap
            // 
            this.cboSelectMap.DropDownWidth = 300;
            this.cboSelectMap.FormattingEnabled = true;
            this.cboSelectMap.Location = new System.Drawing.Point(112, 9);
            this.cboSelectMap.Name = "cboSelectMap";
            this.cboSelectMap.Size = new System.Drawing.Size(165, 21);
            this.cboSelectMap.TabIndex = 0;
            this.cboSelectMap.SelectedIndexChanged += new System.EventHandler(this.cboSelectMap_SelectedIndexChanged);
            // 
            // lblSelectMap
            // 
            this.lblSelectMap.AutoSize = true;
            this.lblSelectMap.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmMapEditor_SelectMaptoEdit", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblSelectMap.Location = new System.Drawing.Point(12, 12);
            this.lblSelectMap.Name = "lblSelectMap";
            this.lblSelectMap.Size = new System.Drawing.Size(94, 13);
            this.lblSelectMap.TabIndex = 32;
            this.lblSelectMap.Text = global::CampaignGenerator.Properties.Settings.Default.frmMapEditor_SelectMaptoEdit;
            // 
            // lblEdge
            // 
            this.lblEdge.AutoSize = true;
            this.lblEdge.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmMapEditor_SelectEdgetoEdit", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblEdge.Location = new System.Drawing.Point(12, 36);
            this.lblEdge.Name = "lblEdge";
            this.lblEdge.Size = new System.Drawing.Size(98, 13);
            this.lblEdge.TabIndex = 33;
            this.lblEdge.Text = global::CampaignGenerator.Properties.Settings.Default.frmMapEditor_SelectEdgetoEdit;
            // 
            // lstEdge
            // 
            this.lstEdge.FormattingEnabled = true;
            this.lstEdge.Items.AddRange(new object[] {
            "Left Edge",
            "Top Edge",
            "Right Edge",
            "Bottom Edge"});
            this.lstEdge.Location = new System.Drawing.Point(112, 36);
            this.lstEdge.Name = "lstEdge";
            this.lstEdge.Size = new System.Drawing.Size(165, 56);
            this.lstEdge.TabIndex = 1;
            this.lstEdge.SelectedIndexChanged += new System.EventHandler(this.lstEdge_SelectedIndexChanged);
            // 
            // grpZoneType
            // 
            this.grpZoneType.Controls.Add(this.chkEntrenchment);
            this.grpZoneType.Controls.Add(this.chkInvasion);
            this.grpZoneType.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmMapEditor_Edge", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.grpZoneType.Enabled = false;
            this.grpZoneType.Location = new System.Drawing.Point(112, 98);
            this.grpZoneType.Name = "grpZoneType";
            this.grpZoneType.Size = new System.Drawing.Size(165, 66);
            this.grpZoneType.TabIndex = 2;
            this.grpZoneType.TabStop = false;
            this.grpZoneType.Text = global::CampaignGenerator.Properties.Settings.Default.frmMapEditor_Edge;
            // 
            // chkEntrenchment
            // 
            this.chkEntrenchment.AutoSize = true;
            this.chkEntrenchment.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmMapEditor_Entrenchment", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkEntrenchment.Location = new System.Drawing.Point(6, 42);
            this.chkEntrenchment.Name = "chkEntrenchment";
            this.chkEntrenchment.Size = new System.Drawing.Size(92, 17);
            this.chkEntrenchment.TabIndex = 1;
            this.chkEntrenchment.Text = global::CampaignGenerator.Properties.Settings.Default.frmMapEditor_Entrenchment;
            this.chkEntrenchment.UseVisualStyleBackColor = true;
            this.chkEntrenchment.CheckedChanged += new System.EventHandler(this.chkEntrenchment_CheckedChanged);
            // 
            // chkInvasion
            // 
            this.chkInvasion.AutoSize = true;
            this.chkInvasion.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmMapEditor_InvasionBeach", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkInvasion.Location = new System.Drawing.Point(6, 19);
            this.chkInvasion.Name = "chkInvasion";
            this.chkInvasion.Size = new System.Drawing.Size(100, 17);
            this.chkInvasion.TabIndex = 0;
            this.chkInvasion.Text = global::CampaignGenerator.Properties.Settings.Default.frmMapEditor_InvasionBeach;
            this.chkInvasion.UseVisualStyleBackColor = true;
            this.chkInvasion.CheckedChanged += new System.EventHandler(this.chkInvasion_CheckedChanged);
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmMapEditor_SelectCategory", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblCategory.Location = new System.Drawing.Point(12, 173);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(82, 13);
            this.lblCategory.TabIndex = 35;
            this.lblCategory.Text = global::CampaignGenerator.Properties.Settings.Default.frmMapEditor_SelectCategory;
            // 
            // cboCategory
            // 
            this.cboCategory.Enabled = false;
            this.cboCategory.FormattingEnabled = true;
            this.cboCategory.Location = new System.Drawing.Point(112, 170);
            this.cboCategory.Name = "cboCategory";
            this.cboCategory.Size = new System.Drawing.Size(165, 21);
            this.cboCategory.TabIndex = 3;
            this.cboCategory.SelectedIndexChanged += new System.EventHandler(this.cboCategory_SelectedIndexChanged);
            // 
            // lstRegion
            // 
            this.lstRegion.Enabled = false;
            this.lstRegion.FormattingEnabled = true;
            this.lstRegion.Location = new System.Drawing.Point(112, 197);
            this.lstRegion.Name = "lstRegion";
            this.lstRegion.Size = new System.Drawing.Size(165, 79);
            this.lstRegion.TabIndex = 4;
            this.lstRegion.SelectedIndexChanged += new System.EventHandler(this.lstRegion_SelectedIndexChanged);
            // 
            // lblSeason
            // 
            this.lblSeason.AutoSize = true;
            this.lblSeason.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmMapEditor_SelectSeason", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblSeason.Location = new System.Drawing.Point(12, 285);
            this.lblSeason.Name = "lblSeason";
            this.lblSeason.Size = new System.Drawing.Size(76, 13);
            this.lblSeason.TabIndex = 38;
            this.lblSeason.Text = global::CampaignGenerator.Properties.Settings.Default.frmMapEditor_SelectSeason;
            // 
            // cboSeason
            // 
            this.cboSeason.Enabled = false;
            this.cboSeason.FormattingEnabled = true;
            this.cboSeason.Location = new System.Drawing.Point(112, 282);
            this.cboSeason.Name = "cboSeason";
            this.cboSeason.Size = new System.Drawing.Size(165, 21);
            this.cboSeason.TabIndex = 5;
            this.cboSeason.SelectedIndexChanged += new System.EventHandler(this.cboSeason_SelectedIndexChanged);
            // 
            // lblRegion
            // 
            this.lblRegion.AutoSize = true;
            this.lblRegion.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmMapEditor_SelectRegions", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblRegion.Location = new System.Drawing.Point(12, 197);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new System.Drawing.Size(85, 13);
            this.lblRegion.TabIndex = 39;
            this.lblRegion.Text = global::CampaignGenerator.Properties.Settings.Default.frmMapEditor_SelectRegions;
            // 
            // btnSave
            // 
            this.btnSave.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmMapEditor_SaveMapProperties", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnSave.Location = new System.Drawing.Point(112, 309);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(165, 23);
            this.btnSave.TabIndex = 40;
            this.btnSave.Text = global::CampaignGenerator.Properties.Settings.Default.frmMapEditor_SaveMapProperties;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Enabled = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // picMission
            // 
            this.picMission.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picMission.AutoScroll = true;
            this.picMission.Enabled = false;
            this.picMission.Image = null;
            this.picMission.Location = new System.Drawing.Point(283, 12);
            this.picMission.Name = "picMission";
            this.picMission.Size = new System.Drawing.Size(337, 379);
            this.picMission.TabIndex = 6;
            this.picMission.TabStop = false;
            this.picMission.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picMission_MouseMove);
            this.picMission.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMission_MouseDown);
            this.picMission.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMission_MouseUp);
            // 
            // frmMapEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 446);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblRegion);
            this.Controls.Add(this.lblSeason);
            this.Controls.Add(this.cboSeason);
            this.Controls.Add(this.lstRegion);
            this.Controls.Add(this.lblCategory);
            this.Controls.Add(this.cboCategory);
            this.Controls.Add(this.grpZoneType);
            this.Controls.Add(this.lstEdge);
            this.Controls.Add(this.lblEdge);
            this.Controls.Add(this.lblSelectMap);
            this.Controls.Add(this.cboSelectMap);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.picMission);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "frmMapEditor_MapDataEditor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(420, 380);
            this.Name = "frmMapEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = global::CampaignGenerator.Properties.Settings.Default.frmMapEditor_MapDataEditor;
            this.grpZoneType.ResumeLayout(false);
            this.grpZoneType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Accepts all final changes and closes the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDone_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fills the picturebox with an image of the map and resets all 
        /// the information in the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboSelectMap_SelectedIndexChanged(object sender, EventArgs e)
        {
            //finds the map that matches the selected filename
            this._map = _mapmanager.getMap(cboSelectMap.SelectedItem.ToString());

            //Resets all the map-dependent values
            if (_bmp != null)
            {
                // The cached clean image belongs to the previous map. Leaving _bmp null makes
                // displayCurrentMap load the new map's minimap from file.
                _bmp.Dispose();
            }
            _bmp = null;
            startPoint = new Point();
            // Default zones computed for the previous map must not carry over to this one.
            edgeZones = new Zone[4];

            //Resets the scrollbar
            picMission.ScrollTo(0, 0);

            //Updates the whole form
            UpdateForm();
        }

        /// <summary>
        /// Updates the checkboxes for the current edge.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstEdge_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateForm();
        }

        /// <summary>
        /// Unchecks the entrenchment checkbox if invasion beach is checked and marks the
        /// current edge's zone as an invasion beach; unchecking it clears that mark.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkInvasion_CheckedChanged(object sender, EventArgs e)
        {
            if (chkInvasion.Checked)
            {
                chkEntrenchment.Checked = false;
                // Type 1 marks an invasion beach, 2 an entrenchment and 0 neither. The line above
                // unchecks entrenchment first, and that handler clears type 2 before type 1 is set
                // here.
                _map.Zones[edge].Type = 1;
            }
            else if (_map.Zones != null && _map.Zones[edge].Type == 1)
            {
                // Clears only its own mark, so a zone already marked as an entrenchment keeps type
                // 2.
                _map.Zones[edge].Type = 0;
            }
        }

        /// <summary>
        /// Unchecks the invasion beach checkbox if entrenchment is checked and marks the
        /// current edge's zone as an entrenchment; unchecking it clears that mark.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkEntrenchment_CheckedChanged(object sender, EventArgs e)
        {
            if (chkEntrenchment.Checked)
            {
                chkInvasion.Checked = false;
                _map.Zones[edge].Type = 2;
            }
            else if (_map.Zones != null && _map.Zones[edge].Type == 2)
            {
                // Clears only its own mark, so a zone already marked as an invasion beach keeps
                // type 1.
                _map.Zones[edge].Type = 0;
            }
        }

        /// <summary>
        /// Sets the map category to the index of the selected combo box item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the position in the full Categories array, not the combo position, since
            // empty entries were skipped. The value is -1 if no entry matches the text.
            _map.Category = this.findIndex(cboCategory, _mapmanager.Categories);
        }

        /// <summary>
        /// Sets the map region string from the checked regions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            string mapregion = null;

            for (int i = 0; i < _mapmanager.Regions.Length; i++)
            {
                // The region is stored as comma-separated indexes into the full Regions array;
                // checking the entries at indexes 1 and 3 gives "1,3". With nothing checked the
                // string stays null.
                if (lstRegion.CheckedItems.Count > 0 &&
                    lstRegion.CheckedItems.Contains(_mapmanager.Regions[i]))
                {

                    mapregion += i + ",";
                }
            }
            if (mapregion != null)
            {
                // Drops the comma left after the last index.
                mapregion = mapregion.TrimEnd(',');
            }
            _map.Region = mapregion;
        }

        /// <summary>
        /// Sets the map season to the index of the selected combo box item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboSeason_SelectedIndexChanged(object sender, EventArgs e)
        {
            _map.Season = this.findIndex(cboSeason, _mapmanager.Seasons);
        }

        /// <summary>
        /// Takes a ComboBox box and finds the index in the array of the string matching
        /// the combo box's selected item.
        /// </summary>
        /// <param name="combo">ComboBox whose index is to be evaluated.</param>
        /// <param name="stringArray">Array of string containing the items that were used to build the ComboBox.</param>
        /// <returns></returns>
        private int findIndex(ComboBox combo, string[] stringArray)
        {
            for (int i = 0; i < stringArray.Length; i++)
            {
                // Compares by text, so when names repeat the first matching index wins.
                if (stringArray[i].Equals(combo.SelectedItem.ToString()))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Updates all the form's controls.
        /// </summary>
        private void UpdateForm()
        {
            //selects which edge the user wants to edit.
            this.edge = lstEdge.SelectedIndex;

            //Sets the name of the groupbox to match the selected edge.
            grpZoneType.Text = lstEdge.SelectedItem.ToString();

            //Resets the Picturebox and misc controls as long as an item is selected.
            if (_map != null)
            {
                //draws the new image.
                this.displayCurrentMap();

                //If no zones are specified, the user cannot specify zone type.
                if (_map.Zones == null)
                {
                    grpZoneType.Enabled = false;
                }
                else
                {
                    grpZoneType.Enabled = true;
                }

                //Checks the appropriate box for the zone edge type.
                if (_map.Zones != null && _map.Zones[edge].Type == 1)
                {
                    chkInvasion.Checked = true;
                }
                else if (_map.Zones != null && _map.Zones[edge].Type == 2)
                {
                    chkEntrenchment.Checked = true;
                }
                else
                {
                    chkInvasion.Checked = false;
                    chkEntrenchment.Checked = false;
                }

                //Sets the index of the combobox to match the map category.
                if (_map.Category > 0)
                {
                    int index = cboCategory.Items.IndexOf(_mapmanager.Categories[_map.Category]);
                    cboCategory.SelectedIndex = index;
                }

                //Removes all the old checks
                foreach (int ind in new System.Collections.ArrayList(lstRegion.CheckedIndices))
                {
                    lstRegion.SetItemCheckState(ind, CheckState.Unchecked);
                }

                //Sets the index of the checkbox to match the map region(s).
                if (_map.Region != null && _map.Region != string.Empty)
                {
                    //Sets the checkbox checks from the map's region string
                    string[] regionstrings = _map.Region.Split(',');
                    foreach (string reg in regionstrings)
                    {
                        // Each part must be an integer string, or Convert.ToInt32 throws. Index 0
                        // is skipped, as with category and season.
                        int regint = Convert.ToInt32(reg);
                        if (regint > 0)
                        {
                            // Looks the entry up by name because skipped empty regions shift list
                            // positions.
                            int index = lstRegion.Items.IndexOf(_mapmanager.Regions[regint]);
                            lstRegion.SetItemCheckState(index, CheckState.Checked);
                        }
                    }
                }

                //Sets the index of the combobox to match the map season.
                if (_map.Season > 0)
                {
                    int index = cboSeason.Items.IndexOf(_mapmanager.Seasons[_map.Season]);
                    cboSeason.SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// Draws the mission bounds rectangle.
        /// </summary>
        /// <param name="bmp">Bitmap on which to draw the mission bounds rectangle.</param>
        private void displayBounds(Bitmap bmp)
        {
            //Gets the bounds from the map
            float boundWest = _map.getBound(Map.Left);
            float boundNorth = _map.getBound(Map.Top);
            float boundEast = _map.getBound(Map.Right);
            float boundSouth = _map.getBound(Map.Bottom);

            //Converts the bounds into a rectangle
            Rectangle boundsRectangle = convertRectangle(bmp, boundWest, boundNorth, boundEast, boundSouth);

            //Draws the rectangle on top of the image.
            Drawing.drawRectangle(bmp, boundsRectangle, Color.Purple);
        }

        /// <summary>
        /// Retrieves the current map image and draws a rectangle for the selected edge.
        /// </summary>
        private void displayCurrentMap()
        {
            Bitmap bmp = null;
            //The image shown so far is released once replaced.
            Image previous = picMission.Image;
            if (_bmp == null)
            {
                // Drops the last three characters of MapFilename and appends "minimap.dds", so
                // "maps/one.xyz" becomes "maps/one.minimap.dds". The file is looked for under the
                // startup folder first, then at the path as given.
                string filepath = Application.StartupPath + "/" + _map.MapFilename.Remove(_map.MapFilename.Length - 3) + "minimap.dds";
                if (!File.Exists(filepath))
                {
                    filepath = _map.MapFilename.Remove(_map.MapFilename.Length - 3) + "minimap.dds";
                }
                bmp = ImageHandler.LoadBitmap(filepath);
            }
            else
            {
                // A map already loaded is redrawn from the clean copy, not reloaded from disk.
                bmp = _bmp;
            }
            if (bmp != null)
            {
                //Clones the image and keeps a copy to draw on.
                _bmp = (Bitmap)bmp.Clone();

                //Draws the setup area and objective circles.
                this.drawOnBitmap(bmp);

                //Puts the new image in the picturebox
                picMission.Image = bmp;
            }
            else
            {
                //If the map doesn't exist, the _nominimap.dds is drawn instead.
                bmp = ImageHandler.LoadBitmap(Application.StartupPath + "\\map\\_nominimap.dds");
                picMission.Image = bmp;
            }
            if (previous != null)
            {
                previous.Dispose();
            }
            // The controls are enabled even when the fallback image is shown.
            picMission.Enabled = true;
            //The map's properties can be edited and saved once a map is chosen.
            cboCategory.Enabled = true;
            lstRegion.Enabled = true;
            cboSeason.Enabled = true;
            btnSave.Enabled = true;
        }

        /// <summary>
        /// Takes a bitmap and draws the objective markers and deployment zone rectangle
        /// on top.
        /// </summary>
        /// <param name="bmp">Bitmap to draw onto.</param>
        private void drawOnBitmap(Bitmap bmp)
        {
            //Draws the mission bounds rectangle
            displayBounds(bmp);

            //Draws the setup area rectangle
            drawSetupArea(bmp, edge, 0.1f);

            //Draws the objective markers
            displayMarkers(bmp);
        }

        /// <summary>
        /// Converts a rectangle given in map coordinates into a pixel rectangle on the bitmap.
        /// </summary>
        /// <param name="bmp">Bitmap image the rectangle is measured on.</param>
        /// <param name="X1">Float value denoting the west-most edge of the rectangle.</param>
        /// <param name="Y1">Float value denoting the north-most edge of the rectangle.</param>
        /// <param name="X2">Float value denoting the east-most edge of the rectangle.</param>
        /// <param name="Y2">Float value denoting the south-most edge of the rectangle.</param>
        private Rectangle convertRectangle(Bitmap bmp, float X1, float Y1, float X2, float Y2)
        {
            // For edges 0 and 4000, the span is -500 to 4500 (5000 units). X1 = 1000 on a 500
            // pixel image then lands at (1500 / 5000) * 500 = 150.
            float edgeWest = _map.getEdge(Map.Left) - FogMargin;
            float edgeNorth = _map.getEdge(Map.Top) - FogMargin;
            float edgeEast = _map.getEdge(Map.Right) + FogMargin;
            float edgeSouth = _map.getEdge(Map.Bottom) + FogMargin;
            float gameXPixels = edgeEast - edgeWest;
            float gameYPixels = edgeSouth - edgeNorth;

            float convertedX = (X1 - edgeWest) / gameXPixels;
            float convertedY = (Y1 - edgeNorth) / gameYPixels;
            int drawX = Convert.ToInt32(convertedX * bmp.Width);
            int drawY = Convert.ToInt32(convertedY * bmp.Height);

            // The width comes from X2 - X1, so X2 must lie east of X1 and Y2 south of Y1.
            // Otherwise the size is negative.
            float convertedWidth = (X2 - X1) / gameXPixels;
            float convertedHeight = (Y2 - Y1) / gameYPixels;
            int drawWidth = Convert.ToInt32(convertedWidth * bmp.Width);
            int drawHeight = Convert.ToInt32(convertedHeight * bmp.Height);

            return new Rectangle(drawX, drawY, drawWidth, drawHeight);
        }

        /// <summary>
        /// Draws the selected deployment zone on the bitmap. If the map has a zone for the edge,
        /// that zone is drawn. Otherwise, a default deployment zone is created and drawn.
        /// </summary>
        /// <param name="bmp">Bitmap to draw deployment zone onto.</param>
        /// <param name="edge">Edge to draw for (Left, Top, Right, Bottom)</param>
        /// <param name="buffer">Float value (0-1.0) denoting percentage of the map from which the default
        /// deployment zone will be drawn, measured from each border.</param>
        private void drawSetupArea(Bitmap bmp, int edge, float buffer)
        {
            // For bounds 0 to 4000 with buffer 0.1, the inset lines fall at 400 and 3600. The left
            // strip is then 150 to 650: 500 units centred on the inset line.
            float X1 = 0.0f, X2 = 0.0f, Y1 = 0.0f, Y2 = 0.0f;

            //If there is an existing zone, retrieve its coordinates from the map
            if (_map.getZone(edge) != null)
            {
                Zone existingZone = _map.getZone(edge);
                X1 = existingZone.X1;
                X2 = existingZone.X2;
                Y1 = existingZone.Y1;
                Y2 = existingZone.Y2;
            }

            //If no zone is specified, create a generic zone along the edge of the map.
            else
            {
                float boundWest = _map.getBound(Map.Left);
                float boundNorth = _map.getBound(Map.Top);
                float boundEast = _map.getBound(Map.Right);
                float boundSouth = _map.getBound(Map.Bottom);

                float xSize = boundEast - boundWest;
                float ySize = boundSouth - boundNorth;

                X1 = boundWest + xSize * buffer;
                Y1 = boundNorth + ySize * buffer;
                X2 = boundEast - xSize * buffer;
                Y2 = boundSouth - ySize * buffer;

                //Creates a default 500 unit wide strip for each edge 
                switch (edge)
                {
                    case Map.Left:
                        X2 = X1 + 250;
                        X1 -= 250;
                        break;
                    case Map.Top:
                        Y2 = Y1 + 250;
                        Y1 -= 250;
                        break;
                    case Map.Right:
                        X1 = X2 - 250;
                        X2 += 250;
                        break;
                    case Map.Bottom:
                        Y1 = Y2 - 250;
                        Y2 += 250;
                        break;
                }

                //Sets the map zone, or the edgezone of there is no zone to begin with.
                if (_map.Zones == null)
                {
                    edgeZones[edge] = new Zone(X1, Y1, X2, Y2);
                }
                else
                {
                    _map.Zones[edge] = new Zone(X1, Y1, X2, Y2);
                }
            }

            // Existing and default zones go through the same conversion, so both are drawn in the
            // same pixel space.
            Rectangle setupArea = convertRectangle(bmp, X1, Y1, X2, Y2);
            Drawing.drawRectangle(bmp, setupArea, Color.CadetBlue);
        }

        /// <summary>
        /// Converts a coordinate within the game's map space to a pixel coordinate on a specific bitmap.
        /// </summary>
        /// <param name="bmp">Bitmap which the pixels are measured on.</param>
        /// <param name="point3D">Map coordinate in question.</param>
        /// <returns>Coordinates converted to the bitmap's pixel space.</returns>
        private Point convertPosition(Bitmap bmp, Point3D point3D)
        {
            return convertPosition(bmp, new PointF(point3D.X, point3D.Y));
        }

        /// <summary>
        /// Converts a coordinate within the game's map space to a pixel coordinate on a specific bitmap.
        /// </summary>
        /// <param name="bmp">Bitmap which the pixels are measured on.</param>
        /// <param name="pointF">Map coordinate in question.</param>
        /// <returns>Coordinates converted to the bitmap's pixel space.</returns>
        private Point convertPosition(Bitmap bmp, PointF pointF)
        {
            float edgeWest = _map.getEdge(Map.Left) - FogMargin;
            float edgeNorth = _map.getEdge(Map.Top) - FogMargin;
            float edgeEast = _map.getEdge(Map.Right) + FogMargin;
            float edgeSouth = _map.getEdge(Map.Bottom) + FogMargin;
            float gameXPixels = edgeEast - edgeWest;
            float gameYPixels = edgeSouth - edgeNorth;

            float convertedX = (pointF.X - edgeWest) / gameXPixels;
            float convertedY = (pointF.Y - edgeNorth) / gameYPixels;
            int drawX = Convert.ToInt32(convertedX * bmp.Width);
            int drawY = Convert.ToInt32(convertedY * bmp.Height);

            return new Point(drawX, drawY);

        }

        /// <summary>
        /// Converts a pixel coordinate on a specific bitmap to a coordinate within the game pixelspace.
        /// </summary>
        /// <param name="bmp">Bitmap on which the pixel exists, is measured.</param>
        /// <param name="pixelX">X pixel value to convert.</param>
        /// <param name="pixelY">Y pixel value to convert.</param>
        /// <returns></returns>
        private PointF convertFromScreenPixel(Bitmap bmp, int pixelX, int pixelY)
        {
            float presentX = pixelX;
            float presentY = pixelY;

            //Gets the bounds of the map
            float edgeWest = _map.getEdge(Map.Left) - FogMargin;
            float edgeNorth = _map.getEdge(Map.Top) - FogMargin;
            float edgeEast = _map.getEdge(Map.Right) + FogMargin;
            float edgeSouth = _map.getEdge(Map.Bottom) + FogMargin;
            float gameXPixels = edgeEast - edgeWest;
            float gameYPixels = edgeSouth - edgeNorth;

            //Calculates the map coordinate
            float convertedX = presentX / bmp.Width;
            float convertedY = presentY / bmp.Height;
            // This is the inverse of convertPosition, rounded to whole map units. Pixel 150 of 500
            // over a 5000 unit span with west edge -500 gives 0.3 * 5000 - 500 = 1000.
            int drawX = Convert.ToInt32((convertedX * gameXPixels) + edgeWest);
            int drawY = Convert.ToInt32((convertedY * gameYPixels) + edgeNorth);

            return new PointF(drawX, drawY);
        }

        /// <summary>
        /// Draws markers exemplifying the map's objective.
        /// </summary>
        /// <param name="bmp"></param>
        private void displayMarkers(Bitmap bmp)
        {
            if (_map.Objectives.Count > 0)
            {
                string type = _map.Objectives[0].GetType().ToString();
                for (int i = 0; i < _map.Objectives.Count; i++)
                {
                    if (type.Equals("System.Drawing.PointF"))
                    {
                        //Draws a quick red mark for each objective in the vector
                        Drawing.drawCircle(bmp, convertPosition(bmp, _map.Objectives[i]), Color.Red, 10, 3);
                    }
                    else
                    {
                        //Draws a quick red mark for each objective in the vector
                        Drawing.drawCircle(bmp, convertPosition(bmp, _map.Objectives[i]), Color.Red, 10, 3);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the map properties back to the xml.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            FileHandlerXML xml = new FileHandlerXML(_map.XmlFilename);

            xml.ReadXML();
            // Nothing is written to the file when UpdateMap reports that the map is not in it.
            bool isSaved = xml.UpdateMap(_map);
            if (isSaved)
            {
                xml.WriteXML();
                MessageBox.Show("Map data saved (current map only)", "Save Successful");
            }
            else
            {
                MessageBox.Show("Unable to save map data (map not found in xml)", "Save Failed");
            }
        }


        /// <summary>
        /// Draws a white rectangle around the specified setup zone as the user drags the mouse.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picMission_MouseMove(object sender, MouseEventArgs e)
        {
            // Acts only while the left button is held and a map image has been loaded.
            if (e.Button == MouseButtons.Left && _bmp != null)
            {
                Graphics g = Graphics.FromImage(picMission.Image);

                //Clones the image of the map and redraws all the markers and zones.
                Bitmap tempBmp = (Bitmap)_bmp.Clone();
                drawOnBitmap(tempBmp);

                //Gets the start point of the rectangle to be drawn
                int x1 = Math.Min(e.X, startPoint.X);
                int y1 = Math.Min(e.Y, startPoint.Y);

                //Gets the width and height of the rectangle to be drawn;
                int width = Math.Max(e.X, startPoint.X) - x1;
                int height = Math.Max(e.Y, startPoint.Y) - y1;

                //Draws the rectangle onto the tempbitmap, not the permanent image.
                Rectangle rectToDraw = new Rectangle(x1, y1, width, height);
                Drawing.drawRectangle(tempBmp, rectToDraw, Color.White);

                //Redraws the image of the map with the new deployment zone.
                g.DrawImage(tempBmp, 0, 0);
                g.Dispose();
                tempBmp.Dispose();

                //Refreshes the form to redraw the picmission object.
                this.Refresh();
            }
        }

        /// <summary>
        /// Updates the form when the user is finished drawing the setup zone.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picMission_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && _bmp != null)
            {
                // The default button is No, so pressing Enter discards the drawn zone.
                if (MessageBox.Show("Keep this new deployment zone?", "Yes or No", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Point endPoint = new Point(e.X, e.Y);

                    //If no zone data exists, default zone data is created and stored.
                    if (_map.Zones == null)
                    {
                        // Copies the default edge zones into the map so every edge has a zone
                        // before the dragged one replaces the selected edge.
                        _map.Zones = (Zone[])edgeZones.Clone();

                        //Once the newly cloned map is created, it is redrawn for each edge
                        //to leave out the white rectangle.
                        for (int i = 0; i < 4; i++)
                        {
                            // Runs drawSetupArea for each edge on a throwaway copy of the clean
                            // image. Only its effect on the zones matters; the drawing is never
                            // shown.
                            drawSetupArea((Bitmap)_bmp.Clone(), i, 0.1f);
                        }
                    }

                    // The corners are normalised so the stored zone has X1 < X2 and Y1 < Y2
                    // whatever the drag direction.
                    int x1 = Math.Min(startPoint.X, endPoint.X);
                    int y1 = Math.Min(startPoint.Y, endPoint.Y);
                    int x2 = Math.Max(startPoint.X, endPoint.X);
                    int y2 = Math.Max(startPoint.Y, endPoint.Y);

                    // Pixels are converted against _bmp, which is a clone of the displayed image
                    // and has the same size.
                    PointF point1 = convertFromScreenPixel(_bmp, x1, y1);
                    PointF point2 = convertFromScreenPixel(_bmp, x2, y2);

                    _map.Zones[edge] = new Zone(point1.X, point1.Y, point2.X, point2.Y);
                }

                //Updates the entire form.
                UpdateForm();
            }
        }

        /// <summary>
        /// Stores the point where the user initially clicked the mouse button down.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picMission_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // MouseMove and MouseUp measure the rectangle from this point. It is updated only
                // for the left button.
                this.startPoint = new Point(e.X, e.Y);
            }
        }
    }
}
