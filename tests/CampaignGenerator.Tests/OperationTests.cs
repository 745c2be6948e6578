/*
 * Tests operation turns: the campaign panel, the operation picture and its mouse drags, unit
 * moves, supply, double attacks, enemy deployment and which attack becomes the battle.
 * NewOperation builds a fresh operation from a template file, so most tests start from that
 * template's opening state. Mouse calls Control's protected mouse handlers by reflection to act as
 * a user's click or drag. Positions are grid cells, and a step counts as adjacent when X and Y
 * together change by one.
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
    public class OperationTests
    {
        /// <summary>
        /// Starts the template's operation with GenerateNewOperation and returns it, without
        /// generating a mission.
        /// </summary>
        private static Operation NewOperation(string template)
        {
            Campaign campaign = ProgramFolder.NewCampaign(ProgramFolder.LoadSettings(), template, new DateTime(1942, 3, 1));
            campaign.GenerateNewOperation();
            return campaign.CurrentOperation;
        }

        /// <summary>
        /// Invokes a protected handler such as OnMouseDown on control with one left click at (x,
        /// y).
        /// </summary>
        private static void Mouse(Control control, string handler, int x, int y)
        {
            MethodInfo method = typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            method.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void NewCampaign_OffersTheOperationsOfTheChosenDate()
        {
            Campaign campaign = ProgramFolder.NewCampaign(ProgramFolder.LoadSettings(), "Bridgehead.xml", new DateTime(1950, 1, 1));
            List<OperationTemplate> templates = campaign.getOperationTemplates();

            // Only templates available at the given date are returned: one for the earlier date
            // and two for the later one.
            List<OperationTemplate> early = campaign.getAvailableTemplates(templates, new DateTime(1939, 9, 1));

            Assert.Single(early);
            Assert.Equal("Bridgehead", early[0].Name);
            Assert.Equal(2, campaign.getAvailableTemplates(templates, new DateTime(1942, 12, 31)).Count);
            Assert.Null(campaign.getRandomOperationTemplate());
        }

        [Fact]
        public void CampaignPanel_StartsOnlyOnceAnOpponentIsChosen_AndStartsTheOperationChosen()
        {
            // Templates with no name are not listed, and may come before the chosen one.
            List<string> unnamed = new List<string>();
            for (int i = 0; i < 5; i++)
            {
                unnamed.Add(Path.Combine(ProgramFolder.Folder, "Operations/Unnamed" + i + ".xml"));
                File.WriteAllText(unnamed[i], File.ReadAllText(Path.Combine(ProgramFolder.Folder, "Operations/CoastalPush.xml")).Replace("Coastal Push", ""));
            }
            Campaign campaign = ProgramFolder.NewCampaign(ProgramFolder.LoadSettings(), "Bridgehead.xml", new DateTime(1942, 3, 1));
            Form host = new Form();
            PanelCampaign panel = new PanelCampaign(ProgramFolder.LoadSettings(), ProgramFolder.LoadNations(), campaign, true);
            host.Controls.Add(panel);
            host.Show();
            try
            {
                panel.cboPlayer.SelectedIndex = 0;
                panel.cboTheatre.SelectedIndex = 0;
                // Player and theatre are not enough on their own; start stays disabled until an
                // opponent is chosen.
                Assert.False(panel.btnStartCampaign.Enabled);
                // Emptied, as the list is when another player nation is chosen.
                panel.cboTheatre.SelectedIndex = -1;
                panel.cboTheatre.SelectedIndex = 0;
                ProgramFolder.Find<ComboBox>(panel, "cboComputer").SelectedIndex = 0;
                // The last entry is picked, so the started template must match the list's order,
                // not just its first entry.
                panel.cboOperation.SelectedIndex = panel.cboOperation.Items.Count - 1;
                panel.btnStartCampaign.PerformClick();

                // The five unnamed files are left out, which leaves three entries.
                Assert.Equal(3, panel.cboOperation.Items.Count);
                Assert.Equal(panel.cboOperation.SelectedItem, campaign.CurrentOperationTemplate.Name);
            }
            finally
            {
                // The extra templates are removed even if an assertion fails, so later tests see
                // only the shipped operations.
                foreach (string file in unnamed)
                {
                    File.Delete(file);
                }
                host.Dispose();
            }
        }

        [Fact]
        public void OperationPanel_DrawsTheGrid_AndADragMovesTheUnitOnlyToAnAdjacentMap()
        {
            Operation operation = NewOperation("Bridgehead.xml");
            PanelOperation panel = new PanelOperation(ProgramFolder.LoadMaps(), operation);
            ScrollPictureBox picture = (ScrollPictureBox)panel.Controls.Find("picOperation", true)[0];
            Unit own = ProgramFolder.FindUnit(operation, "1st Battalion");

            // Each drag presses at (120, 120) and releases elsewhere. The first, to the right,
            // moves the battalion to (1, 0); the second, diagonal, does not move it.
            Mouse(picture, "OnMouseDown", 120, 120);
            Mouse(picture, "OnMouseUp", 340, 120);
            Mouse(picture, "OnMouseDown", 120, 120);
            Mouse(picture, "OnMouseUp", 340, 340);

            Assert.Equal(new Size(460, 460), picture.Image.Size);
            Assert.Equal(new Point(1, 0), own.Position);
            Assert.False(own.IsHalted);
            // The moved unit's target becomes the current map, shown with rotation 1.
            Assert.Equal("map/single/hillcrest/map", operation.getCurrentMap(ProgramFolder.LoadMaps()).MapFilename);
            Assert.Equal(1, operation.getCurrentMapRotation());
        }

        [Fact]
        public void Moves_GoToNeighboursThatAreNotSea_OrBackToWhereTheTurnStarted()
        {
            Operation operation = NewOperation("CoastalPush.xml");
            Unit coast = ProgramFolder.FindUnit(operation, "Coast Division");
            Unit own = ProgramFolder.FindUnit(operation, "Task Force");

            operation.moveUnitTo(coast, new Point(1, 2));
            operation.moveUnitTo(own, new Point(0, 1));
            Assert.Equal(new Point(0, 1), own.Position);
            // Moving back to the cell the turn began from halts the unit, and with no attack there
            // is no current map.
            operation.moveUnitTo(own, new Point(0, 0));

            Assert.True(coast.IsHalted);
            Assert.True(own.IsHalted);
            Assert.Null(operation.getCurrentMap(ProgramFolder.LoadMaps()));
        }

        [Fact]
        public void AUnitWithNoEnemyMapNextToIt_MarchesThroughItsSidesMapsIntoABattle()
        {
            Campaign campaign = ProgramFolder.NewCampaign(ProgramFolder.LoadSettings(), "CoastalPush.xml", new DateTime(1942, 3, 1));
            campaign.GenerateNewMissionAndCalculateVictory();
            Operation operation = campaign.CurrentOperation;
            Unit own = ProgramFolder.FindUnit(operation, "Task Force");
            operation.DeployUnits();

            // The first move goes through the side's own maps and halts the unit; the second
            // enters (1, 1) for a battle that the player enters from the left edge.
            operation.moveUnitTo(own, new Point(2, 2));
            Assert.True(own.IsHalted);
            operation.moveUnitTo(own, new Point(1, 1));
            operation.ResolveDoubleAttacks();

            Assert.Null(campaign.AddMap());
            Assert.Same(own, operation.getAttacker());
            Assert.Equal(Map.Left, campaign.MissionData.getFirstPlayer().Edge);
        }

        [Fact]
        public void Supply_ReachesAMapOnlyThroughMapsOfItsOwner()
        {
            Operation operation = NewOperation("CoastalPush.xml");
            MapThumbnail town = ProgramFolder.MapAt(operation, 0, 1);

            // The town at (0, 1) is in supply while (0, 0) is the player's. Once (0, 0) belongs to
            // side 1 the town is cut off, but (2, 2) stays in supply.
            Assert.True(operation.IsInSupply(town));
            Assert.True(operation.IsPlayerInSupply());
            ProgramFolder.MapAt(operation, 0, 0).Owner = 1;
            Assert.False(operation.IsInSupply(town));
            Assert.True(operation.IsInSupply(ProgramFolder.MapAt(operation, 2, 2)));
        }

        [Fact]
        public void DoubleAttacks_OverOneBorderMakeOneBattle()
        {
            Operation operation = NewOperation("Bridgehead.xml");
            Unit own = ProgramFolder.FindUnit(operation, "1st Battalion");
            Unit enemy = ProgramFolder.FindUnit(operation, "Hill Regiment");
            // Each unit attacks the other's map across the same border. Resolving leaves one
            // battle, with the player's unit as attacker and the enemy halted.
            operation.moveUnitTo(own, new Point(1, 0));
            operation.moveUnitTo(enemy, new Point(0, 0));

            operation.ResolveDoubleAttacks();

            Assert.True(enemy.IsHalted);
            Assert.False(own.IsHalted);
            Assert.Same(own, operation.getAttacker());
        }

        [Fact]
        public void DeployUnits_SendsEnemiesOnlyIntoNeighbouringMapsOfThePlayer_AndTellsOfThem()
        {
            bool attacked = false;
            for (int seed = 0; seed < 10; seed++)
            {
                // Campaign.random is static, so seeding it makes each of the ten runs repeatable;
                // the last seed stays set after the test.
                Campaign.random = new Random(seed);
                Operation operation = NewOperation("Bridgehead.xml");
                string message = operation.DeployUnits();
                foreach (Unit unit in operation.Units)
                {
                    if (!unit.IsHalted)
                    {
                        MapThumbnail target = unit.getCurrentMap(operation);
                        Assert.Equal(1, unit.Owner);
                        Assert.Equal(0, target.Owner);
                        // The target lies exactly one step from the unit's origin, counting X and
                        // Y steps together.
                        Assert.Equal(1, Math.Abs(target.Position.X - unit.Origin.X) + Math.Abs(target.Position.Y - unit.Origin.Y));
                        Assert.Contains(unit.Name, message);
                        attacked = true;
                    }
                }
            }
            // At least one seed must produce an attack, or the loop would have checked nothing.
            Assert.True(attacked);
        }

        [Fact]
        public void EnemyAttackOnThePlayersUnit_IsTheBattleOfTheTurn()
        {
            Operation operation = NewOperation("Bridgehead.xml");
            Unit enemy = ProgramFolder.FindUnit(operation, "Hill Regiment");
            // Town Guard's move makes no attacker; the enemy's later move onto (0, 0) becomes the
            // turn's battle, on riverford.
            operation.moveUnitTo(ProgramFolder.FindUnit(operation, "Town Guard"), new Point(0, 1));
            Assert.Null(operation.getAttacker());

            operation.moveUnitTo(enemy, new Point(0, 0));

            Assert.Same(enemy, operation.getAttacker());
            Assert.Equal("map/single/riverford/map", operation.getCurrentMap(ProgramFolder.LoadMaps()).MapFilename);
        }
    }
}
