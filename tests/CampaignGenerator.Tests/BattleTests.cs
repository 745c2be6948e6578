/*
 * Drives the campaign generator end to end with xUnit: it builds a campaign from an operation file
 * through ProgramFolder helpers, generates its first battle, and checks players, purchases,
 * vehicle crews, map edges, tactics and the mission file written to disk. Two tests build the real
 * purchase and mission panels and reach their private handlers and fields by reflection, standing
 * in for clicks, drags and mouse releases. Most tests start from FirstBattle, which generates the
 * first mission and raises the currency to 500; those that write a mission read 0.mi back from the
 * shared mission folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CampaignGenerator.Tests
{
    /// <summary>
    /// Every test here writes to the same game and mission folders; xUnit runs the tests of one
    /// class one after another, so they do not race one another over those files.
    /// </summary>
    public class BattleTests
    {
        private static object Call(object target, string method, params object[] arguments)
        {
            // Looks up a non-public instance method by name on the target's runtime type and
            // invokes it; an exception thrown inside arrives wrapped in TargetInvocationException,
            // and a misspelt name gives a NullReferenceException from the null MethodInfo.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, arguments);
        }

        private static TreeNode Node(TreeView tree, string text)
        {
            // Only top-level nodes are searched, and the match is by prefix, so a caller can name
            // a node by the start of its text; no match gives null.
            foreach (TreeNode node in tree.Nodes)
            {
                if (node.Text.StartsWith(text))
                {
                    return node;
                }
            }
            return null;
        }

        private static void Procure(PanelPurchase panel, string name)
        {
            // Every pool row whose text equals the name exactly gets 1 written into its second
            // column and is selected, and Procure is then clicked once.
            foreach (ListViewItem item in ProgramFolder.Find<ListView>(panel, "listViewPool").Items)
            {
                if (item.Text == name)
                {
                    item.SubItems[1].Text = "1";
                    item.Selected = true;
                }
            }
            ProgramFolder.Find<Button>(panel, "btnProcure").PerformClick();
        }

        /// <summary>
        /// Drops the dragged node on the target node, as the tree view does at the end of a drag.
        /// </summary>
        private static void Drop(TreeView tree, TreeNode dragged, TreeNode target)
        {
            // Node bounds are in the tree's client coordinates while DragEventArgs carries screen
            // coordinates, hence PointToScreen; the 2-pixel offset lands inside the target's row
            // rather than on its corner.
            Point point = tree.PointToScreen(new Point(target.Bounds.X + 2, target.Bounds.Y + 2));
            // The payload is a clone of the dragged node, not the node object held in the tree.
            DataObject data = new DataObject(dragged.Clone());
            // The handler is looked up on the tree's direct parent and called with key state 0 and
            // Move as both the allowed and the chosen effect.
            Call(tree.Parent, "treeUnits_DragDrop", tree, new DragEventArgs(data, 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        private static Campaign FirstBattle(Settings settings)
        {
            // The first test expects 100 currency right after this generation; it is overridden
            // with 500 so that several purchases fit.
            Campaign campaign = ProgramFolder.NewCampaign(settings, "Bridgehead.xml", new DateTime(1940, 5, 10));
            campaign.GenerateNewMissionAndCalculateVictory();
            campaign.MissionData.Currency = 500;
            return campaign;
        }

        [Fact]
        public void NewCampaign_MakesTheOperationAndABattleWithItsPlayersInOrder()
        {
            Campaign campaign = ProgramFolder.NewCampaign(ProgramFolder.LoadSettings(), "Bridgehead.xml", new DateTime(1940, 5, 10));

            Assert.False(campaign.GenerateNewMissionAndCalculateVictory());

            // Players are compared as number:nation id in list order; number 2 appears twice and
            // number 7 carries nation 0.
            List<string> players = new List<string>();
            foreach (Player player in campaign.MissionData.Players)
            {
                players.Add(player.Number + ":" + player.Nation.Id);
            }
            Assert.Equal(new string[] { "1:1", "2:2", "2:2", "3:1", "4:2", "7:0" }, players.ToArray());
            Assert.Equal("Northland", campaign.CurrentOperation.Players[0].Nation.Name);
            Assert.Equal("Southland", campaign.CurrentOperation.Players[1].Nation.Name);
            // InRange is inclusive, so a rolled limit of exactly 3 or 7 also passes.
            Assert.InRange(campaign.MaxPlayerUnits, 3, 7);
            Assert.Equal(100, campaign.MissionData.Currency);
            Assert.NotEmpty(campaign.MissionData.getFirstPlayer().VehicleTypes);
        }

        [Fact]
        public void Purchase_ProcuresUnits_AddsSoldiers_MovesThemBetweenSquadsAndVehicles_AndResetsLoadouts()
        {
            Campaign campaign = FirstBattle(ProgramFolder.LoadSettings());
            MissionData missiondata = campaign.MissionData;
            // The panel is shown in a real form so the tree gets a window handle; without one, the
            // node Bounds that Drop uses come back empty.
            Form host = new Form();
            PanelPurchase panel = new PanelPurchase(campaign, missiondata, "", new ImageList(), true);
            host.Controls.Add(panel);
            host.Show();
            TreeView tree = ProgramFolder.Find<TreeView>(panel, "treeUnits");

            Procure(panel, "Northland Medium Tank");
            Procure(panel, "Northland Rifle Squad");
            ProgramFolder.Find<Button>(panel, "btnAddSquad").PerformClick();
            tree.SelectedNode = Node(tree, "Squad(0)");
            // The add menu is the first item of the private contextMenuPurchase; its entries are
            // matched by Name, here the entity type north_smg that is later read back from the
            // tank crew.
            ToolStripMenuItem add = (ToolStripMenuItem)((ContextMenuStrip)panel.GetType().GetField("contextMenuPurchase", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel)).Items[0];
            foreach (ToolStripItem item in add.DropDownItems)
            {
                if (item.Name == "north_smg")
                {
                    item.PerformClick();
                }
            }
            TreeNode tank = Node(tree, "Northland Medium Tank");
            // The tank arrives with four crew, and the count is expected to stay at four after one
            // member leaves for a squad and another joins from one.
            Assert.Equal(4, tank.Nodes.Count);
            Drop(tree, tank.Nodes[0], Node(tree, "Squad(1)"));
            Drop(tree, Node(tree, "Squad(2)").Nodes[0], Node(tree, "Northland Medium Tank"));
            tree.SelectedNode = Node(tree, "Squad(5)");
            ProgramFolder.Find<Button>(panel, "btnInventory").PerformClick();

            EntityManager entities = missiondata.getEntityManager();
            Entity vehicle = entities.getEntity(0);
            // Each of the three purchases costs one amount: 500 − 60 − 20 − 6 leaves 414.
            Assert.Equal(500 - 60 - 20 - 6, missiondata.Currency);
            Assert.Equal(4, Node(tree, "Northland Medium Tank").Nodes.Count);
            // The soldier dropped on the tank is expected as its fourth crew member, in the driver
            // seat and with the vehicle as its parent.
            Entity seated = vehicle.Crew.Members[3];
            Assert.Equal("north_smg", seated.Type);
            Assert.Same(vehicle, seated.Parent);
            Assert.Equal("driver", seated.Seat);
            Assert.Equal("north_crew", missiondata.getSquadManager().getSquad(2).Members[0].Type);
            Assert.Null(missiondata.getSquadManager().getSquad(1).Members[1].Inventory);
            host.Dispose();
        }

        [Fact]
        public void RemoveEntity_TakesTheVehicleWithItsCrewAndCrewSquad()
        {
            Campaign campaign = FirstBattle(ProgramFolder.LoadSettings());
            EntityManager entities = campaign.MissionData.getEntityManager();
            SquadManager squads = campaign.MissionData.getSquadManager();
            Player player = campaign.MissionData.getFirstPlayer();
            EntityType tank = entities.getEntityTypeFromName("Northland Medium Tank", 1);
            entities.AddVehicle(tank, player);
            entities.AddVehicle(entities.getEntityTypeFromName("Northland Armoured Car", 1), player);
            // Entity 2 is detached in three places, namely its Crew reference, the tank's member
            // list and the entity list, which leaves the tank with exactly one free seat.
            Entity gunner = entities.getEntity(2);
            gunner.Crew = null;
            entities.getEntity(0).Crew.RemoveMember(gunner);
            entities.RemoveEntityOnly(gunner);

            Assert.Equal(new List<string>(new string[] { "charger" }), entities.getAvailableSeats(0));
            // Removing the tank also takes its remaining crew and its crew squad, so three
            // entities stay, with the armoured car first, along with one squad and one vehicle.
            entities.RemoveEntity(0);

            Assert.Equal(3, entities.getCount());
            Assert.Equal("north_car", entities.getEntity(0).Type);
            Assert.Equal(1, squads.getCount());
            Assert.Equal(1, entities.getVehicleCount());
        }

        [Fact]
        public void Mission_PlacesAUnitInTheSetupArea_AndDoneWritesTheBattleAndTheSave()
        {
            Settings settings = ProgramFolder.LoadSettings();
            string environment = Path.Combine(ProgramFolder.Game, "mods/Campaign/resource/set/environment/single/DCG/DCGmission/DCGenvironment.set");
            string mapnet = Path.Combine(ProgramFolder.MissionFolder, "map.net");
            // Both files are deleted first, so their existence at the end shows that this run
            // wrote them.
            File.Delete(environment);
            File.Delete(mapnet);
            Campaign campaign = FirstBattle(settings);
            MissionData missiondata = campaign.MissionData;
            EntityManager entities = missiondata.getEntityManager();
            entities.AddVehicle(entities.getEntityTypeFromName("Northland Medium Tank", 1), missiondata.getFirstPlayer());
            missiondata.getSquadManager().AddSquad(missiondata.getFirstPlayer());
            Operation operation = campaign.CurrentOperation;
            operation.moveUnitTo(ProgramFolder.FindUnit(operation, "1st Battalion"), new Point(1, 0));
            operation.ResolveDoubleAttacks();
            // Null here goes with the battle set up by the move; the map test gets a non-null
            // result before any move, which is the no-battle case.
            Assert.Null(campaign.AddMap());
            missiondata.AddNewUnits();
            missiondata.PositionEntities();
            PanelMission panel = new PanelMission(ProgramFolder.LoadMaps(), operation, missiondata, campaign.getMissionBriefing(), new ImageList());
            TreeView tree = ProgramFolder.Find<TreeView>(panel, "treeUnits");
            tree.SelectedNode = tree.Nodes[0];
            // The private _x1 and _y2 give one corner of the setup area, and stepping 100 in from
            // each gives a point inside it: _x1 = 200 and _y2 = 900 would give (300, 800).
            FieldInfo[] area = { typeof(PanelMission).GetField("_x1", BindingFlags.NonPublic | BindingFlags.Instance),
                typeof(PanelMission).GetField("_y2", BindingFlags.NonPublic | BindingFlags.Instance) };
            PointF inside = new PointF((float)area[0].GetValue(panel) + 100, (float)area[1].GetValue(panel) - 100);
            // That map point is turned into a pixel of the panel's private _bmp, and a left-button
            // release there places the selected first unit.
            Point pixel = (Point)Call(panel, "convertToScreenPixel", typeof(PanelMission).GetField("_bmp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel), inside);
            Call(panel, "picMission_MouseUp", panel, new MouseEventArgs(MouseButtons.Left, 1, pixel.X, pixel.Y, 0));

            campaign.WriteMission();
            Serialization.Serialize(Path.Combine(ProgramFolder.Folder, "Save/Campaign.dat"), campaign);

            // The tolerance applies to |dx| + |dy|, so an entity 20 off in X and 15 off in Y sums
            // to 35 and fails, even though each axis alone is within 30.
            Assert.InRange(Math.Abs(entities.getEntity(0).Position.X - inside.X) + Math.Abs(entities.getEntity(0).Position.Y - inside.Y), 0, 30);
            string mission = File.ReadAllText(Path.Combine(ProgramFolder.MissionFolder, "0.mi"));
            Assert.Contains("{Entity \"north_tank\" " + entities.getEntity(0).getHexString(), mission);
            Assert.Contains("{Link " + entities.getEntity(1).getHexString() + " {" + entities.getEntity(0).getHexString() + " \"driver\"}}", mission);
            Assert.DoesNotContain("{Id 1}", mission);
            Assert.Contains("{Time " + missiondata.Time + "}", mission);
            Assert.True(File.Exists(environment));
            Assert.True(File.Exists(mapnet));
            // Reading the save back checks that unit positions survive serialization; the file is
            // then deleted so later runs start without it.
            Campaign loaded = (Campaign)Serialization.Deserialize(Path.Combine(ProgramFolder.Folder, "Save/Campaign.dat"));
            Assert.Equal(new Point(1, 0), ProgramFolder.FindUnit(loaded.CurrentOperation, "1st Battalion").Position);
            File.Delete(Path.Combine(ProgramFolder.Folder, "Save/Campaign.dat"));
        }

        [Fact]
        public void AddMap_TurnsTheAttackIntoEdgesByDirectionAndRotation_OrTellsThatThereIsNoBattle()
        {
            Campaign campaign = FirstBattle(ProgramFolder.LoadSettings());
            Operation operation = campaign.CurrentOperation;
            // Before any unit moves, AddMap returns non-null, which is the no-battle case.
            Assert.NotNull(campaign.AddMap());

            operation.moveUnitTo(ProgramFolder.FindUnit(operation, "1st Battalion"), new Point(1, 0));
            campaign.AddMap();
            // The players are fetched once, so the asserts after the later AddMap calls expect
            // these same Player objects to be updated in place.
            Player player = campaign.MissionData.getFirstPlayer();
            Player computer = campaign.MissionData.Players[1];
            Assert.Equal(Map.Top, player.Edge);
            Assert.Equal(Map.Bottom, computer.Edge);
            Assert.Equal(Constants.Attack, player.Tactics);
            Assert.Equal(Constants.Defend, computer.Tactics);

            // With 1st Battalion and Hill Regiment both on (0,0), the player defends: the edges
            // turn to left and right, and the computer gets the larger force multiplier.
            operation.moveUnitTo(ProgramFolder.FindUnit(operation, "1st Battalion"), new Point(0, 0));
            operation.moveUnitTo(ProgramFolder.FindUnit(operation, "Hill Regiment"), new Point(0, 0));
            campaign.AddMap();
            Assert.Equal(Map.Left, player.Edge);
            Assert.Equal(Map.Right, computer.Edge);
            Assert.Equal(Constants.Defend, player.Tactics);
            Assert.True(computer.ForceMultiplier > player.ForceMultiplier);
        }

        [Fact]
        public void ZoneBattle_GivesThePlayerAssaultTacticsOnAnInvasionMap()
        {
            Campaign campaign = ProgramFolder.NewCampaign(ProgramFolder.LoadSettings(), "CoastalPush.xml", new DateTime(1942, 3, 1));
            campaign.GenerateNewMissionAndCalculateVictory();
            Operation operation = campaign.CurrentOperation;
            Unit own = ProgramFolder.FindUnit(operation, "Task Force");
            // The position is set directly, without moveUnitTo, before DeployUnits; only the step
            // to (1,1) goes through moveUnitTo.
            own.Position = new Point(0, 1);
            operation.DeployUnits();
            operation.moveUnitTo(own, new Point(1, 1));

            campaign.AddMap();

            Assert.False(campaign.MissionData.UsingObjectives);
            // Tactics is held as an int, so the enum value is cast for the comparison.
            Assert.Equal((int)PlayerTactics.Assault, campaign.MissionData.getFirstPlayer().Tactics);
        }

        [Fact]
        public void PlayerUnits_AreAddedUpToTheForceRolled_AndGetOrdersOnlyWithThePlayerOrdersSetting()
        {
            // Each pass builds fresh settings and a fresh campaign and rewrites the same 0.mi, so
            // the file read back is that pass's own output.
            foreach (bool orders in new bool[] { false, true })
            {
                Settings settings = ProgramFolder.LoadSettings();
                settings.Playerorders = orders;
                Campaign campaign = FirstBattle(settings);
                campaign.CurrentOperation.moveUnitTo(ProgramFolder.FindUnit(campaign.CurrentOperation, "1st Battalion"), new Point(1, 0));
                campaign.AddMap();
                campaign.MissionData.AddNewUnits();
                campaign.MissionData.PositionEntities();

                campaign.WriteMission();

                string mission = File.ReadAllText(Path.Combine(ProgramFolder.MissionFolder, "0.mi"));
                // The plain Player 1 line is expected in both passes, but its waypoint block only
                // when Playerorders is on; player 2 gets waypoints either way.
                Assert.Contains("\t\t{Player 1}\n", mission);
                Assert.Equal(orders, mission.Contains("{Player 1 {Waypoints"));
                Assert.Contains("{Player 2 {Waypoints", mission);
            }
        }
    }
}
