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

		public Button btnDone;

		private Button btnInventory;

		private ContextMenuStrip contextMenuPurchase;

		private Campaign _campaign;

		private MissionData _missiondata;

		private bool _airsupport;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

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

		public PanelPurchase(Campaign campaign, MissionData missiondata, string message, ImageList imagelist, bool inSupply)
		{
			InitializeComponent();
			_campaign = campaign;
			_missiondata = missiondata;
			lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
			lblUnits.Text = "Player Units (maximum " + _campaign.MaxPlayerUnits + ")";
			treeUnits.ImageList = imagelist;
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

		public static int getUnitIndex(TreeNode treenode)
		{
			// Tree node names encode their source: "e<i>" is an entity, "s<j>" is a squad, and
			// "e<i>h<k>" or "s<j>h<k>" is member k of that vehicle's crew or that squad. The unit
			// index sits between the one-letter prefix and the "h", e.g. "s3h5" gives 3.
			int num = treenode.Name.IndexOf("h");
			if (num > 0)
			{
				return Convert.ToInt32(treenode.Name.Substring(1, num - 1));
			}
			// No "h" after the prefix means a top-level node such as "e12" or "s4", so everything
			// after the first character is the index. A loose soldier named "h7" has its "h" at
			// position 0, so it also lands here and yields 7.
			return Convert.ToInt32(treenode.Name.Substring(1));
		}

		/// <summary>
		/// Returns the member position after "h", e.g. "e2h1" gives 1, or -1 for a top-level
		/// vehicle or squad node. A loose soldier node "h7" returns 7 here, so callers only call
		/// this after checking the prefix.
		/// </summary>
		public static int getMemberIndex(TreeNode treenode)
		{
			int num = treenode.Name.IndexOf("h");
			if (num > -1)
			{
				return Convert.ToInt32(treenode.Name.Substring(num + 1));
			}
			return -1;
		}

		/// <summary>
		/// Rebuilds the whole tree from the mission data. Node names carry entity and squad list
		/// positions, so any add or remove on either manager must be followed by a call here, or
		/// later clicks will resolve to the wrong unit.
		/// </summary>
		public static void fillUnitTree(TreeView treeview, MissionData missiondata)
		{
			if (treeview == null)
			{
				MessageBox.Show("this.treeUnits is null in fillUnitTree()");
				return;
			}
			// Cleared before the null checks, so a failed rebuild leaves an empty tree rather than
			// stale nodes whose indices no longer match.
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
				// Player 1 vehicles are shown with their crew as child nodes.
				if (!entity.Human && entity.player.Number == 1)
				{
					EntityType entityType = entityManager.getEntityType(i);
					TreeNode treeNode = new TreeNode(entityType.name, squadToNodes(entityManager, entity.Crew, "e", i, entity));
					treeNode.Name = "e" + i;
					treeNode.ImageKey = entityType.type;
					treeNode.SelectedImageKey = entityType.type;
					treeview.Nodes.Add(treeNode);
				}
				// Air support bought from this screen belongs to player 3. Only category 8
				// entities of that player are listed, as childless nodes, so the player can see
				// the purchase.
				if (!entity.Human && entity.player.Number == Constants.IDPlayerAlly)
				{
					EntityType entityType2 = entityManager.getEntityType(i);
					if (entityType2.category == 8)
					{
						TreeNode treeNode2 = new TreeNode("Close Air Support: " + entityType2.name);
						treeNode2.Name = "e" + i;
						treeNode2.ImageKey = entityType2.type;
						treeNode2.SelectedImageKey = entityType2.type;
						treeview.Nodes.Add(treeNode2);
					}
				}
				// Soldiers of player 1 that belong to no squad and sit in no vehicle appear as
				// top-level "h<i>" nodes. Soldiers in a vehicle without a crew squad are listed
				// under that vehicle by squadToNodes instead.
				if (entity.Human && entity.player.Number == 1 && entity.squad == null && entity.Parent == null)
				{
					TreeNode treeNode3 = new TreeNode(entity.Type);
					treeNode3.Name = "h" + i;
					treeNode3.ImageKey = entity.Type;
					treeNode3.SelectedImageKey = entity.Type;
					treeview.Nodes.Add(treeNode3);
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
				// Crew squads are skipped because their members already appear under their
				// vehicle.
				if (!squad.Crew && squad.player.Number == 1)
				{
					TreeNode treeNode4 = new TreeNode("Squad(" + squad.Members.Count + ")", squadToNodes(entityManager, squad, "s", j, null));
					treeNode4.Name = "s" + j;
					treeview.Nodes.Add(treeNode4);
				}
			}
		}

		private void fillContextMenuStrip()
		{
			ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem("Add");
			contextMenuPurchase.Items.Add(toolStripMenuItem);
			Player firstPlayer = _missiondata.getFirstPlayer();
			for (int i = 0; i < firstPlayer.HumanTypes.Count; i++)
			{
				EntityType entityType = firstPlayer.HumanTypes[i];
				ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem();
				toolStripMenuItem2.Name = entityType.type;
				toolStripMenuItem2.Text = entityType.type + " (cost " + entityType.value + ")";
				toolStripMenuItem2.Click += contextMenuPurchase_MouseClick;
				toolStripMenuItem.DropDownItems.Add(toolStripMenuItem2);
			}
		}

		private void contextMenuPurchase_MouseClick(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
			if (treeUnits.SelectedNode == null || toolStripMenuItem == null)
			{
				return;
			}
			string name = toolStripMenuItem.Name;
			// The cost is read back out of the menu text built in fillContextMenuStrip, e.g.
			// "Rifleman (cost 12)" gives "12)" and then 12. Changing that text format breaks this
			// parse.
			string s = toolStripMenuItem.Text.Split(new string[1] { " (cost " }, StringSplitOptions.None)[1];
			int num = Convert.ToInt32(s.TrimEnd(')'));
			if (num > _missiondata.Currency)
			{
				MessageBox.Show("This item is too expensive.", "Not Procured");
				return;
			}
			TreeNode selectedNode = treeUnits.SelectedNode;
			Player firstPlayer = _missiondata.getFirstPlayer();
			EntityManager entityManager = _missiondata.getEntityManager();
			SquadManager squadManager = _missiondata.getSquadManager();
			// Matches top-level squad nodes only. Any "s" in the name counts, and member nodes are
			// excluded by their "h".
			if (selectedNode.Name.IndexOf("s") > -1 && selectedNode.Name.IndexOf("h") == -1)
			{
				int unitIndex = getUnitIndex(selectedNode);
				Squad squad = squadManager.getSquad(unitIndex);
				// The squad is full at 8 members, so the check rejects a ninth, e.g. Count 8 > 7.
				if (squad.Members.Count > 7)
				{
					MessageBox.Show("Cannot add more than 8 soldiers to a squad", "Squad Full");
					return;
				}
				Entity entity = entityManager.AddHuman(name, firstPlayer);
				squad.AddMember(entity);
				_missiondata.Currency -= num;
				lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
				fillUnitTree(treeUnits, _missiondata);
			}
			else if (selectedNode.Name.StartsWith("e") && selectedNode.Name.IndexOf("h") == -1)
			{
				int unitIndex2 = getUnitIndex(selectedNode);
				Entity entity2 = entityManager.getEntity(unitIndex2);
				Squad crew = entity2.Crew;
				// The new soldier takes the first free seat.
				List<string> availableSeats = entityManager.getAvailableSeats(unitIndex2);
				if (availableSeats.Count < 1)
				{
					MessageBox.Show("Cannot add more soldiers to this crew", "Crew Full");
					return;
				}
				Entity entity3 = entityManager.AddHuman(name, firstPlayer);
				entity3.Seat = availableSeats[0];
				entity3.Parent = entity2;
				// The soldier is linked to the vehicle through Parent even when the vehicle has no
				// crew squad. fillUnitTree then finds it through the Parent scan in squadToNodes.
				if (crew != null)
				{
					crew.AddMember(entity3);
				}
				_missiondata.Currency -= num;
				lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
				fillUnitTree(treeUnits, _missiondata);
			}
		}

		/// <summary>
		/// Builds child nodes for a squad or crew. Squad members are named
		/// "&lt;type&gt;&lt;index&gt;h&lt;k&gt;", with k their position in the squad. When parent
		/// is given, soldiers that point at that vehicle through Parent but belong to no squad are
		/// added after them as plain "h&lt;j&gt;" nodes.
		/// </summary>
		public static TreeNode[] squadToNodes(EntityManager entitymanager, Squad squad, string type, int index, Entity parent)
		{
			// The array is sized first by counting parent-linked soldiers with the same filter as
			// the fill loop below, so both loops must keep identical conditions or the array will
			// be short or have null slots.
			int num = 0;
			if (parent != null)
			{
				for (int i = 0; i < entitymanager.getCount(); i++)
				{
					Entity entity = entitymanager.getEntity(i);
					if (entity.Human && entity.player.Number == 1 && entity.squad == null && entity.Parent != null && entity.Parent.Equals(parent))
					{
						num++;
					}
				}
			}
			if (squad != null)
			{
				num += squad.Members.Count;
			}
			TreeNode[] array = new TreeNode[num];
			int num2 = 0;
			if (squad != null)
			{
				foreach (Entity member in squad.Members)
				{
					int num3 = squad.Members.IndexOf(member);
					string text = member.Type;
					if (member.Parent != null && member.Seat != null)
					{
						text = "(" + member.Seat + ") " + text;
					}
					TreeNode treeNode = new TreeNode(text);
					treeNode.Name = type + index + "h" + num3;
					EntityType entityTypeFromType = entitymanager.getEntityTypeFromType(member.Type);
					if (entityTypeFromType != null)
					{
						treeNode.ImageKey = entityTypeFromType.type;
						treeNode.SelectedImageKey = entityTypeFromType.type;
					}
					// Members take slots 0..Count-1 by squad position. num2 then starts the
					// parent-linked soldiers right after them.
					array[num3] = treeNode;
					num2++;
				}
			}
			if (parent != null)
			{
				for (int j = 0; j < entitymanager.getCount(); j++)
				{
					Entity entity2 = entitymanager.getEntity(j);
					if (entity2.Human && entity2.player.Number == 1 && entity2.squad == null && entity2.Parent != null && entity2.Parent.Equals(parent))
					{
						string text2 = entity2.Type;
						if (entity2.Parent != null && entity2.Seat != null)
						{
							text2 = "(" + entity2.Seat + ") " + text2;
						}
						TreeNode treeNode2 = new TreeNode(text2);
						treeNode2.Name = "h" + j;
						EntityType entityTypeFromType2 = entitymanager.getEntityTypeFromType(entity2.Type);
						if (entityTypeFromType2 != null)
						{
							treeNode2.ImageKey = entityTypeFromType2.type;
							treeNode2.SelectedImageKey = entityTypeFromType2.type;
						}
						array[num2] = treeNode2;
						num2++;
					}
				}
			}
			return array;
		}

		/// <summary>
		/// Sorts by category, then by cost in bands of 10, then by name. For example, costs 41 and
		/// 48 tie (band 4) and fall back to name order, while 49 and 50 do not. Nulls sort first.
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
			int num = x.category.CompareTo(y.category);
			if (num != 0)
			{
				return num;
			}
			num = (x.value / 10).CompareTo(y.value / 10);
			if (num != 0)
			{
				return num;
			}
			return x.name.CompareTo(y.name);
		}

		private void fillForcePool()
		{
			Player firstPlayer = _missiondata.getFirstPlayer();
			// Columns are added on every call, so this is meant to run once per control.
			listViewPool.View = View.Details;
			listViewPool.Columns.Add("Name", -2, HorizontalAlignment.Left);
			listViewPool.Columns.Add("Amount", -2, HorizontalAlignment.Left);
			listViewPool.Columns.Add("Cost", -2, HorizontalAlignment.Left);
			// Sorting reorders the player's own type lists in place, not a copy.
			firstPlayer.VehicleTypes.Sort(CompareTypes);
			firstPlayer.SquadTypes.Sort(CompareTypes);
			for (int i = 0; i < firstPlayer.VehicleTypes.Count; i++)
			{
				EntityType entityType = firstPlayer.VehicleTypes[i];
				ListViewItem listViewItem = new ListViewItem(entityType.name);
				// The amount shown is the purchase limit. btnProcure_Click reads it back from this
				// column and decrements it there, so the list view is the only record of stock
				// left this session.
				listViewItem.SubItems.Add(_missiondata.getAmount(entityType.rarity).ToString());
				listViewItem.SubItems.Add(entityType.value.ToString());
				listViewItem.ImageKey = entityType.type;
				listViewPool.Items.Add(listViewItem);
			}
			for (int j = 0; j < firstPlayer.SquadTypes.Count; j++)
			{
				EntityType entityType2 = firstPlayer.SquadTypes[j];
				ListViewItem listViewItem2 = new ListViewItem(entityType2.name);
				listViewItem2.SubItems.Add(_missiondata.getAmount(entityType2.rarity).ToString());
				listViewItem2.SubItems.Add(entityType2.value.ToString());
				// Squad rows use the type name as their image key, while vehicle rows use the
				// type.
				listViewItem2.ImageKey = entityType2.name;
				listViewPool.Items.Add(listViewItem2);
			}
			EntityType randomAircraft = _missiondata.getRandomAircraft(_missiondata.getFirstPlayer());
			if (randomAircraft != null)
			{
				ListViewItem listViewItem3 = new ListViewItem("Close Air Support (This Battle Only)");
				// Air support is offered 1 to 3 times, chosen at random each time the panel is
				// built, at a fixed cost of 25.
				int num = Campaign.random.Next(3) + 1;
				listViewItem3.SubItems.Add(num.ToString());
				listViewItem3.SubItems.Add("25");
				listViewPool.Items.Add(listViewItem3);
			}
		}

		private void btnProcure_Click(object sender, EventArgs e)
		{
			if (listViewPool.SelectedItems.Count == 0)
			{
				MessageBox.Show("No item selected.", "Not Procured");
				return;
			}
			ListView.SelectedListViewItemCollection selectedItems = listViewPool.SelectedItems;
			string text = selectedItems[0].Text;
			// Stock and cost are parsed back from the displayed sub-items, column 1 for amount and
			// column 2 for cost.
			int num = Convert.ToInt32(selectedItems[0].SubItems[1].Text);
			int num2 = Convert.ToInt32(selectedItems[0].SubItems[2].Text);
			if (num == 0)
			{
				MessageBox.Show("This item is not available.", "Not Procured");
				return;
			}
			if (num2 > _missiondata.Currency)
			{
				MessageBox.Show("This item is too expensive.", "Not Procured");
				return;
			}
			Player firstPlayer = _missiondata.getFirstPlayer();
			EntityManager entityManager = _missiondata.getEntityManager();
			SquadManager squadManager = _missiondata.getSquadManager();
			// Air support is added for player 3 and is not counted against the unit limit. Its
			// aircraft is picked again here, so it can differ from the one tested in
			// fillForcePool.
			if (text.Equals("Close Air Support (This Battle Only)"))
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
				// The top-level node count stands in for the unit count. One node is subtracted if
				// air support was bought, since its node is also top level. Only a single
				// subtraction is made, however many sorties were bought.
				int num3 = treeUnits.Nodes.Count;
				if (_airsupport)
				{
					num3--;
				}
				if (num3 >= _campaign.MaxPlayerUnits)
				{
					MessageBox.Show("Player unit limit exceeded.", "Not Procured");
					return;
				}
				// The name is tried first as a vehicle of the player's nation, then as a squad
				// type.
				EntityType entityTypeFromName = entityManager.getEntityTypeFromName(text, firstPlayer.Nation.Id);
				if (entityTypeFromName != null)
				{
					entityManager.AddVehicle(entityTypeFromName, firstPlayer);
				}
				else
				{
					EntityType entityTypeFromName2 = squadManager.getEntityTypeFromName(text);
					if (entityTypeFromName2 != null)
					{
						squadManager.AddSquad(entityTypeFromName2, firstPlayer);
					}
					else
					{
						MessageBox.Show("Error: " + text + " not found.", "Type Not Found");
						return;
					}
				}
			}
			_missiondata.Currency -= num2;
			num--;
			selectedItems[0].SubItems[1].Text = num.ToString();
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
			int unitIndex = getUnitIndex(selectedNode);
			if (selectedNode.Name.StartsWith("e"))
			{
				EntityManager entityManager = _missiondata.getEntityManager();
				Entity entity = entityManager.getEntity(unitIndex);
				EntityType entityType = entityManager.getEntityType(unitIndex);
				DialogResult dialogResult = DialogResult.No;
				int num = 0;
				if (entityType.category == 8)
				{
					MessageBox.Show("You cannot disband a close air support mission.", "Unable to Disband");
				}
				else if (entityType.nation == _missiondata.getFirstPlayer().Nation.Id)
				{
					// Own-nation units refund 75% of value, e.g. 60 gives 45. Foreign units worth
					// 40 or more refund 25%, e.g. 60 gives 15. Cheaper foreign units refund
					// nothing.
					num = Convert.ToInt32(entityType.value * 0.75);
					dialogResult = MessageBox.Show("Are you sure you want to disband this unit for " + num + " points?", "Disband Unit?", MessageBoxButtons.YesNo);
				}
				else if (entityType.value < 40)
				{
					dialogResult = MessageBox.Show("You do not receive any procurement points for disbanding inexpensive foreign equipment.\nAre you sure you want to disband this unit for 0 points?", "Disband Unit?", MessageBoxButtons.YesNo);
				}
				else
				{
					num = Convert.ToInt32(entityType.value * 0.25);
					dialogResult = MessageBox.Show("Are you sure you want to disband this unit for " + num + " points?", "Disband Unit?", MessageBoxButtons.YesNo);
				}
				if (dialogResult == DialogResult.Yes)
				{
					// Removing by list index shifts later entities, which is why the tree is
					// always rebuilt at the end of this method.
					entityManager.RemoveEntity(unitIndex);
					_missiondata.Currency += num;
					lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
					displayUnitInfo(_missiondata, null, picUnit, txtUnit);
				}
			}
			else if (selectedNode.Name.StartsWith("s"))
			{
				SquadManager squadManager = _missiondata.getSquadManager();
				DialogResult dialogResult2 = MessageBox.Show("You do not receive any procurement points for disbanding a squad.\nAre you sure you want to disband this squad for 0 points?", "Disband Squad?", MessageBoxButtons.YesNo);
				if (dialogResult2 == DialogResult.Yes)
				{
					squadManager.RemoveSquad(unitIndex);
					displayUnitInfo(_missiondata, null, picUnit, txtUnit);
				}
			}
			else if (selectedNode.Name.StartsWith("h"))
			{
				EntityManager entityManager2 = _missiondata.getEntityManager();
				DialogResult dialogResult3 = MessageBox.Show("You do not receive any procurement points for releasing a soldier.\nAre you sure you want to release this soldier for 0 points?", "Release Soldier?", MessageBoxButtons.YesNo);
				if (dialogResult3 == DialogResult.Yes)
				{
					entityManager2.RemoveEntity(unitIndex);
					displayUnitInfo(_missiondata, null, picUnit, txtUnit);
				}
			}
			fillUnitTree(treeUnits, _missiondata);
		}

		private void btnDetails_Click(object sender, EventArgs e)
		{
			if (treeUnits.SelectedNode != null)
			{
				TreeNode selectedNode = treeUnits.SelectedNode;
				if (selectedNode != null)
				{
					int unitIndex = getUnitIndex(selectedNode);
					EntityManager entityManager = _missiondata.getEntityManager();
					// "> 0" picks out member nodes such as "e2h1". Loose soldiers "h7" have "h" at
					// 0 and fall through to the "h" branch below.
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
							// The details dialog may spend points, so the balance is taken back
							// from it after it closes.
							frmDetails frmDetails = new frmDetails(member, null, _missiondata.Currency);
							frmDetails.ShowDialog();
							member = frmDetails.getEntity();
							_missiondata.Currency = frmDetails.getCurrency();
							lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
						}
					}
					else if (selectedNode.Name.StartsWith("e"))
					{
						Entity entity2 = entityManager.getEntity(unitIndex);
						EntityType entityType = entityManager.getEntityType(unitIndex);
						frmDetails frmDetails2 = new frmDetails(entity2, entityType, _missiondata.Currency);
						frmDetails2.ShowDialog();
						entity2 = frmDetails2.getEntity();
						_missiondata.Currency = frmDetails2.getCurrency();
						lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
					}
					else if (selectedNode.Name.StartsWith("h"))
					{
						Entity entity3 = entityManager.getEntity(unitIndex);
						EntityType entityTypeFromType = entityManager.getEntityTypeFromType(entity3.Type);
						frmDetails frmDetails3 = new frmDetails(entity3, entityTypeFromType, _missiondata.Currency);
						frmDetails3.ShowDialog();
						entity3 = frmDetails3.getEntity();
						_missiondata.Currency = frmDetails3.getCurrency();
						lblCurrency.Text = "Procurement Points: " + _missiondata.Currency;
					}
				}
			}
			Refresh();
		}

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
			// This test uses "> -1", so a loose soldier "h7" enters this branch. Its name starts
			// with neither "e" nor "s", squad stays null, and nothing is shown.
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
					EntityType entityTypeFromType = entityManager.getEntityTypeFromType(member.Type);
					if (entityTypeFromType != null)
					{
						string path = null;
						if (entityTypeFromType.picture != null)
						{
							// A member with no picture gets a null path. File.Exists returns false
							// for null, so no image is loaded.
							path = Application.StartupPath + "\\" + entityTypeFromType.picture;
						}
						if (File.Exists(path))
						{
							Bitmap image = new Bitmap(path.Replace('\\', '/'));
							picturebox.Image = image;
						}
						textbox.Text = entityTypeFromType.description.TrimEnd() + formatDatesofService(entityTypeFromType);
					}
				}
			}
			else if (treenode.Name.StartsWith("e"))
			{
				EntityType entityType = entityManager.getEntityType(unitIndex);
				// Air support nodes show no picture or text.
				if (entityType.category != 8)
				{
					string text = Application.StartupPath + "\\icon\\" + entityType.type + ".jpg";
					if (entityType.picture != null)
					{
						text = Application.StartupPath + "\\" + entityType.picture;
					}
					if (File.Exists(text))
					{
						Bitmap image2 = new Bitmap(text.Replace('\\', '/'));
						picturebox.Image = image2;
					}
					textbox.Text = entityType.description.TrimEnd() + formatDatesofService(entityType);
				}
			}
		}

		private void treeUnits_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (treeUnits.SelectedNode != null)
			{
				TreeNode selectedNode = treeUnits.SelectedNode;
				displayUnitInfo(_missiondata, selectedNode, picUnit, txtUnit);
			}
		}

		private void treeUnits_MouseDown(object sender, MouseEventArgs e)
		{
			TreeView treeView = (TreeView)sender;
			TreeNode nodeAt = treeView.GetNodeAt(e.X, e.Y);
			// A right or left press selects the node under the cursor. Only soldier nodes (names
			// containing "h") start a drag, and the drag carries a clone of the node, so only its
			// Name is used afterward.
			treeView.SelectedNode = nodeAt;
			if (nodeAt != null && nodeAt.Name.IndexOf("h") > -1)
			{
				treeView.DoDragDrop(nodeAt.Clone(), DragDropEffects.Move);
			}
		}

		private void treeUnits_DragOver(object sender, DragEventArgs e)
		{
			TreeView treeView = (TreeView)sender;
			e.Effect = DragDropEffects.None;
			if (e.Data.GetData(typeof(TreeNode)) != null)
			{
				Point point = new Point(e.X, e.Y);
				point = treeView.PointToClient(point);
				TreeNode nodeAt = treeView.GetNodeAt(point);
				// Drops are allowed only onto top-level vehicle or squad nodes, never onto another
				// soldier.
				if (nodeAt != null && nodeAt.Name.IndexOf("h") == -1)
				{
					e.Effect = DragDropEffects.Move;
					treeView.SelectedNode = nodeAt;
				}
			}
		}

		private void treeUnits_DragDrop(object sender, DragEventArgs e)
		{
			TreeView treeView = (TreeView)sender;
			Point point = new Point(e.X, e.Y);
			point = treeView.PointToClient(point);
			TreeNode nodeAt = treeView.GetNodeAt(point);
			if (nodeAt.Name.IndexOf("s") > -1 && nodeAt.Name.IndexOf("h") == -1)
			{
				TreeNode treeNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
				int unitIndex = getUnitIndex(nodeAt);
				EntityManager entityManager = _missiondata.getEntityManager();
				SquadManager squadManager = _missiondata.getSquadManager();
				Squad squad = squadManager.getSquad(unitIndex);
				// The same 8-member limit applies as for purchases.
				if (squad.Members.Count > 7)
				{
					MessageBox.Show("Cannot add more than 8 soldiers to a squad", "Squad Full");
					return;
				}
				if (treeNode.Name.IndexOf("h") > -1 && nodeAt.Name.IndexOf("h") == -1)
				{
					int unitIndex2 = getUnitIndex(treeNode);
					Entity entity = null;
					if (treeNode.Name.StartsWith("s"))
					{
						Squad squad2 = squadManager.getSquad(unitIndex2);
						int memberIndex = getMemberIndex(treeNode);
						if (memberIndex != -1 && squad2 != null)
						{
							entity = squad2.getMember(memberIndex);
						}
					}
					else if (treeNode.Name.StartsWith("e"))
					{
						Entity entity2 = entityManager.getEntity(unitIndex2);
						Squad crew = entity2.Crew;
						int memberIndex2 = getMemberIndex(treeNode);
						if (memberIndex2 != -1 && crew != null)
						{
							entity = crew.getMember(memberIndex2);
						}
					}
					else
					{
						// A loose "h<j>" node indexes the entity list directly.
						entity = entityManager.getEntity(unitIndex2);
					}
					if (entity != null && entity.squad != null)
					{
						Squad squad3 = entity.squad;
						squad3.RemoveMember(entity);
					}
					// Seat and Parent are cleared so the soldier no longer counts as riding in a
					// vehicle once it is in a squad.
					entity.Seat = null;
					entity.Parent = null;
					squad.AddMember(entity);
					fillUnitTree(treeUnits, _missiondata);
				}
			}
			else
			{
				if (!nodeAt.Name.StartsWith("e") || nodeAt.Name.IndexOf("h") != -1)
				{
					return;
				}
				TreeNode treeNode2 = (TreeNode)e.Data.GetData(typeof(TreeNode));
				int unitIndex3 = getUnitIndex(nodeAt);
				EntityManager entityManager2 = _missiondata.getEntityManager();
				SquadManager squadManager2 = _missiondata.getSquadManager();
				Entity entity3 = entityManager2.getEntity(unitIndex3);
				Squad crew2 = entity3.Crew;
				List<string> availableSeats = entityManager2.getAvailableSeats(unitIndex3);
				if (availableSeats.Count < 1)
				{
					MessageBox.Show("Cannot add more soldiers to this crew", "Crew Full");
					return;
				}
				if (treeNode2.Name.IndexOf("h") <= -1 || nodeAt.Name.IndexOf("h") != -1)
				{
					return;
				}
				int unitIndex4 = getUnitIndex(treeNode2);
				Entity entity4 = null;
				if (treeNode2.Name.StartsWith("s"))
				{
					Squad squad4 = squadManager2.getSquad(unitIndex4);
					int memberIndex3 = getMemberIndex(treeNode2);
					if (memberIndex3 != -1 && squad4 != null)
					{
						entity4 = squad4.getMember(memberIndex3);
					}
				}
				else if (treeNode2.Name.StartsWith("e"))
				{
					Entity entity5 = entityManager2.getEntity(unitIndex4);
					Squad crew3 = entity5.Crew;
					int memberIndex4 = getMemberIndex(treeNode2);
					if (memberIndex4 != -1 && crew3 != null)
					{
						entity4 = crew3.getMember(memberIndex4);
					}
				}
				else
				{
					entity4 = entityManager2.getEntity(unitIndex4);
				}
				if (entity4 != null && entity4.squad != null)
				{
					Squad squad5 = entity4.squad;
					squad5.RemoveMember(entity4);
				}
				// A moved soldier takes the first free seat and is linked to the vehicle even when
				// the vehicle has no crew squad.
				entity4.Seat = availableSeats[0];
				entity4.Parent = entity3;
				if (crew2 != null)
				{
					crew2.AddMember(entity4);
				}
				fillUnitTree(treeUnits, _missiondata);
			}
		}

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
			string text = selectedItems[0].Text;
			EntityManager entityManager = _missiondata.getEntityManager();
			// Vehicle, squad and air support lookups run in turn, and each one overwrites the
			// picture and text set by the one before.
			EntityType entityTypeFromName = entityManager.getEntityTypeFromName(text, _missiondata.getFirstPlayer().Nation.Id);
			if (entityTypeFromName != null)
			{
				string text2 = Application.StartupPath + "\\icon\\" + entityTypeFromName.type + ".jpg";
				if (entityTypeFromName.picture != null)
				{
					text2 = Application.StartupPath + "\\" + entityTypeFromName.picture;
				}
				if (File.Exists(text2))
				{
					Bitmap image = new Bitmap(text2.Replace('\\', '/'));
					picPool.Image = image;
				}
				txtPool.Text = entityTypeFromName.description.TrimEnd() + formatDatesofService(entityTypeFromName);
			}
			SquadManager squadManager = _missiondata.getSquadManager();
			entityTypeFromName = squadManager.getEntityTypeFromName(text);
			if (entityTypeFromName != null)
			{
				string path = Application.StartupPath + "\\" + entityTypeFromName.picture;
				if (File.Exists(path))
				{
					Bitmap image2 = new Bitmap(path.Replace('\\', '/'));
					picPool.Image = image2;
				}
				txtPool.Text = entityTypeFromName.description.TrimEnd() + formatDatesofService(entityTypeFromName);
			}
			if (text.IndexOf("Close Air Support") > -1)
			{
				string text3 = Application.StartupPath + "\\icon\\AirSupport.jpg";
				if (File.Exists(text3))
				{
					Bitmap image3 = new Bitmap(text3.Replace('\\', '/'));
					picPool.Image = image3;
				}
				txtPool.Text = text;
			}
		}

		private static string formatDatesofService(EntityType et)
		{
			// Dates on or before 1 Jan 1900 count as unset, and service dates are shown only when
			// both are later. "y" gives the month and year.
			DateTime dateTime = new DateTime(1900, 1, 1);
			if (et.startdate > dateTime && et.enddate > dateTime)
			{
				return Environment.NewLine + "Dates of Service:" + Environment.NewLine + "\t" + et.startdate.ToString("y") + " - " + et.enddate.ToString("y");
			}
			return string.Empty;
		}

		private void btnAddSquad_Click(object sender, EventArgs e)
		{
			_missiondata.getSquadManager().AddSquad(_missiondata.getFirstPlayer());
			fillUnitTree(treeUnits, _missiondata);
		}

		private void btnInventory_Click(object sender, EventArgs e)
		{
			if (treeUnits.SelectedNode != null)
			{
				TreeNode selectedNode = treeUnits.SelectedNode;
				if (selectedNode != null)
				{
					int unitIndex = getUnitIndex(selectedNode);
					EntityManager entityManager = _missiondata.getEntityManager();
					// Member nodes clear only that soldier. Vehicle nodes clear the vehicle and
					// its crew squad, but not soldiers linked only through Parent.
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
							Entity entity2 = entityManager.getEntity(unitIndex);
							Squad crew = entity2.Crew;
							entity2.Inventory = null;
							if (crew != null)
							{
								foreach (Entity member2 in crew.Members)
								{
									member2.Inventory = null;
								}
							}
						}
						else if (selectedNode.Name.StartsWith("s"))
						{
							SquadManager squadManager2 = _missiondata.getSquadManager();
							Squad squad2 = squadManager2.getSquad(unitIndex);
							foreach (Entity member3 in squad2.Members)
							{
								member3.Inventory = null;
							}
						}
						else if (selectedNode.Name.StartsWith("h"))
						{
							Entity entity3 = entityManager.getEntity(unitIndex);
							entity3.Inventory = null;
						}
					}
				}
			}
			Refresh();
		}

		private void treeUnits_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				treeUnits.SelectedNode = treeUnits.GetNodeAt(e.X, e.Y);
				TreeNode selectedNode = treeUnits.SelectedNode;
				// The context menu opens only on top-level squad or vehicle nodes, matching the
				// targets that contextMenuPurchase_MouseClick handles.
				if (selectedNode != null && selectedNode.Name != null && ((selectedNode.Name.IndexOf("s") > -1 && selectedNode.Name.IndexOf("h") == -1) || (selectedNode.Name.StartsWith("e") && selectedNode.Name.IndexOf("h") == -1)))
				{
					contextMenuPurchase.Show(treeUnits, e.Location);
				}
			}
		}
	}
}
