/*
 * Edits an operation template in a window: New builds a grid of map cells from a rows-and-columns
 * dialog, Open loads a template through FileHandlerXML, and Save writes it back. ShowTemplate
 * makes a template current and selects its first cell. After that, clicking the picture selects a
 * cell, and that cell's values fill the map and unit groups. Edits in the map group are written
 * straight into the selected MapThumbnail, while unit edits take effect only through Add or Change
 * and Remove. Every edit that reaches the template, and every change of nation or cell, redraws
 * the whole grid with DrawOperation, which needs both _template and _selectedMap to be set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CampaignGenerator
{
    /// <summary>
    /// Makes or changes an operation template: the grid of maps with their owners, supply,
    /// victory points, labels and rotation, and the units of both sides. Templates are saved in
    /// the Operations folder, where the campaign panel reads them.
    /// </summary>
    public class frmOperationEditor : Form
    {
        private ScrollPictureBox picOperation;
        private Button btnNew;
        private Button btnOpen;
        private Button btnSave;
        private Label lblName;
        private TextBox txtName;
        private Label lblDates;
        private DateTimePicker dtpStart;
        private DateTimePicker dtpEnd;
        private Label lblNations;
        private ComboBox cboPlayerNation;
        private ComboBox cboComputerNation;
        private GroupBox grpMap;
        private ComboBox cboMap;
        private Label lblRotate;
        private ComboBox cboRotate;
        private Label lblOwner;
        private ComboBox cboOwner;
        private CheckBox chkSupply;
        private Label lblVictoryPoints;
        private NumericUpDown numVictoryPoints;
        private Label lblLabel;
        private TextBox txtLabel;
        private GroupBox grpUnits;
        private ListBox lstUnits;
        private Label lblUnitName;
        private TextBox txtUnitName;
        private Label lblOverlay;
        private TextBox txtOverlay;
        private ComboBox cboUnitOwner;
        private CheckBox chkPlayerUnit;
        private Button btnAddUnit;
        private Button btnRemoveUnit;
        private OpenFileDialog openFileDialog;

        /// <summary>
        /// Extra entry placed first in the map list; a cell whose filename equals it is marked as
        /// sea and drawn with the sea image instead of a minimap.
        /// </summary>
        private const string SeaMap = "sea";

        private MapManager _mapmanager;
        private List<Nation> _nations;
        /// <summary>
        /// Null until New or Open shows a template, so handlers that can fire earlier check it
        /// first.
        /// </summary>
        private OperationTemplate _template;
        /// <summary>
        /// Cell whose values the map and unit groups show and edit; units belong to it when their
        /// Position equals its Position.
        /// </summary>
        private MapThumbnail _selectedMap;
        /// <summary>
        /// Set while the controls are filled from the template, so that their change events do not
        /// write back.
        /// </summary>
        private bool _filling;

        public frmOperationEditor(MapManager mapmanager, List<Nation> nations)
        {
            InitializeComponent();
            _mapmanager = mapmanager;
            _nations = nations;
            // The list holds the sea entry and then every map filename, so SelectMap can select a
            // cell's entry by value.
            cboMap.Items.Add(SeaMap);
            foreach (Map map in _mapmanager.Maps)
            {
                cboMap.Items.Add(map.MapFilename);
            }
            foreach (Nation nation in _nations)
            {
                cboPlayerNation.Items.Add(nation.Name);
                cboComputerNation.Items.Add(nation.Name);
            }
            // Both combos list nations in the same order as _nations, so getFlag can use a combo's
            // index directly. Setting the indexes fires cboNation_SelectedIndexChanged, which does
            // nothing while _template is still null.
            if (_nations.Count > 1)
            {
                cboPlayerNation.SelectedIndex = 0;
                cboComputerNation.SelectedIndex = 1;
            }
            // The groups and Save stay disabled until ShowTemplate and SelectMap give them a
            // template and a cell.
            grpMap.Enabled = false;
            grpUnits.Enabled = false;
            btnSave.Enabled = false;
        }

        #region Template

        private void btnNew_Click(object sender, EventArgs e)
        {
            frmNewOperation formNewOperation = new frmNewOperation();
            if (formNewOperation.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            OperationTemplate template = new OperationTemplate();
            template.Name = "New Operation";
            // The widest date range the pickers accept, so ShowTemplate can set both values
            // without exceeding their limits.
            template.Startdate = dtpStart.MinDate;
            template.Enddate = dtpEnd.MaxDate;
            template.Rows = Convert.ToInt32(formNewOperation.numRows.Value);
            template.Cols = Convert.ToInt32(formNewOperation.numCols.Value);
            // Every cell starts with the first known map, or is sea when there are none; for
            // example, 2 rows and 3 columns give six cells, from (0,0) to (2,1), added row by row.
            string filename = SeaMap;
            if (_mapmanager.Maps.Count > 0)
            {
                filename = _mapmanager.Maps[0].MapFilename;
            }
            for (int y = 0; y < template.Rows; y++)
            {
                for (int x = 0; x < template.Cols; x++)
                {
                    MapThumbnail map = new MapThumbnail(filename, new Point(x, y), 0, 0);
                    map.Sea = filename.Equals(SeaMap);
                    map.Label = string.Empty;
                    template.Maps.Add(map);
                }
            }
            ShowTemplate(template);
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            openFileDialog.InitialDirectory = Path.Combine(frmMain.startupPath, "Operations");
            openFileDialog.Filter = "Operations (*.xml)|*.xml";
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                FileHandlerXML reader = new FileHandlerXML(openFileDialog.FileName);
                reader.ReadXML();
                ShowTemplate(reader.GetOperationTemplate());
            }
        }

        /// <summary>
        /// Saves into the file the template was opened from, or a new file in the Operations
        /// folder named after the operation.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The campaign panel lists only templates with a name.
            if (txtName.Text == string.Empty)
            {
                MessageBox.Show("Give the operation a name before saving it.", "Save Failed");
                return;
            }
            _template.Name = txtName.Text;
            // Time of day is dropped, so only the calendar date is stored.
            _template.Startdate = dtpStart.Value.Date;
            _template.Enddate = dtpEnd.Value.Date;
            // Once a template has a filename it keeps it, so renaming the operation later still
            // saves over the same file. A new template named "Raid" goes to Operations/Raid.xml.
            if (_template.XmlFilename == null)
            {
                _template.XmlFilename = Path.Combine(Path.Combine(frmMain.startupPath, "Operations"), _template.Name + ".xml");
            }
            FileHandlerXML writer = new FileHandlerXML(_template.XmlFilename);
            writer.WriteOperationTemplate(_template);
            MessageBox.Show("Operation saved to " + _template.XmlFilename, "Save Successful");
        }

        private void ShowTemplate(OperationTemplate template)
        {
            _template = template;
            _filling = true;
            txtName.Text = template.Name;
            // DateTimePicker rejects values outside its MinDate and MaxDate, so the template's
            // dates must lie in that range.
            dtpStart.Value = template.Startdate;
            dtpEnd.Value = template.Enddate;
            _filling = false;
            btnSave.Enabled = true;
            // Needs at least one cell; selecting it also enables the groups and draws the grid.
            SelectMap(template.Maps[0]);
        }

        #endregion

        #region Drawing

        private void DrawOperation()
        {
            // Each cell takes 220 pixels plus a 20-pixel margin; 3 columns and 2 rows give a 680
            // by 460 canvas.
            Bitmap canvas = new Bitmap(_template.Cols * 220 + 20, _template.Rows * 220 + 20);
            Graphics box = Graphics.FromImage(canvas);
            box.Clear(Color.Black);
            // Either flag is null when its combo has no selection.
            Image playerFlag = getFlag(cboPlayerNation);
            Image computerFlag = getFlag(cboComputerNation);
            Image supply = Image.FromFile(Application.StartupPath + "/map/_supply.png");
            Font font = new Font("Arial", 8f);
            foreach (MapThumbnail map in _template.Maps)
            {
                Bitmap minimap = null;
                if (map.Sea)
                {
                    minimap = ImageHandler.LoadBitmap(Application.StartupPath + "/map/_seamap.dds");
                }
                else
                {
                    // Drops the last three characters of the map filename and appends
                    // "minimap.dds", so "a/b.xyz" becomes "a/b.minimap.dds". It tries the path
                    // under the startup folder first, then the filename as given.
                    string minimapfile = Application.StartupPath + "/" + map.MapFilename.Remove(map.MapFilename.Length - 3) + "minimap.dds";
                    if (!File.Exists(minimapfile))
                    {
                        minimapfile = map.MapFilename.Remove(map.MapFilename.Length - 3) + "minimap.dds";
                    }
                    minimap = ImageHandler.LoadBitmap(minimapfile);
                }
                // Falls back to a placeholder image when the minimap loader returns null.
                if (minimap == null)
                {
                    minimap = ImageHandler.LoadBitmap(Application.StartupPath + "/map/_nominimap.dds");
                }
                // Rotation and placement go through the same PanelOperation helpers the campaign
                // panel uses, so the editor shows cells the same way.
                PanelOperation.rotateBitmap(minimap, map.Rotate);
                PanelOperation.putMapAtPosition(minimap, map, box, playerFlag, computerFlag, supply);
                // Units on this cell are written 14 pixels apart, starting 150 pixels below the
                // cell's top-left. For example, Owner 1 with Player set reads "Name (computer
                // side, own)".
                int line = 0;
                foreach (Unit unit in _template.Units)
                {
                    if (unit.Position.Equals(map.Position))
                    {
                        string text = unit.Name + (unit.Owner == 0 ? " (player side" : " (computer side") + (unit.Player ? ", own)" : ")");
                        box.DrawString(text, font, Brushes.White, map.Gridtopleft.X, map.Gridtopleft.Y + 150 + line * 14);
                        line++;
                    }
                }
            }
            box.Dispose();
            // The white frame marks the selected cell, so _selectedMap must be set before any
            // draw.
            Drawing.drawRectangle(canvas, new Rectangle(_selectedMap.Gridtopleft, _selectedMap.Gridsize), Color.White);
            picOperation.Image = canvas;
        }

        private Image getFlag(ComboBox combo)
        {
            if (combo.SelectedIndex < 0)
            {
                return null;
            }
            // The nation's Icon path is appended directly to the startup path.
            return Image.FromFile(Application.StartupPath + _nations[combo.SelectedIndex].Icon);
        }

        private void cboNation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_template != null)
            {
                DrawOperation();
            }
        }

        private void picOperation_MouseUp(object sender, MouseEventArgs e)
        {
            if (_template == null)
            {
                return;
            }
            // The first cell whose IsAt accepts the click is selected; a click outside every cell
            // changes nothing.
            foreach (MapThumbnail map in _template.Maps)
            {
                if (map.IsAt(e.Location))
                {
                    SelectMap(map);
                    return;
                }
            }
        }

        #endregion

        #region Selected map

        private void SelectMap(MapThumbnail map)
        {
            _selectedMap = map;
            // _selectedMap is already the new cell here, so without the flag the first control
            // change would fire MapChanged and copy the previous cell's rotation, owner, supply,
            // points and label onto it.
            _filling = true;
            grpMap.Enabled = true;
            grpUnits.Enabled = true;
            grpMap.Text = "Map at column " + (map.Position.X + 1) + ", row " + (map.Position.Y + 1);
            cboMap.SelectedItem = map.Sea ? SeaMap : map.MapFilename;
            // Rotate must be 0 to 3 and Owner 0 or 1, the indexes of the fixed combo items;
            // victory points must be within 0 to 1000, the range of the up-down control.
            cboRotate.SelectedIndex = map.Rotate;
            cboOwner.SelectedIndex = map.Owner;
            chkSupply.Checked = map.Supply;
            numVictoryPoints.Value = map.Victorypoints;
            txtLabel.Text = map.Label;
            FillUnits();
            _filling = false;
            DrawOperation();
        }

        /// <summary>
        /// Shared handler for all six map-group controls. It copies every field each time, not just
        /// the one that changed.
        /// </summary>
        private void MapChanged(object sender, EventArgs e)
        {
            if (_filling || _selectedMap == null)
            {
                return;
            }
            // With no map entry selected, the cell keeps its filename and sea flag.
            if (cboMap.SelectedItem != null)
            {
                _selectedMap.MapFilename = (string)cboMap.SelectedItem;
                _selectedMap.Sea = _selectedMap.MapFilename.Equals(SeaMap);
            }
            _selectedMap.Rotate = cboRotate.SelectedIndex;
            _selectedMap.Owner = cboOwner.SelectedIndex;
            _selectedMap.Supply = chkSupply.Checked;
            _selectedMap.Victorypoints = Convert.ToInt32(numVictoryPoints.Value);
            _selectedMap.Label = txtLabel.Text;
            DrawOperation();
        }

        #endregion

        #region Units

        private void FillUnits()
        {
            lstUnits.Items.Clear();
            foreach (Unit unit in _template.Units)
            {
                if (unit.Position.Equals(_selectedMap.Position))
                {
                    lstUnits.Items.Add(unit.Name);
                }
            }
            txtUnitName.Text = string.Empty;
            txtOverlay.Text = string.Empty;
            // A new unit defaults to the side that owns the cell.
            cboUnitOwner.SelectedIndex = _selectedMap.Owner;
            chkPlayerUnit.Checked = false;
        }

        /// <summary>
        /// Matches on both cell position and listed name, so units with the same name on other
        /// cells are ignored. With no list selection, nothing matches and null is returned. When
        /// two units on a cell share a name, only the first is found.
        /// </summary>
        private Unit getSelectedUnit()
        {
            foreach (Unit unit in _template.Units)
            {
                if (unit.Position.Equals(_selectedMap.Position) && unit.Name.Equals(lstUnits.SelectedItem))
                {
                    return unit;
                }
            }
            return null;
        }

        private void lstUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            Unit unit = getSelectedUnit();
            if (unit != null)
            {
                txtUnitName.Text = unit.Name;
                txtOverlay.Text = unit.Overlay;
                cboUnitOwner.SelectedIndex = unit.Owner;
                chkPlayerUnit.Checked = unit.Player;
            }
        }

        /// <summary>
        /// Adds a unit with the entered name, or changes the selected unit when it has that name.
        /// </summary>
        private void btnAddUnit_Click(object sender, EventArgs e)
        {
            if (txtUnitName.Text == string.Empty)
            {
                return;
            }
            Unit unit = getSelectedUnit();
            // A differing name adds a new unit instead of renaming. Selecting "A" and typing "B"
            // leaves A in place and adds B, and typing an existing name without selecting it adds
            // a second unit of that name.
            if (unit == null || !unit.Name.Equals(txtUnitName.Text))
            {
                unit = new Unit(txtUnitName.Text, 0, false, string.Empty, _selectedMap.Position);
                _template.Units.Add(unit);
            }
            unit.Overlay = txtOverlay.Text;
            unit.Owner = cboUnitOwner.SelectedIndex;
            unit.Player = chkPlayerUnit.Checked;
            // Refilling clears the entry fields and the list selection.
            FillUnits();
            DrawOperation();
        }

        private void btnRemoveUnit_Click(object sender, EventArgs e)
        {
            Unit unit = getSelectedUnit();
            if (unit != null)
            {
                _template.Units.Remove(unit);
                FillUnits();
                DrawOperation();
            }
        }

        #endregion

        /// <summary>
        /// Each of the six map-group controls is wired to MapChanged, while the unit fields have no
        /// change handlers. Quarter-turn item indexes equal the number of turns, and owner indexes
        /// 0 and 1 mean player side and computer side, matching the values stored in cells and
        /// units.
        /// </summary>
        private void InitializeComponent()
        {
            this.picOperation = new ScrollPictureBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblDates = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.lblNations = new System.Windows.Forms.Label();
            this.cboPlayerNation = new System.Windows.Forms.ComboBox();
            this.cboComputerNation = new System.Windows.Forms.ComboBox();
            this.grpMap = new System.Windows.Forms.GroupBox();
            this.cboMap = new System.Windows.Forms.ComboBox();
            this.lblRotate = new System.Windows.Forms.Label();
            this.cboRotate = new System.Windows.Forms.ComboBox();
            this.lblOwner = new System.Windows.Forms.Label();
            this.cboOwner = new System.Windows.Forms.ComboBox();
            this.chkSupply = new System.Windows.Forms.CheckBox();
            this.lblVictoryPoints = new System.Windows.Forms.Label();
            this.numVictoryPoints = new System.Windows.Forms.NumericUpDown();
            this.lblLabel = new System.Windows.Forms.Label();
            this.txtLabel = new System.Windows.Forms.TextBox();
            this.grpUnits = new System.Windows.Forms.GroupBox();
            this.lstUnits = new System.Windows.Forms.ListBox();
            this.lblUnitName = new System.Windows.Forms.Label();
            this.txtUnitName = new System.Windows.Forms.TextBox();
            this.lblOverlay = new System.Windows.Forms.Label();
            this.txtOverlay = new System.Windows.Forms.TextBox();
            this.cboUnitOwner = new System.Windows.Forms.ComboBox();
            this.chkPlayerUnit = new System.Windows.Forms.CheckBox();
            this.btnAddUnit = new System.Windows.Forms.Button();
            this.btnRemoveUnit = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numVictoryPoints)).BeginInit();
            this.grpMap.SuspendLayout();
            this.grpUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // picOperation
            // 
            this.picOperation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picOperation.Location = new System.Drawing.Point(12, 68);
            this.picOperation.Name = "picOperation";
            this.picOperation.Size = new System.Drawing.Size(480, 470);
            this.picOperation.TabIndex = 10;
            this.picOperation.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picOperation_MouseUp);
            // 
            // btnNew, btnOpen, btnSave
            // 
            this.btnNew.Location = new System.Drawing.Point(12, 10);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 23);
            this.btnNew.TabIndex = 0;
            this.btnNew.Text = "New";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            this.btnOpen.Location = new System.Drawing.Point(93, 10);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            this.btnSave.Location = new System.Drawing.Point(174, 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblName, txtName, lblDates, dtpStart, dtpEnd
            // 
            this.lblName.Location = new System.Drawing.Point(260, 14);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(40, 13);
            this.lblName.Text = "Name";
            this.txtName.Location = new System.Drawing.Point(300, 11);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(192, 20);
            this.txtName.TabIndex = 3;
            this.lblDates.Location = new System.Drawing.Point(500, 14);
            this.lblDates.Name = "lblDates";
            this.lblDates.Size = new System.Drawing.Size(40, 13);
            this.lblDates.Text = "Dates";
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStart.Location = new System.Drawing.Point(540, 11);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(110, 20);
            this.dtpStart.TabIndex = 4;
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEnd.Location = new System.Drawing.Point(656, 11);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(110, 20);
            this.dtpEnd.TabIndex = 5;
            // 
            // lblNations, cboPlayerNation, cboComputerNation
            // 
            this.lblNations.Location = new System.Drawing.Point(12, 44);
            this.lblNations.Name = "lblNations";
            this.lblNations.Size = new System.Drawing.Size(150, 13);
            this.lblNations.Text = "Flags (player side, computer)";
            this.cboPlayerNation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPlayerNation.Location = new System.Drawing.Point(170, 41);
            this.cboPlayerNation.Name = "cboPlayerNation";
            this.cboPlayerNation.Size = new System.Drawing.Size(150, 21);
            this.cboPlayerNation.TabIndex = 6;
            this.cboPlayerNation.SelectedIndexChanged += new System.EventHandler(this.cboNation_SelectedIndexChanged);
            this.cboComputerNation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboComputerNation.Location = new System.Drawing.Point(326, 41);
            this.cboComputerNation.Name = "cboComputerNation";
            this.cboComputerNation.Size = new System.Drawing.Size(150, 21);
            this.cboComputerNation.TabIndex = 7;
            this.cboComputerNation.SelectedIndexChanged += new System.EventHandler(this.cboNation_SelectedIndexChanged);
            // 
            // grpMap
            // 
            this.grpMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpMap.Controls.Add(this.cboMap);
            this.grpMap.Controls.Add(this.lblRotate);
            this.grpMap.Controls.Add(this.cboRotate);
            this.grpMap.Controls.Add(this.lblOwner);
            this.grpMap.Controls.Add(this.cboOwner);
            this.grpMap.Controls.Add(this.chkSupply);
            this.grpMap.Controls.Add(this.lblVictoryPoints);
            this.grpMap.Controls.Add(this.numVictoryPoints);
            this.grpMap.Controls.Add(this.lblLabel);
            this.grpMap.Controls.Add(this.txtLabel);
            this.grpMap.Location = new System.Drawing.Point(500, 68);
            this.grpMap.Name = "grpMap";
            this.grpMap.Size = new System.Drawing.Size(266, 200);
            this.grpMap.TabIndex = 8;
            this.grpMap.TabStop = false;
            this.grpMap.Text = "Map";
            this.cboMap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMap.DropDownWidth = 300;
            this.cboMap.Location = new System.Drawing.Point(8, 20);
            this.cboMap.Name = "cboMap";
            this.cboMap.Size = new System.Drawing.Size(250, 21);
            this.cboMap.SelectedIndexChanged += new System.EventHandler(this.MapChanged);
            this.lblRotate.Location = new System.Drawing.Point(8, 52);
            this.lblRotate.Name = "lblRotate";
            this.lblRotate.Size = new System.Drawing.Size(90, 13);
            this.lblRotate.Text = "Quarter turns";
            this.cboRotate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRotate.Items.AddRange(new object[] { "0", "1", "2", "3" });
            this.cboRotate.Location = new System.Drawing.Point(108, 49);
            this.cboRotate.Name = "cboRotate";
            this.cboRotate.Size = new System.Drawing.Size(150, 21);
            this.cboRotate.SelectedIndexChanged += new System.EventHandler(this.MapChanged);
            this.lblOwner.Location = new System.Drawing.Point(8, 80);
            this.lblOwner.Name = "lblOwner";
            this.lblOwner.Size = new System.Drawing.Size(90, 13);
            this.lblOwner.Text = "Owner";
            this.cboOwner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOwner.Items.AddRange(new object[] { "Player side", "Computer side" });
            this.cboOwner.Location = new System.Drawing.Point(108, 77);
            this.cboOwner.Name = "cboOwner";
            this.cboOwner.Size = new System.Drawing.Size(150, 21);
            this.cboOwner.SelectedIndexChanged += new System.EventHandler(this.MapChanged);
            this.chkSupply.Location = new System.Drawing.Point(8, 104);
            this.chkSupply.Name = "chkSupply";
            this.chkSupply.Size = new System.Drawing.Size(150, 20);
            this.chkSupply.Text = "Supply source";
            this.chkSupply.CheckedChanged += new System.EventHandler(this.MapChanged);
            this.lblVictoryPoints.Location = new System.Drawing.Point(8, 134);
            this.lblVictoryPoints.Name = "lblVictoryPoints";
            this.lblVictoryPoints.Size = new System.Drawing.Size(90, 13);
            this.lblVictoryPoints.Text = "Victory points";
            this.numVictoryPoints.Location = new System.Drawing.Point(108, 131);
            this.numVictoryPoints.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numVictoryPoints.Name = "numVictoryPoints";
            this.numVictoryPoints.Size = new System.Drawing.Size(80, 20);
            this.numVictoryPoints.ValueChanged += new System.EventHandler(this.MapChanged);
            this.lblLabel.Location = new System.Drawing.Point(8, 164);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(90, 13);
            this.lblLabel.Text = "Label";
            this.txtLabel.Location = new System.Drawing.Point(108, 161);
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new System.Drawing.Size(150, 20);
            this.txtLabel.TextChanged += new System.EventHandler(this.MapChanged);
            // 
            // grpUnits
            // 
            this.grpUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpUnits.Controls.Add(this.lstUnits);
            this.grpUnits.Controls.Add(this.lblUnitName);
            this.grpUnits.Controls.Add(this.txtUnitName);
            this.grpUnits.Controls.Add(this.lblOverlay);
            this.grpUnits.Controls.Add(this.txtOverlay);
            this.grpUnits.Controls.Add(this.cboUnitOwner);
            this.grpUnits.Controls.Add(this.chkPlayerUnit);
            this.grpUnits.Controls.Add(this.btnAddUnit);
            this.grpUnits.Controls.Add(this.btnRemoveUnit);
            this.grpUnits.Location = new System.Drawing.Point(500, 274);
            this.grpUnits.Name = "grpUnits";
            this.grpUnits.Size = new System.Drawing.Size(266, 264);
            this.grpUnits.TabIndex = 9;
            this.grpUnits.TabStop = false;
            this.grpUnits.Text = "Units on this map";
            this.lstUnits.Location = new System.Drawing.Point(8, 20);
            this.lstUnits.Name = "lstUnits";
            this.lstUnits.Size = new System.Drawing.Size(250, 69);
            this.lstUnits.SelectedIndexChanged += new System.EventHandler(this.lstUnits_SelectedIndexChanged);
            this.lblUnitName.Location = new System.Drawing.Point(8, 102);
            this.lblUnitName.Name = "lblUnitName";
            this.lblUnitName.Size = new System.Drawing.Size(90, 13);
            this.lblUnitName.Text = "Name";
            this.txtUnitName.Location = new System.Drawing.Point(108, 99);
            this.txtUnitName.Name = "txtUnitName";
            this.txtUnitName.Size = new System.Drawing.Size(150, 20);
            this.lblOverlay.Location = new System.Drawing.Point(8, 130);
            this.lblOverlay.Name = "lblOverlay";
            this.lblOverlay.Size = new System.Drawing.Size(90, 13);
            this.lblOverlay.Text = "Overlay";
            this.txtOverlay.Location = new System.Drawing.Point(108, 127);
            this.txtOverlay.Name = "txtOverlay";
            this.txtOverlay.Size = new System.Drawing.Size(150, 20);
            this.cboUnitOwner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUnitOwner.Items.AddRange(new object[] { "Player side", "Computer side" });
            this.cboUnitOwner.Location = new System.Drawing.Point(108, 155);
            this.cboUnitOwner.Name = "cboUnitOwner";
            this.cboUnitOwner.Size = new System.Drawing.Size(150, 21);
            this.chkPlayerUnit.Location = new System.Drawing.Point(8, 182);
            this.chkPlayerUnit.Name = "chkPlayerUnit";
            this.chkPlayerUnit.Size = new System.Drawing.Size(250, 20);
            this.chkPlayerUnit.Text = "The player's own unit";
            this.btnAddUnit.Location = new System.Drawing.Point(8, 224);
            this.btnAddUnit.Name = "btnAddUnit";
            this.btnAddUnit.Size = new System.Drawing.Size(120, 23);
            this.btnAddUnit.Text = "Add or Change";
            this.btnAddUnit.Click += new System.EventHandler(this.btnAddUnit_Click);
            this.btnRemoveUnit.Location = new System.Drawing.Point(138, 224);
            this.btnRemoveUnit.Name = "btnRemoveUnit";
            this.btnRemoveUnit.Size = new System.Drawing.Size(120, 23);
            this.btnRemoveUnit.Text = "Remove";
            this.btnRemoveUnit.Click += new System.EventHandler(this.btnRemoveUnit_Click);
            // 
            // frmOperationEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(778, 550);
            this.Controls.Add(this.picOperation);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblDates);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.dtpEnd);
            this.Controls.Add(this.lblNations);
            this.Controls.Add(this.cboPlayerNation);
            this.Controls.Add(this.cboComputerNation);
            this.Controls.Add(this.grpMap);
            this.Controls.Add(this.grpUnits);
            this.MinimumSize = new System.Drawing.Size(794, 589);
            this.Name = "frmOperationEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Operation Editor";
            ((System.ComponentModel.ISupportInitialize)(this.numVictoryPoints)).EndInit();
            this.grpMap.ResumeLayout(false);
            this.grpUnits.ResumeLayout(false);
            this.grpUnits.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
