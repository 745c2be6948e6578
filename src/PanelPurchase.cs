/*
 * Builds the pre-battle purchase screen: a tree of the first player's vehicles, squads, loose
 * soldiers and close air support, a force pool of buyable types, and a procurement-point balance
 * kept in MissionData.Currency. Each edit (procure, disband, drag a soldier, add a soldier from
 * the context menu) changes the entity and squad managers first and then rebuilds the whole tree
 * with fillUnitTree, so nodes are never patched in place. Nodes hold no object references. Their
 * Name encodes manager indices ("e" entity, "s" squad, "h" soldier, "e4h1" or "s3h2" for a
 * member), and getUnitIndex and getMemberIndex parse it back, so names are only valid until the
 * next rebuild. fillUnitTree, squadToNodes and displayUnitInfo are static and take their controls
 * as arguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using CampaignGenerator.Properties;

namespace CampaignGenerator
{
	public class PanelPurchase : UserControl
	{
		/// <summary>
		/// Owns the context menu, which is created with this container, so Dispose below releases
		/// it.
		/// </summary>
		private IContainer components;

		private Button btnAddSquad;

		private Label lblDragDrop;

		private TextBox txtPool;

		private TextBox txtUnit;

		private PictureBox picPool;

		private PictureBox picUnit;

		private TextBox txtMessage;

		private Button btnDetails;

		private Label lblCurrency;

		private Button btnDisband;

		private Button btnProcure;

		private Label lblPool;

		private Label lblUnits;

		private ListView listViewPool;

		private TreeView treeUnits;

		/// <summary>
		/// The only public control field; this class attaches no Click handler to it.
		/// </summary>
		public Button btnDone;

		private Button btnInventory;

		/// <summary>
		/// Filled by fillContextMenuStrip and shown by treeUnits_MouseUp over squad and vehicle
		/// nodes only.
		/// </summary>
		private ContextMenuStrip contextMenuPurchase;

		/// <summary>
		/// Supplies MaxPlayerUnits for the unit limit in btnProcure_Click and for the Player Units
		/// label.
		/// </summary>
		private Campaign _campaign;

		/// <summary>
		/// Source of all units and of Currency; purchases, refunds and the details dialog all write
		/// Currency back here.
		/// </summary>
		private MissionData _missiondata;

		/// <summary>
		/// Set once close air support is bought, so btnProcure_Click stops counting that top-level
		/// aircraft node toward the unit limit.
		/// </summary>
		private bool _airsupport;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-style layout. The captions of btnDone, btnAddSquad, lblDragDrop, btnDisband and
		/// lblPool are bound to application settings and also take their first text from the same
		/// setting. Tree and list events are wired to the handlers below, and a double-click on
		/// treeUnits reuses btnDetails_Click.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			txtPool = new System.Windows.Forms.TextBox();
			txtUnit = new System.Windows.Forms.TextBox();
			picPool = new System.Windows.Forms.PictureBox();
			picUnit = new System.Windows.Forms.PictureBox();
			txtMessage = new System.Windows.Forms.TextBox();
			btnDone = new System.Windows.Forms.Button();
			btnDetails = new System.Windows.Forms.Button();
			lblCurrency = new System.Windows.Forms.Label();
			btnProcure = new System.Windows.Forms.Button();
			listViewPool = new System.Windows.Forms.ListView();
			treeUnits = new System.Windows.Forms.TreeView();
			btnInventory = new System.Windows.Forms.Button();
			lblUnits = new System.Windows.Forms.Label();
			btnAddSquad = new System.Windows.Forms.Button();
			lblDragDrop = new System.Windows.Forms.Label();
			btnDisband = new System.Windows.Forms.Button();
			lblPool = new System.Windows.Forms.Label();
			contextMenuPurchase = new System.Windows.Forms.ContextMenuStrip(components);
			((System.ComponentModel.ISupportInitialize)picPool).BeginInit();
			((System.ComponentModel.ISupportInitialize)picUnit).BeginInit();
			SuspendLayout();
			txtPool.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			txtPool.Location = new System.Drawing.Point(477, 295);
			txtPool.Multiline = true;
			txtPool.Name = "txtPool";
			txtPool.ReadOnly = true;
			txtPool.Size = new System.Drawing.Size(154, 167);
			txtPool.TabIndex = 29;
			txtPool.TabStop = false;
			txtPool.WordWrap = false;
			txtUnit.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			txtUnit.Location = new System.Drawing.Point(160, 295);
			txtUnit.Multiline = true;
			txtUnit.Name = "txtUnit";
			txtUnit.ReadOnly = true;
			txtUnit.Size = new System.Drawing.Size(154, 167);
			txtUnit.TabIndex = 28;
			txtUnit.TabStop = false;
			txtUnit.WordWrap = false;
			picPool.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			picPool.Location = new System.Drawing.Point(331, 295);
			picPool.Name = "picPool";
			picPool.Size = new System.Drawing.Size(140, 167);
			picPool.TabIndex = 27;
			picPool.TabStop = false;
			picUnit.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			picUnit.Location = new System.Drawing.Point(14, 295);
			picUnit.Name = "picUnit";
			picUnit.Size = new System.Drawing.Size(140, 167);
			picUnit.TabIndex = 26;
			picUnit.TabStop = false;
			txtMessage.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			txtMessage.BackColor = System.Drawing.SystemColors.Window;
			txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			txtMessage.ForeColor = System.Drawing.SystemColors.ControlText;
			txtMessage.Location = new System.Drawing.Point(14, 12);
			txtMessage.Multiline = true;
			txtMessage.Name = "txtMessage";
			txtMessage.ReadOnly = true;
			txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			txtMessage.Size = new System.Drawing.Size(620, 60);
			txtMessage.TabIndex = 25;
			btnDone.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			btnDone.DataBindings.Add(new System.Windows.Forms.Binding("Text", Properties.Settings.Default, "PanelPurchase_Done", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			btnDone.Location = new System.Drawing.Point(530, 499);
			btnDone.Name = "btnDone";
			btnDone.Size = new System.Drawing.Size(104, 23);
			btnDone.TabIndex = 0;
			btnDone.Text = Properties.Settings.Default.PanelPurchase_Done;
			btnDone.UseVisualStyleBackColor = true;
			btnDetails.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			btnDetails.Location = new System.Drawing.Point(160, 499);
			btnDetails.Name = "btnDetails";
			btnDetails.Size = new System.Drawing.Size(154, 23);
			btnDetails.TabIndex = 23;
			btnDetails.Text = "View Unit Details";
			btnDetails.UseVisualStyleBackColor = true;
			btnDetails.Click += new System.EventHandler(btnDetails_Click);
			lblCurrency.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			lblCurrency.AutoSize = true;
			lblCurrency.Location = new System.Drawing.Point(434, 75);
			lblCurrency.MinimumSize = new System.Drawing.Size(200, 13);
			lblCurrency.Name = "lblCurrency";
			lblCurrency.Size = new System.Drawing.Size(200, 13);
			lblCurrency.TabIndex = 22;
			lblCurrency.Text = "Procurement Points: 0";
			lblCurrency.TextAlign = System.Drawing.ContentAlignment.TopRight;
			btnProcure.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			btnProcure.Location = new System.Drawing.Point(331, 470);
			btnProcure.Name = "btnProcure";
			btnProcure.Size = new System.Drawing.Size(303, 23);
			btnProcure.TabIndex = 20;
			btnProcure.Text = "Procure Selected Equipment or Squad";
			btnProcure.UseVisualStyleBackColor = true;
			btnProcure.Click += new System.EventHandler(btnProcure_Click);
			listViewPool.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			listViewPool.FullRowSelect = true;
			listViewPool.HideSelection = false;
			listViewPool.Location = new System.Drawing.Point(331, 91);
			listViewPool.MultiSelect = false;
			listViewPool.Name = "listViewPool";
			listViewPool.Size = new System.Drawing.Size(300, 198);
			listViewPool.TabIndex = 17;
			listViewPool.UseCompatibleStateImageBehavior = false;
			listViewPool.View = System.Windows.Forms.View.SmallIcon;
			listViewPool.SelectedIndexChanged += new System.EventHandler(listViewPool_SelectedIndexChanged);
			treeUnits.AllowDrop = true;
			treeUnits.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			treeUnits.FullRowSelect = true;
			treeUnits.HideSelection = false;
			treeUnits.Location = new System.Drawing.Point(14, 91);
			treeUnits.Name = "treeUnits";
			treeUnits.Size = new System.Drawing.Size(300, 152);
			treeUnits.TabIndex = 16;
			treeUnits.DoubleClick += new System.EventHandler(btnDetails_Click);
			treeUnits.MouseUp += new System.Windows.Forms.MouseEventHandler(treeUnits_MouseUp);
			treeUnits.DragDrop += new System.Windows.Forms.DragEventHandler(treeUnits_DragDrop);
			treeUnits.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(treeUnits_AfterSelect);
			treeUnits.MouseDown += new System.Windows.Forms.MouseEventHandler(treeUnits_MouseDown);
			treeUnits.DragOver += new System.Windows.Forms.DragEventHandler(treeUnits_DragOver);
			btnInventory.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			btnInventory.Location = new System.Drawing.Point(14, 470);
			btnInventory.Name = "btnInventory";
			btnInventory.Size = new System.Drawing.Size(300, 23);
			btnInventory.TabIndex = 32;
			btnInventory.Text = "Reset Selected to Default Loadout (Clears Inventories)";
			btnInventory.UseVisualStyleBackColor = true;
			btnInventory.Click += new System.EventHandler(btnInventory_Click);
			lblUnits.Location = new System.Drawing.Point(11, 75);
			lblUnits.Name = "lblUnits";
			lblUnits.Size = new System.Drawing.Size(303, 13);
			lblUnits.TabIndex = 18;
			lblUnits.Text = "Player Units";
			btnAddSquad.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			btnAddSquad.DataBindings.Add(new System.Windows.Forms.Binding("Text", Properties.Settings.Default, "PanelPurchase_AddEmptySquad", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			btnAddSquad.Location = new System.Drawing.Point(14, 266);
			btnAddSquad.Name = "btnAddSquad";
			btnAddSquad.Size = new System.Drawing.Size(300, 23);
			btnAddSquad.TabIndex = 31;
			btnAddSquad.Text = Properties.Settings.Default.PanelPurchase_AddEmptySquad;
			btnAddSquad.UseVisualStyleBackColor = true;
			btnAddSquad.Click += new System.EventHandler(btnAddSquad_Click);
			lblDragDrop.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			lblDragDrop.DataBindings.Add(new System.Windows.Forms.Binding("Text", Properties.Settings.Default, "PanelPurchase_DragDropInstructions", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			lblDragDrop.Location = new System.Drawing.Point(11, 246);
			lblDragDrop.Name = "lblDragDrop";
			lblDragDrop.Size = new System.Drawing.Size(303, 19);
			lblDragDrop.TabIndex = 30;
			lblDragDrop.Text = Properties.Settings.Default.PanelPurchase_DragDropInstructions;
			btnDisband.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			btnDisband.DataBindings.Add(new System.Windows.Forms.Binding("Text", Properties.Settings.Default, "PanelPurchase_Disband", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			btnDisband.Location = new System.Drawing.Point(14, 499);
			btnDisband.Name = "btnDisband";
			btnDisband.Size = new System.Drawing.Size(140, 23);
			btnDisband.TabIndex = 21;
			btnDisband.Text = Properties.Settings.Default.PanelPurchase_Disband;
			btnDisband.UseVisualStyleBackColor = true;
			btnDisband.Click += new System.EventHandler(btnDisband_Click);
			lblPool.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			lblPool.AutoSize = true;
			lblPool.DataBindings.Add(new System.Windows.Forms.Binding("Text", Properties.Settings.Default, "PanelPurchase_ForcePool", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			lblPool.Location = new System.Drawing.Point(328, 75);
			lblPool.Name = "lblPool";
			lblPool.Size = new System.Drawing.Size(58, 13);
			lblPool.TabIndex = 19;
			lblPool.Text = Properties.Settings.Default.PanelPurchase_ForcePool;
			contextMenuPurchase.Name = "contextMenuPurchase";
			contextMenuPurchase.Size = new System.Drawing.Size(61, 4);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(btnInventory);
			base.Controls.Add(btnAddSquad);
			base.Controls.Add(lblDragDrop);
			base.Controls.Add(txtPool);
			base.Controls.Add(txtUnit);
			base.Controls.Add(picPool);
			base.Controls.Add(picUnit);
			base.Controls.Add(txtMessage);
			base.Controls.Add(btnDone);
			base.Controls.Add(btnDetails);
			base.Controls.Add(lblCurrency);
			base.Controls.Add(btnDisband);
			base.Controls.Add(btnProcure);
			base.Controls.Add(lblPool);
			base.Controls.Add(lblUnits);
			base.Controls.Add(listViewPool);
			base.Controls.Add(treeUnits);
			base.Name = "PanelPurchase";
			base.Size = new System.Drawing.Size(644, 534);
			((System.ComponentModel.ISupportInitialize)picPool).EndInit();
			((System.ComponentModel.ISupportInitialize)picUnit).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// campaign and missiondata are dereferenced at once, so neither may be null. imagelist is
		/// shared by the tree and the pool list, whose ImageKeys are type strings or squad names.
		/// When inSupply is false, details, loadout reset and procurement are disabled and their
		/// captions say why; the other buttons stay enabled.
		/// </summary>
		public PanelPurchase(Campaign campaign, MissionData missiondata, string message, ImageList imagelist, bool inSupply)
		{
			InitializeComponent();
			_campaign = campaign;
			_missiondata = missiondata;
			lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
			lblUnits.Text = "Player Units (maximum " + _campaign.MaxPlayerUnits + ")";
			treeUnits.ImageList = imagelist;
			// Index 0 is used by nodes that get no ImageKey, such as squad nodes.
			treeUnits.ImageIndex = 0;
			fillUnitTree(treeUnits, _missiondata);
			listViewPool.SmallImageList = imagelist;
			fillForcePool();
			// Set once the text box has its handle: text set before it wraps at the box's default width under Mono.
			Load += delegate { txtMessage.Text = message; };
			if (!inSupply)
			{
				btnDetails.Enabled = false;
				btnDetails.Text = "View Details Disabled";
				btnInventory.Enabled = false;
				btnInventory.Text = "Out of Supply - Reset Loadout Disabled";
				btnProcure.Enabled = false;
				btnProcure.Text = "Out of Supply - Procure Equipment Disabled";
			}
			fillContextMenuStrip();
		}

		/// <summary>
		/// Parses the owning unit's index from a node Name. If an "h" comes after the first
		/// character, the digits between the prefix letter and that "h" are used: "s3h2" gives 3
		/// and "e12h0" gives 12. Otherwise everything after the first character is used: "e12"
		/// gives 12, and "h5" gives 5 because an "h" at position 0 is not a member mark. A name
		/// outside this scheme makes Convert.ToInt32 throw FormatException.
		/// </summary>
		public static int getUnitIndex(TreeNode treenode)
		{
			int memberMark = treenode.Name.IndexOf("h");
			if (memberMark > 0)
			{
				return Convert.ToInt32(treenode.Name.Substring(1, memberMark - 1));
			}
			return Convert.ToInt32(treenode.Name.Substring(1));
		}

		/// <summary>
		/// Returns the number after "h": "s3h2" gives 2, "h5" gives 5 (the entity index) and "e12"
		/// or "s3" gives -1. btnDetails_Click and btnInventory_Click test IndexOf("h") &gt; 0
		/// before they treat the result as a position in a squad.
		/// </summary>
		public static int getMemberIndex(TreeNode treenode)
		{
			int memberMark = treenode.Name.IndexOf("h");
			if (memberMark > -1)
			{
				return Convert.ToInt32(treenode.Name.Substring(memberMark + 1));
			}
			return -1;
		}

		/// <summary>
		/// Rebuilds the tree in two passes, entities first and squads second. Top-level nodes are
		/// player-1 non-human entities with their crew as children, ally aircraft of category 8,
		/// player-1 soldiers with neither squad nor Parent, and player-1 squads not flagged Crew. A
		/// failed null check shows a message box and returns, keeping whatever nodes were already
		/// added. Names use each item's index in its manager at rebuild time, so a removal shifts
		/// the names of later items.
		/// </summary>
		public static void fillUnitTree(TreeView treeview, MissionData missiondata)
		{
			if (treeview == null)
			{
				MessageBox.Show("this.treeUnits is null in fillUnitTree()");
				return;
			}
			treeview.Nodes.Clear();
			if (missiondata == null)
			{
				MessageBox.Show("_mission is null in fillUnitTree()");
				return;
			}
			EntityManager entityManager = missiondata.getEntityManager();
			SquadManager squadManager = missiondata.getSquadManager();
			if (entityManager == null)
			{
				MessageBox.Show("EntityManager is null in fillUnitTree()");
				return;
			}
			for (int i = 0; i < entityManager.getCount(); i++)
			{
				Entity entity = entityManager.getEntity(i);
				if (entity == null)
				{
					MessageBox.Show("Entity is null in fillUnitTree()");
					return;
				}
				// Player number 1 is the side this tree lists; entity.player is dereferenced
				// without a null check.
				if (!entity.Human && entity.player.Number == 1)
				{
					EntityType entityType = entityManager.getEntityType(i);
					TreeNode vehicleNode = new TreeNode(entityType.name, squadToNodes(entityManager, entity.Crew, "e", i, entity));
					vehicleNode.Name = "e" + i;
					vehicleNode.ImageKey = entityType.type;
					vehicleNode.SelectedImageKey = entityType.type;
					treeview.Nodes.Add(vehicleNode);
				}
				// The ally aircraft gets an "e" name with no children, so disband and details can
				// find it by entity index.
				if (!entity.Human && entity.player.Number == Constants.IDPlayerAlly)
				{
					EntityType aircraftType = entityManager.getEntityType(i);
					if (aircraftType.category == 8)
					{
						TreeNode aircraftNode = new TreeNode("Close Air Support: " + aircraftType.name);
						aircraftNode.Name = "e" + i;
						aircraftNode.ImageKey = aircraftType.type;
						aircraftNode.SelectedImageKey = aircraftType.type;
						treeview.Nodes.Add(aircraftNode);
					}
				}
				// Soldiers in a squad appear under that squad, and those with a Parent appear
				// under their vehicle through squadToNodes, so only fully unattached soldiers are
				// top-level.
				if (entity.Human && entity.player.Number == 1 && entity.squad == null && entity.Parent == null)
				{
					TreeNode soldierNode = new TreeNode(entity.Type);
					soldierNode.Name = "h" + i;
					soldierNode.ImageKey = entity.Type;
					soldierNode.SelectedImageKey = entity.Type;
					treeview.Nodes.Add(soldierNode);
				}
			}
			if (squadManager == null)
			{
				MessageBox.Show("SquadManager is null in fillUnitTree()");
				return;
			}
			for (int j = 0; j < squadManager.getCount(); j++)
			{
				Squad squad = squadManager.getSquad(j);
				if (squad == null)
				{
					MessageBox.Show("Squad is null in fillUnitTree()");
					return;
				}
				// Squads flagged Crew are skipped; vehicle crews reach the tree through
				// entity.Crew in the first pass.
				if (!squad.Crew && squad.player.Number == 1)
				{
					TreeNode squadNode = new TreeNode("Squad(" + squad.Members.Count + ")", squadToNodes(entityManager, squad, "s", j, null));
					squadNode.Name = "s" + j;
					treeview.Nodes.Add(squadNode);
				}
			}
		}

		/// <summary>
		/// Builds a single "Add" submenu of the first player's human types. Each item's Name holds
		/// the type key given to AddHuman, and its Text carries the cost that
		/// contextMenuPurchase_MouseClick parses back. The " (cost N)" format therefore has to
		/// match that parser.
		/// </summary>
		private void fillContextMenuStrip()
		{
			ToolStripMenuItem addItem = new ToolStripMenuItem("Add");
			contextMenuPurchase.Items.Add(addItem);
			Player firstPlayer = _missiondata.getFirstPlayer();
			for (int i = 0; i < firstPlayer.HumanTypes.Count; i++)
			{
				EntityType entityType = firstPlayer.HumanTypes[i];
				ToolStripMenuItem humanItem = new ToolStripMenuItem();
				humanItem.Name = entityType.type;
				humanItem.Text = entityType.type + " (cost " + entityType.value + ")";
				humanItem.Click += contextMenuPurchase_MouseClick;
				addItem.DropDownItems.Add(humanItem);
			}
		}

		/// <summary>
		/// Buys one soldier of the clicked type into the selected squad or vehicle. The cost is
		/// parsed from the text: "X (cost 15)" splits into "15)", and trimming ")" leaves 15.
		/// Currency is checked before any change and is deducted only after the soldier has been
		/// placed.
		/// </summary>
		private void contextMenuPurchase_MouseClick(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
			if (treeUnits.SelectedNode == null || toolStripMenuItem == null)
			{
				return;
			}
			string name = toolStripMenuItem.Name;
			string costText = toolStripMenuItem.Text.Split(new string[1] { " (cost " }, StringSplitOptions.None)[1];
			int cost = Convert.ToInt32(costText.TrimEnd(')'));
			if (cost > _missiondata.Currency)
			{
				MessageBox.Show("This item is too expensive.", "Not Procured");
				return;
			}
			TreeNode selectedNode = treeUnits.SelectedNode;
			Player firstPlayer = _missiondata.getFirstPlayer();
			EntityManager entityManager = _missiondata.getEntityManager();
			SquadManager squadManager = _missiondata.getSquadManager();
			// The same test treeUnits_MouseUp uses: a name with "s" and no "h" is a squad node,
			// because vehicle and soldier names contain no "s".
			if (selectedNode.Name.IndexOf("s") > -1 && selectedNode.Name.IndexOf("h") == -1)
			{
				int unitIndex = getUnitIndex(selectedNode);
				Squad squad = squadManager.getSquad(unitIndex);
				// Limit of 8 members: a squad that already holds 8 (Count 8 > 7) is rejected
				// before anything is bought.
				if (squad.Members.Count > 7)
				{
					MessageBox.Show("Cannot add more than 8 soldiers to a squad", "Squad Full");
					return;
				}
				Entity entity = entityManager.AddHuman(name, firstPlayer);
				squad.AddMember(entity);
				_missiondata.Currency -= cost;
				lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
				fillUnitTree(treeUnits, _missiondata);
			}
			else if (selectedNode.Name.StartsWith("e") && selectedNode.Name.IndexOf("h") == -1)
			{
				// The new soldier takes the first free seat from getAvailableSeats and is linked
				// by Parent. If the vehicle has no Crew squad, it stays squadless and squadToNodes
				// lists it through the Parent pass.
				int vehicleIndex = getUnitIndex(selectedNode);
				Entity vehicle = entityManager.getEntity(vehicleIndex);
				Squad crew = vehicle.Crew;
				List<string> availableSeats = entityManager.getAvailableSeats(vehicleIndex);
				if (availableSeats.Count < 1)
				{
					MessageBox.Show("Cannot add more soldiers to this crew", "Crew Full");
					return;
				}
				Entity soldier = entityManager.AddHuman(name, firstPlayer);
				soldier.Seat = availableSeats[0];
				soldier.Parent = vehicle;
				if (crew != null)
				{
					crew.AddMember(soldier);
				}
				_missiondata.Currency -= cost;
				lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
				fillUnitTree(treeUnits, _missiondata);
			}
		}

		/// <summary>
		/// Builds child nodes for a squad and/or a vehicle, counting slots first. Example: a crew
		/// of 2 plus 1 squadless soldier whose Parent is the vehicle gives 3 slots. The members go
		/// to slots 0 and 1 as "e4h0" and "e4h1", and the linked soldier goes to slot 2 as "h" plus
		/// its entity index. Either argument may be null, and with both null the result is an empty
		/// array.
		/// </summary>
		public static TreeNode[] squadToNodes(EntityManager entitymanager, Squad squad, string type, int index, Entity parent)
		{
			int count = 0;
			if (parent != null)
			{
				for (int i = 0; i < entitymanager.getCount(); i++)
				{
					Entity entity = entitymanager.getEntity(i);
					// This test must match the one in the filling pass below, or the array would
					// have null slots or overflow.
					if (entity.Human && entity.player.Number == 1 && entity.squad == null && entity.Parent != null && entity.Parent.Equals(parent))
					{
						count++;
					}
				}
			}
			if (squad != null)
			{
				count += squad.Members.Count;
			}
			TreeNode[] nodes = new TreeNode[count];
			int next = 0;
			if (squad != null)
			{
				foreach (Entity member in squad.Members)
				{
					// This position is what getMemberIndex later passes to squad.getMember.
					int memberIndex = squad.Members.IndexOf(member);
					string text = member.Type;
					if (member.Parent != null && member.Seat != null)
					{
						text = "(" + member.Seat + ") " + text;
					}
					TreeNode treeNode = new TreeNode(text);
					treeNode.Name = type + index + "h" + memberIndex;
					EntityType memberType = entitymanager.getEntityTypeFromType(member.Type);
					if (memberType != null)
					{
						treeNode.ImageKey = memberType.type;
						treeNode.SelectedImageKey = memberType.type;
					}
					// Members take slots 0..Count-1 by squad position. next then starts the
					// parent-linked soldiers right after them.
					nodes[memberIndex] = treeNode;
					next++;
				}
			}
			if (parent != null)
			{
				for (int j = 0; j < entitymanager.getCount(); j++)
				{
					Entity soldier = entitymanager.getEntity(j);
					if (soldier.Human && soldier.player.Number == 1 && soldier.squad == null && soldier.Parent != null && soldier.Parent.Equals(parent))
					{
						string soldierText = soldier.Type;
						if (soldier.Parent != null && soldier.Seat != null)
						{
							soldierText = "(" + soldier.Seat + ") " + soldierText;
						}
						TreeNode soldierNode = new TreeNode(soldierText);
						soldierNode.Name = "h" + j;
						EntityType soldierType = entitymanager.getEntityTypeFromType(soldier.Type);
						if (soldierType != null)
						{
							soldierNode.ImageKey = soldierType.type;
							soldierNode.SelectedImageKey = soldierType.type;
						}
						nodes[next] = soldierNode;
						next++;
					}
				}
			}
			return nodes;
		}

		/// <summary>
		/// Pool sort order: null first, then by category, then by value in bands of 10 via integer
		/// division, then by name with a culture-sensitive comparison. Values 45 and 49 are both
		/// band 4 and fall through to name; 45 sorts before 52.
		/// </summary>
		private static int CompareTypes(EntityType x, EntityType y)
		{
			if (x == null)
			{
				if (y == null)
				{
					return 0;
				}
				return -1;
			}
			if (y == null)
			{
				return 1;
			}
			int result = x.category.CompareTo(y.category);
			if (result != 0)
			{
				return result;
			}
			result = (x.value / 10).CompareTo(y.value / 10);
			if (result != 0)
			{
				return result;
			}
			return x.name.CompareTo(y.name);
		}

		/// <summary>
		/// Adds three columns, so calling it twice would duplicate them. It sorts the first
		/// player's VehicleTypes and SquadTypes in place, changing the order of the player's own
		/// lists. Width -2 sizes each column to its header. Rows are name, amount, cost, and
		/// btnProcure_Click reads amount and cost back from SubItems[1] and [2] as text.
		/// </summary>
		private void fillForcePool()
		{
			Player firstPlayer = _missiondata.getFirstPlayer();
			listViewPool.View = View.Details;
			listViewPool.Columns.Add("Name", -2, HorizontalAlignment.Left);
			listViewPool.Columns.Add("Amount", -2, HorizontalAlignment.Left);
			listViewPool.Columns.Add("Cost", -2, HorizontalAlignment.Left);
			firstPlayer.VehicleTypes.Sort(CompareTypes);
			firstPlayer.SquadTypes.Sort(CompareTypes);
			for (int i = 0; i < firstPlayer.VehicleTypes.Count; i++)
			{
				EntityType vehicleType = firstPlayer.VehicleTypes[i];
				ListViewItem vehicleItem = new ListViewItem(vehicleType.name);
				vehicleItem.SubItems.Add(_missiondata.getAmount(vehicleType.rarity).ToString());
				vehicleItem.SubItems.Add(vehicleType.value.ToString());
				vehicleItem.ImageKey = vehicleType.type;
				listViewPool.Items.Add(vehicleItem);
			}
			for (int j = 0; j < firstPlayer.SquadTypes.Count; j++)
			{
				EntityType squadType = firstPlayer.SquadTypes[j];
				ListViewItem squadItem = new ListViewItem(squadType.name);
				squadItem.SubItems.Add(_missiondata.getAmount(squadType.rarity).ToString());
				squadItem.SubItems.Add(squadType.value.ToString());
				// Squad rows use the type name, not the type, as image key.
				squadItem.ImageKey = squadType.name;
				listViewPool.Items.Add(squadItem);
			}
			EntityType randomAircraft = _missiondata.getRandomAircraft(_missiondata.getFirstPlayer());
			if (randomAircraft != null)
			{
				ListViewItem airItem = new ListViewItem("Close Air Support (This Battle Only)");
				// Random.Next(3) yields 0 to 2, so 1 to 3 sorties; the cost is a fixed 25.
				int sorties = Campaign.random.Next(3) + 1;
				airItem.SubItems.Add(sorties.ToString());
				airItem.SubItems.Add("25");
				listViewPool.Items.Add(airItem);
			}
		}

		/// <summary>
		/// Checks in order: a row is selected, amount is left, Currency is enough, then the unit
		/// limit for non-air rows. Nothing is charged on any early return. Air support adds a
		/// non-reserve aircraft for the ally player. Other rows are looked up first as a vehicle
		/// type of the player's nation, then as a squad type.
		/// </summary>
		private void btnProcure_Click(object sender, EventArgs e)
		{
			if (listViewPool.SelectedItems.Count == 0)
			{
				MessageBox.Show("No item selected.", "Not Procured");
				return;
			}
			ListView.SelectedListViewItemCollection selectedItems = listViewPool.SelectedItems;
			string name = selectedItems[0].Text;
			int amount = Convert.ToInt32(selectedItems[0].SubItems[1].Text);
			int cost = Convert.ToInt32(selectedItems[0].SubItems[2].Text);
			if (amount == 0)
			{
				MessageBox.Show("This item is not available.", "Not Procured");
				return;
			}
			if (cost > _missiondata.Currency)
			{
				MessageBox.Show("This item is too expensive.", "Not Procured");
				return;
			}
			Player firstPlayer = _missiondata.getFirstPlayer();
			EntityManager entityManager = _missiondata.getEntityManager();
			SquadManager squadManager = _missiondata.getSquadManager();
			if (name.Equals("Close Air Support (This Battle Only)"))
			{
				Player player = _missiondata.getPlayer(Constants.IDPlayerAlly);
				EntityType randomAircraft = _missiondata.getRandomAircraft(player);
				if (randomAircraft != null)
				{
					entityManager.AddVehicle(randomAircraft, player, reserve: false, aircraft: true);
					_airsupport = true;
				}
				else
				{
					return;
				}
			}
			else
			{
				// Every top-level node counts as a unit. Example: with a limit of 6 and 6 nodes
				// including the air support node, the count is 5, so one more purchase is allowed.
				int unitCount = treeUnits.Nodes.Count;
				if (_airsupport)
				{
					unitCount--;
				}
				if (unitCount >= _campaign.MaxPlayerUnits)
				{
					MessageBox.Show("Player unit limit exceeded.", "Not Procured");
					return;
				}
				EntityType vehicleType = entityManager.getEntityTypeFromName(name, firstPlayer.Nation.Id);
				if (vehicleType != null)
				{
					entityManager.AddVehicle(vehicleType, firstPlayer);
				}
				else
				{
					EntityType squadType = squadManager.getEntityTypeFromName(name);
					if (squadType != null)
					{
						squadManager.AddSquad(squadType, firstPlayer);
					}
					else
					{
						MessageBox.Show("Error: " + name + " not found.", "Type Not Found");
						return;
					}
				}
			}
			_missiondata.Currency -= cost;
			// The remaining amount is written only into the row text, which the next click reads
			// as availability.
			amount--;
			selectedItems[0].SubItems[1].Text = amount.ToString();
			lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
			fillUnitTree(treeUnits, _missiondata);
		}

		private void btnDisband_Click(object sender, EventArgs e)
		{
			if (treeUnits.SelectedNode == null)
			{
				return;
			}
			TreeNode selectedNode = treeUnits.SelectedNode;
			if (selectedNode == null)
			{
				return;
			}
			// The prefix decides what is acted on: "e4h1" starts with "e" and resolves to vehicle
			// 4, and "s3h2" resolves to squad 3. Selecting a crew or squad member therefore acts
			// on its whole unit.
			int unitIndex = getUnitIndex(selectedNode);
			if (selectedNode.Name.StartsWith("e"))
			{
				EntityManager entityManager = _missiondata.getEntityManager();
				Entity entity = entityManager.getEntity(unitIndex);
				EntityType entityType = entityManager.getEntityType(unitIndex);
				DialogResult dialogResult = DialogResult.No;
				int refund = 0;
				// dialogResult stays No on this path, so the air support entity is not removed.
				if (entityType.category == 8)
				{
					MessageBox.Show("You cannot disband a close air support mission.", "Unable to Disband");
				}
				else if (entityType.nation == _missiondata.getFirstPlayer().Nation.Id)
				{
					// Convert.ToInt32 rounds halves to even: own-nation value 50 refunds 37.5 →
					// 38, and value 30 refunds 22.5 → 22. Foreign units under 40 refund 0, and a
					// foreign unit of value 60 refunds 15.
					refund = Convert.ToInt32(entityType.value * 0.75);
					dialogResult = MessageBox.Show("Are you sure you want to disband this unit for " + refund + " points?", "Disband Unit?", MessageBoxButtons.YesNo);
				}
				else if (entityType.value < 40)
				{
					dialogResult = MessageBox.Show("You do not receive any procurement points for disbanding inexpensive foreign equipment.\nAre you sure you want to disband this unit for 0 points?", "Disband Unit?", MessageBoxButtons.YesNo);
				}
				else
				{
					refund = Convert.ToInt32(entityType.value * 0.25);
					dialogResult = MessageBox.Show("Are you sure you want to disband this unit for " + refund + " points?", "Disband Unit?", MessageBoxButtons.YesNo);
				}
				if (dialogResult == DialogResult.Yes)
				{
					entityManager.RemoveEntity(unitIndex);
					_missiondata.Currency += refund;
					lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
					// Null only clears the picture and text, since the removed unit's node names
					// no longer match the managers.
					displayUnitInfo(_missiondata, null, picUnit, txtUnit);
				}
			}
			else if (selectedNode.Name.StartsWith("s"))
			{
				SquadManager squadManager = _missiondata.getSquadManager();
				DialogResult dialogResult = MessageBox.Show("You do not receive any procurement points for disbanding a squad.\nAre you sure you want to disband this squad for 0 points?", "Disband Squad?", MessageBoxButtons.YesNo);
				if (dialogResult == DialogResult.Yes)
				{
					squadManager.RemoveSquad(unitIndex);
					displayUnitInfo(_missiondata, null, picUnit, txtUnit);
				}
			}
			else if (selectedNode.Name.StartsWith("h"))
			{
				EntityManager entityManager = _missiondata.getEntityManager();
				DialogResult dialogResult = MessageBox.Show("You do not receive any procurement points for releasing a soldier.\nAre you sure you want to release this soldier for 0 points?", "Release Soldier?", MessageBoxButtons.YesNo);
				if (dialogResult == DialogResult.Yes)
				{
					entityManager.RemoveEntity(unitIndex);
					displayUnitInfo(_missiondata, null, picUnit, txtUnit);
				}
			}
			// The tree is rebuilt even when the user answers No.
			fillUnitTree(treeUnits, _missiondata);
		}

		/// <summary>
		/// Opens frmDetails modally for the selected member, vehicle or soldier, then takes
		/// Currency back from the dialog so spending inside it reaches MissionData. Member nodes
		/// pass a null type, and vehicle and soldier nodes pass their EntityType. Also runs on a
		/// tree double-click.
		/// </summary>
		private void btnDetails_Click(object sender, EventArgs e)
		{
			if (treeUnits.SelectedNode != null)
			{
				TreeNode selectedNode = treeUnits.SelectedNode;
				if (selectedNode != null)
				{
					int unitIndex = getUnitIndex(selectedNode);
					EntityManager entityManager = _missiondata.getEntityManager();
					if (selectedNode.Name.IndexOf("h") > 0)
					{
						Squad squad = null;
						if (selectedNode.Name.StartsWith("e"))
						{
							Entity entity = entityManager.getEntity(unitIndex);
							squad = entity.Crew;
						}
						else if (selectedNode.Name.StartsWith("s"))
						{
							SquadManager squadManager = _missiondata.getSquadManager();
							squad = squadManager.getSquad(unitIndex);
						}
						unitIndex = getMemberIndex(selectedNode);
						if (unitIndex != -1 && squad != null)
						{
							Entity member = squad.getMember(unitIndex);
							frmDetails frmDetails = new frmDetails(member, null, _missiondata.Currency);
							frmDetails.ShowDialog();
							member = frmDetails.getEntity();
							_missiondata.Currency = frmDetails.getCurrency();
							lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
						}
					}
					else if (selectedNode.Name.StartsWith("e"))
					{
						Entity entity = entityManager.getEntity(unitIndex);
						EntityType entityType = entityManager.getEntityType(unitIndex);
						frmDetails frmDetails = new frmDetails(entity, entityType, _missiondata.Currency);
						frmDetails.ShowDialog();
						entity = frmDetails.getEntity();
						_missiondata.Currency = frmDetails.getCurrency();
						lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
					}
					else if (selectedNode.Name.StartsWith("h"))
					{
						Entity entity = entityManager.getEntity(unitIndex);
						EntityType entityType = entityManager.getEntityTypeFromType(entity.Type);
						frmDetails frmDetails = new frmDetails(entity, entityType, _missiondata.Currency);
						frmDetails.ShowDialog();
						entity = frmDetails.getEntity();
						_missiondata.Currency = frmDetails.getCurrency();
						lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
					}
				}
			}
			Refresh();
		}

		/// <summary>
		/// Disposes the previous Bitmap, which releases its file, then shows the node's picture and
		/// description. The picture path is the type's picture relative to the startup folder when
		/// set, otherwise icon\&lt;type&gt;.jpg for vehicles. Backslashes become forward slashes
		/// before loading, which Windows also accepts. Category 8 aircraft show nothing.
		/// </summary>
		public static void displayUnitInfo(MissionData missiondata, TreeNode treenode, PictureBox picturebox, TextBox textbox)
		{
			if (picturebox.Image != null)
			{
				picturebox.Image.Dispose();
			}
			picturebox.Image = null;
			textbox.Text = null;
			if (treenode == null)
			{
				return;
			}
			int unitIndex = getUnitIndex(treenode);
			EntityManager entityManager = missiondata.getEntityManager();
			if (treenode.Name.IndexOf("h") > -1)
			{
				Squad squad = null;
				if (treenode.Name.StartsWith("e"))
				{
					Entity entity = entityManager.getEntity(unitIndex);
					squad = entity.Crew;
				}
				else if (treenode.Name.StartsWith("s"))
				{
					SquadManager squadManager = missiondata.getSquadManager();
					squad = squadManager.getSquad(unitIndex);
				}
				unitIndex = getMemberIndex(treenode);
				if (unitIndex != -1 && squad != null)
				{
					Entity member = squad.getMember(unitIndex);
					EntityType memberType = entityManager.getEntityTypeFromType(member.Type);
					if (memberType != null)
					{
						string path = null;
						if (memberType.picture != null)
						{
							path = Application.StartupPath + "\\" + memberType.picture;
						}
						// File.Exists returns false for a null path, so a member type without a
						// picture just shows no image.
						if (File.Exists(path))
						{
							Bitmap image = new Bitmap(path.Replace('\\', '/'));
							picturebox.Image = image;
						}
						textbox.Text = memberType.description.TrimEnd() + formatDatesofService(memberType);
					}
				}
			}
			else if (treenode.Name.StartsWith("e"))
			{
				EntityType entityType = entityManager.getEntityType(unitIndex);
				if (entityType.category != 8)
				{
					string path = Application.StartupPath + "\\icon\\" + entityType.type + ".jpg";
					if (entityType.picture != null)
					{
						path = Application.StartupPath + "\\" + entityType.picture;
					}
					if (File.Exists(path))
					{
						Bitmap image = new Bitmap(path.Replace('\\', '/'));
						picturebox.Image = image;
					}
					textbox.Text = entityType.description.TrimEnd() + formatDatesofService(entityType);
				}
			}
		}

		/// <summary>
		/// MouseDown also sets SelectedNode, so this runs on clicks as well as keyboard moves.
		/// </summary>
		private void treeUnits_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (treeUnits.SelectedNode != null)
			{
				TreeNode selectedNode = treeUnits.SelectedNode;
				displayUnitInfo(_missiondata, selectedNode, picUnit, txtUnit);
			}
		}

		/// <summary>
		/// Any button press selects the node under the cursor, which lets the right-click menu and
		/// the buttons act on it. Only soldier nodes (name contains "h") start a drag, with a clone
		/// as the data. DoDragDrop returns only once the drag ends.
		/// </summary>
		private void treeUnits_MouseDown(object sender, MouseEventArgs e)
		{
			TreeView treeView = (TreeView)sender;
			TreeNode nodeAt = treeView.GetNodeAt(e.X, e.Y);
			treeView.SelectedNode = nodeAt;
			if (nodeAt != null && nodeAt.Name.IndexOf("h") > -1)
			{
				treeView.DoDragDrop(nodeAt.Clone(), DragDropEffects.Move);
			}
		}

		/// <summary>
		/// DragEventArgs coordinates are in screen space, hence PointToClient. A drop is allowed
		/// only onto names without "h", and the target is selected as feedback.
		/// </summary>
		private void treeUnits_DragOver(object sender, DragEventArgs e)
		{
			TreeView treeView = (TreeView)sender;
			e.Effect = DragDropEffects.None;
			if (e.Data.GetData(typeof(TreeNode)) != null)
			{
				Point point = new Point(e.X, e.Y);
				point = treeView.PointToClient(point);
				TreeNode nodeAt = treeView.GetNodeAt(point);
				if (nodeAt != null && nodeAt.Name.IndexOf("h") == -1)
				{
					e.Effect = DragDropEffects.Move;
					treeView.SelectedNode = nodeAt;
				}
			}
		}

		/// <summary>
		/// Moves the dragged soldier into a squad or a vehicle. The source soldier is found from
		/// the clone's Name: a squad member, a crew member, or for an "h" plus index name the
		/// entity itself. It is removed from its old squad first, so a member dropped on its own
		/// squad moves to the end. A squad target clears Seat and Parent; a vehicle target assigns
		/// the first free seat and the vehicle as Parent.
		/// </summary>
		private void treeUnits_DragDrop(object sender, DragEventArgs e)
		{
			TreeView treeView = (TreeView)sender;
			Point point = new Point(e.X, e.Y);
			point = treeView.PointToClient(point);
			TreeNode nodeAt = treeView.GetNodeAt(point);
			if (nodeAt.Name.IndexOf("s") > -1 && nodeAt.Name.IndexOf("h") == -1)
			{
				TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
				int unitIndex = getUnitIndex(nodeAt);
				EntityManager entityManager = _missiondata.getEntityManager();
				SquadManager squadManager = _missiondata.getSquadManager();
				Squad squad = squadManager.getSquad(unitIndex);
				// The full check runs before the source is touched, so a rejected drop leaves
				// everything unchanged.
				if (squad.Members.Count > 7)
				{
					MessageBox.Show("Cannot add more than 8 soldiers to a squad", "Squad Full");
					return;
				}
				if (draggedNode.Name.IndexOf("h") > -1 && nodeAt.Name.IndexOf("h") == -1)
				{
					int sourceIndex = getUnitIndex(draggedNode);
					Entity soldier = null;
					if (draggedNode.Name.StartsWith("s"))
					{
						Squad sourceSquad = squadManager.getSquad(sourceIndex);
						int memberIndex = getMemberIndex(draggedNode);
						if (memberIndex != -1 && sourceSquad != null)
						{
							soldier = sourceSquad.getMember(memberIndex);
						}
					}
					else if (draggedNode.Name.StartsWith("e"))
					{
						Entity sourceVehicle = entityManager.getEntity(sourceIndex);
						Squad sourceCrew = sourceVehicle.Crew;
						int memberIndex = getMemberIndex(draggedNode);
						if (memberIndex != -1 && sourceCrew != null)
						{
							soldier = sourceCrew.getMember(memberIndex);
						}
					}
					else
					{
						soldier = entityManager.getEntity(sourceIndex);
					}
					if (soldier != null && soldier.squad != null)
					{
						Squad oldSquad = soldier.squad;
						oldSquad.RemoveMember(soldier);
					}
					soldier.Seat = null;
					soldier.Parent = null;
					squad.AddMember(soldier);
					fillUnitTree(treeUnits, _missiondata);
				}
			}
			else
			{
				// Here the target is not a squad node; anything other than a vehicle-level "e"
				// node is ignored.
				if (!nodeAt.Name.StartsWith("e") || nodeAt.Name.IndexOf("h") != -1)
				{
					return;
				}
				TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
				int vehicleIndex = getUnitIndex(nodeAt);
				EntityManager entityManager = _missiondata.getEntityManager();
				SquadManager squadManager = _missiondata.getSquadManager();
				Entity vehicle = entityManager.getEntity(vehicleIndex);
				Squad crew = vehicle.Crew;
				List<string> availableSeats = entityManager.getAvailableSeats(vehicleIndex);
				if (availableSeats.Count < 1)
				{
					MessageBox.Show("Cannot add more soldiers to this crew", "Crew Full");
					return;
				}
				if (draggedNode.Name.IndexOf("h") <= -1 || nodeAt.Name.IndexOf("h") != -1)
				{
					return;
				}
				int sourceIndex = getUnitIndex(draggedNode);
				Entity soldier = null;
				if (draggedNode.Name.StartsWith("s"))
				{
					Squad sourceSquad = squadManager.getSquad(sourceIndex);
					int memberIndex = getMemberIndex(draggedNode);
					if (memberIndex != -1 && sourceSquad != null)
					{
						soldier = sourceSquad.getMember(memberIndex);
					}
				}
				else if (draggedNode.Name.StartsWith("e"))
				{
					Entity sourceVehicle = entityManager.getEntity(sourceIndex);
					Squad sourceCrew = sourceVehicle.Crew;
					int memberIndex = getMemberIndex(draggedNode);
					if (memberIndex != -1 && sourceCrew != null)
					{
						soldier = sourceCrew.getMember(memberIndex);
					}
				}
				else
				{
					soldier = entityManager.getEntity(sourceIndex);
				}
				if (soldier != null && soldier.squad != null)
				{
					Squad oldSquad = soldier.squad;
					oldSquad.RemoveMember(soldier);
				}
				soldier.Seat = availableSeats[0];
				soldier.Parent = vehicle;
				// Without a Crew squad the soldier stays squadless, linked only by Parent, and
				// squadToNodes lists it under the vehicle through that link.
				if (crew != null)
				{
					crew.AddMember(soldier);
				}
				fillUnitTree(treeUnits, _missiondata);
			}
		}

		/// <summary>
		/// Clears the panel, then tries the row name as a vehicle type, then as a squad type, then
		/// as the air support row. A later match overwrites an earlier one's picture and text.
		/// Squad types use only their picture path, with no icon fallback.
		/// </summary>
		private void listViewPool_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (picPool.Image != null)
			{
				picPool.Image.Dispose();
			}
			picPool.Image = null;
			txtPool.Text = null;
			if (listViewPool.SelectedItems.Count == 0)
			{
				return;
			}
			ListView.SelectedListViewItemCollection selectedItems = listViewPool.SelectedItems;
			string name = selectedItems[0].Text;
			EntityManager entityManager = _missiondata.getEntityManager();
			EntityType entityTypeFromName = entityManager.getEntityTypeFromName(name, _missiondata.getFirstPlayer().Nation.Id);
			if (entityTypeFromName != null)
			{
				string path = Application.StartupPath + "\\icon\\" + entityTypeFromName.type + ".jpg";
				if (entityTypeFromName.picture != null)
				{
					path = Application.StartupPath + "\\" + entityTypeFromName.picture;
				}
				if (File.Exists(path))
				{
					Bitmap image = new Bitmap(path.Replace('\\', '/'));
					picPool.Image = image;
				}
				txtPool.Text = entityTypeFromName.description.TrimEnd() + formatDatesofService(entityTypeFromName);
			}
			SquadManager squadManager = _missiondata.getSquadManager();
			entityTypeFromName = squadManager.getEntityTypeFromName(name);
			if (entityTypeFromName != null)
			{
				string path = Application.StartupPath + "\\" + entityTypeFromName.picture;
				if (File.Exists(path))
				{
					Bitmap image = new Bitmap(path.Replace('\\', '/'));
					picPool.Image = image;
				}
				txtPool.Text = entityTypeFromName.description.TrimEnd() + formatDatesofService(entityTypeFromName);
			}
			if (name.IndexOf("Close Air Support") > -1)
			{
				string path = Application.StartupPath + "\\icon\\AirSupport.jpg";
				if (File.Exists(path))
				{
					Bitmap image = new Bitmap(path.Replace('\\', '/'));
					picPool.Image = image;
				}
				txtPool.Text = name;
			}
		}

		/// <summary>
		/// Dates not after the cutoff in the code count as unset, and both must be set. Format "y"
		/// is the culture's month-and-year pattern.
		/// </summary>
		private static string formatDatesofService(EntityType et)
		{
			DateTime dateTime = new DateTime(1900, 1, 1);
			if (et.startdate > dateTime && et.enddate > dateTime)
			{
				return Environment.NewLine + "Dates of Service:" + Environment.NewLine + "\t" + et.startdate.ToString("y") + " - " + et.enddate.ToString("y");
			}
			return string.Empty;
		}

		/// <summary>
		/// Adds an empty squad with no cost and no unit-limit check.
		/// </summary>
		private void btnAddSquad_Click(object sender, EventArgs e)
		{
			_missiondata.getSquadManager().AddSquad(_missiondata.getFirstPlayer());
			fillUnitTree(treeUnits, _missiondata);
		}

		/// <summary>
		/// Sets Inventory to null on the selected member, on every member of a squad, on a vehicle
		/// and its Crew members, or on a loose soldier. Member nodes are told apart by an "h" after
		/// position 0, as in btnDetails_Click.
		/// </summary>
		private void btnInventory_Click(object sender, EventArgs e)
		{
			if (treeUnits.SelectedNode != null)
			{
				TreeNode selectedNode = treeUnits.SelectedNode;
				if (selectedNode != null)
				{
					int unitIndex = getUnitIndex(selectedNode);
					EntityManager entityManager = _missiondata.getEntityManager();
					if (selectedNode.Name.IndexOf("h") > 0)
					{
						Squad squad = null;
						if (selectedNode.Name.StartsWith("e"))
						{
							Entity entity = entityManager.getEntity(unitIndex);
							squad = entity.Crew;
						}
						else if (selectedNode.Name.StartsWith("s"))
						{
							SquadManager squadManager = _missiondata.getSquadManager();
							squad = squadManager.getSquad(unitIndex);
						}
						unitIndex = getMemberIndex(selectedNode);
						if (unitIndex != -1 && squad != null)
						{
							Entity member = squad.getMember(unitIndex);
							member.Inventory = null;
						}
					}
					else
					{
						if (selectedNode.Name.StartsWith("e"))
						{
							Entity vehicle = entityManager.getEntity(unitIndex);
							Squad crew = vehicle.Crew;
							vehicle.Inventory = null;
							if (crew != null)
							{
								foreach (Entity member in crew.Members)
								{
									member.Inventory = null;
								}
							}
						}
						else if (selectedNode.Name.StartsWith("s"))
						{
							SquadManager squadManager = _missiondata.getSquadManager();
							Squad squad = squadManager.getSquad(unitIndex);
							foreach (Entity member in squad.Members)
							{
								member.Inventory = null;
							}
						}
						else if (selectedNode.Name.StartsWith("h"))
						{
							Entity soldier = entityManager.getEntity(unitIndex);
							soldier.Inventory = null;
						}
					}
				}
			}
			Refresh();
		}

		/// <summary>
		/// Right-click selects the node under the cursor. It opens the Add menu only for nodes
		/// contextMenuPurchase_MouseClick handles: squads and vehicle-level "e" nodes.
		/// </summary>
		private void treeUnits_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				treeUnits.SelectedNode = treeUnits.GetNodeAt(e.X, e.Y);
				TreeNode selectedNode = treeUnits.SelectedNode;
				if (selectedNode != null && selectedNode.Name != null && ((selectedNode.Name.IndexOf("s") > -1 && selectedNode.Name.IndexOf("h") == -1) || (selectedNode.Name.StartsWith("e") && selectedNode.Name.IndexOf("h") == -1)))
				{
					contextMenuPurchase.Show(treeUnits, e.Location);
				}
			}
		}
	}
}
