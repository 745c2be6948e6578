/*
 * Tests how a campaign continues after a battle. Each test builds or restores a campaign and
 * writes a mission. It then runs GameStandIn.Game.Battle against ProgramFolder.Game and
 * SaveFolder, and checks what GenerateNewMissionAndCalculateVictory makes of the outcome: map
 * owners, unit positions, currency and the entities that remain. WrittenBattle holds the shared
 * setup in the order a turn needs: first mission, purchases, position, DeployUnits, move,
 * ResolveDoubleAttacks, AddMap, AddNewUnits, PositionEntities, then WriteMission. The tests share
 * the save and mission folders under ProgramFolder. A false return means the operation goes on;
 * true comes in the test that takes the last victory points.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace CampaignGenerator.Tests
{
    public class ContinueTests
    {
        /// <summary>
        /// A new campaign whose player buys a rifle squad and a tank, attacks from the given map into
        /// the enemy's map beside it, deploys and writes the battle.
        /// </summary>
        private static Campaign WrittenBattle(Settings settings, Point from, Point to)
        {
            Campaign campaign = ProgramFolder.NewCampaign(settings, "Bridgehead.xml", new DateTime(1940, 5, 10));
            // Called before MissionData is read, so the purchases below go into the mission it
            // prepares.
            campaign.GenerateNewMissionAndCalculateVictory();
            MissionData missiondata = campaign.MissionData;
            EntityManager entities = missiondata.getEntityManager();
            missiondata.getSquadManager().AddSquad(missiondata.getSquadManager().getEntityTypeFromName("Northland Rifle Squad"), missiondata.getFirstPlayer());
            entities.AddVehicle(entities.getEntityTypeFromName("Northland Medium Tank", 1), missiondata.getFirstPlayer());
            // 180 points are left after buying; the won battle in the first test raises this to
            // 200, a gain of 20.
            campaign.Currency = 180;
            // A force of two: the two units bought, with none added.
            missiondata.MaxPlayerUnits = 2;
            // The battalion's position is set before DeployUnits and its move comes after it, the
            // same order the other tests use for a turn.
            Unit own = ProgramFolder.FindUnit(campaign.CurrentOperation, "1st Battalion");
            own.Position = from;
            campaign.CurrentOperation.DeployUnits();
            campaign.CurrentOperation.moveUnitTo(own, to);
            campaign.CurrentOperation.ResolveDoubleAttacks();
            // AddMap is expected to return null; only after that are new units added, positioned
            // and the mission written.
            Assert.Null(campaign.AddMap());
            missiondata.AddNewUnits();
            missiondata.PositionEntities();
            campaign.WriteMission();
            return campaign;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WonBattle_TakesTheMap_AndOnlyTheSurvivorsComeBack(bool braceInFirstColumn)
        {
            // Runs twice, once with the save as written and once with every line unindented, and
            // both runs must give the same result.
            Campaign campaign = WrittenBattle(ProgramFolder.LoadSettings(), new Point(0, 0), new Point(1, 0));
            // true here goes with the victory checked below, while the defeat test passes false
            // and 0.
            GameStandIn.Game.Battle(ProgramFolder.Game, ProgramFolder.SaveFolder, true, 1);
            string save = Path.Combine(ProgramFolder.SaveFolder, "mission.scn");
            if (braceInFirstColumn)
            {
                // The same save with no indentation: every closing brace starts its line.
                File.WriteAllLines(save, Array.ConvertAll(File.ReadAllLines(save), delegate(string line) { return line.TrimStart(); }));
            }

            // False means the operation goes on, unlike the last test, where taking the final
            // victory points returns true.
            Assert.False(campaign.GenerateNewMissionAndCalculateVictory());

            Assert.StartsWith("Victory at Hill 112!", campaign.Message);
            // Owner 0 is the player's side: the enemy map at (1, 0) changes hands and the
            // battalion ends on it.
            Assert.Equal(0, ProgramFolder.MapAt(campaign.CurrentOperation, 1, 0).Owner);
            Assert.Equal(new Point(1, 0), ProgramFolder.FindUnit(campaign.CurrentOperation, "1st Battalion").Position);
            Assert.Equal(1, campaign.MissionData.Trend);
            Assert.Equal(200, campaign.Currency);
            // After the win no vehicle is left, one squad not counting crews remains, and there
            // are five entities in all.
            Assert.Equal(0, campaign.MissionData.getEntityManager().getVehicleCount());
            Assert.Equal(1, campaign.MissionData.getSquadManager().getCountExcludingCrews());
            Assert.Equal(5, campaign.MissionData.getEntityManager().getCount());
        }

        [Fact]
        public void LostBattleAfterARestart_SendsTheAttackerBack_AndKeepsVehiclesWithTheirCrews()
        {
            Settings settings = ProgramFolder.LoadSettings();
            // A fresh file name in the temp folder, so the round trip writes no shared file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Serialization.Serialize(file, WrittenBattle(settings, new Point(0, 0), new Point(1, 0)));
            Campaign campaign = (Campaign)Serialization.Deserialize(file);
            // The restored campaign is given the settings, maps, nations and the three type lists
            // again before it is used.
            campaign.Setup(settings, ProgramFolder.LoadMaps(), ProgramFolder.LoadNations(), ProgramFolder.LoadTypes("Vehicles.xml", "/vehicles/vehicle"),
                ProgramFolder.LoadTypes("Squads.xml", "/squads/squad"), ProgramFolder.LoadTypes("Humans.xml", "/humans/human"));
            // false with 0 gives the defeat checked below.
            GameStandIn.Game.Battle(ProgramFolder.Game, ProgramFolder.SaveFolder, false, 0);

            Assert.False(campaign.GenerateNewMissionAndCalculateVictory());

            Assert.StartsWith("Defeat at Hill 112.", campaign.Message);
            // Side 1 keeps the map, and the battalion is back on the cell it attacked from.
            Assert.Equal(1, ProgramFolder.MapAt(campaign.CurrentOperation, 1, 0).Owner);
            Assert.Equal(new Point(0, 0), ProgramFolder.FindUnit(campaign.CurrentOperation, "1st Battalion").Position);
            Assert.Equal("Northland", campaign.CurrentOperation.Players[0].Nation.Name);
            EntityManager entities = campaign.MissionData.getEntityManager();
            // The tank is still first in the entity list and keeps four crew members.
            Assert.Equal("north_tank", entities.getEntity(0).Type);
            Assert.Equal(4, entities.getEntity(0).Crew.Members.Count);
            Assert.Equal(1, campaign.MissionData.getSquadManager().getCountExcludingCrews());
            // -1.0 is also the FuelBag value frmDetails sets after a refuel.
            Assert.Equal(-1.0F, entities.getEntity(0).FuelBag);
        }

        [Fact]
        public void AnEnemyUnitThatAttackedElsewhereFromTheMapWon_FallsBackToAMapOfItsOwn()
        {
            // Built step by step rather than through WrittenBattle, because the enemy's move must
            // be set between the player's move and ResolveDoubleAttacks.
            Campaign campaign = ProgramFolder.NewCampaign(ProgramFolder.LoadSettings(), "CoastalPush.xml", new DateTime(1942, 3, 1));
            campaign.GenerateNewMissionAndCalculateVictory();
            Operation operation = campaign.CurrentOperation;
            Unit own = ProgramFolder.FindUnit(operation, "Task Force");
            Unit enemy = ProgramFolder.FindUnit(operation, "Coast Division");
            operation.DeployUnits();
            operation.moveUnitTo(own, new Point(1, 1));
            // The Coast Division leaves Beachhead for the player's other map beside it.
            enemy.Position = own.Origin.X == 0 ? new Point(1, 0) : new Point(0, 1);
            operation.ResolveDoubleAttacks();
            Assert.Null(campaign.AddMap());
            campaign.MissionData.AddNewUnits();
            campaign.MissionData.PositionEntities();
            campaign.WriteMission();
            GameStandIn.Game.Battle(ProgramFolder.Game, ProgramFolder.SaveFolder, true, 0);

            Assert.False(campaign.GenerateNewMissionAndCalculateVictory());

            // The player wins (1, 1), and the enemy unit that had left from it is placed on (2, 1)
            // instead.
            Assert.Equal(0, ProgramFolder.MapAt(operation, 1, 1).Owner);
            Assert.Equal(new Point(2, 1), enemy.Position);
        }

        [Fact]
        public void WithFuelAndAmmoConsumption_InventoriesComeBackUnderTheNewIdsWithTheFuelLeft()
        {
            Settings settings = ProgramFolder.LoadSettings();
            // With this setting the written mission carries fuel and inventories.
            settings.Ammofuel = true;
            Campaign campaign = WrittenBattle(settings, new Point(0, 0), new Point(1, 0));
            GameStandIn.Game.Battle(ProgramFolder.Game, ProgramFolder.SaveFolder, true, 0);
            // The result is not checked here; the next turn is built from it by deploying, moving
            // the battalion to (1, 1), adding the map and entities, and writing.
            campaign.GenerateNewMissionAndCalculateVictory();
            campaign.CurrentOperation.DeployUnits();
            campaign.CurrentOperation.moveUnitTo(ProgramFolder.FindUnit(campaign.CurrentOperation, "1st Battalion"), new Point(1, 1));
            Assert.Null(campaign.AddMap());
            campaign.MissionData.AddNewUnits();
            campaign.MissionData.PositionEntities();

            campaign.WriteMission();

            EntityManager entities = campaign.MissionData.getEntityManager();
            // 0.mi in the mission folder is the file WriteMission has just produced.
            string mission = File.ReadAllText(Path.Combine(ProgramFolder.MissionFolder, "0.mi"));
            Assert.Equal(0.5F, entities.getEntity(0).FuelBag);
            // The tank's FuelBag of 0.5 appears in the mission text as its remaining fuel.
            Assert.Contains("{Remain 0.5}", mission);
            // Entity 6 is the rifleman, and the mission's inventory entry must use the hex id the
            // entity has now.
            string rifleman = entities.getEntity(6).getHexString();
            Assert.Equal("north_rifleman", entities.getEntity(6).Type);
            Assert.Contains("{Inventory " + rifleman + "\n", mission);
            Assert.Contains("{\"rifle_ammo\" 40}", entities.getEntity(6).getInventory());
        }

        [Fact]
        public void TakingTheLastVictoryPointsEndsTheOperation_AndTheNextOperationKeepsTheSurvivors()
        {
            // From (0, 1) into (1, 1), the map whose capture ends the operation.
            Campaign campaign = WrittenBattle(ProgramFolder.LoadSettings(), new Point(0, 1), new Point(1, 1));
            GameStandIn.Game.Battle(ProgramFolder.Game, ProgramFolder.SaveFolder, true, 0);

            Assert.True(campaign.GenerateNewMissionAndCalculateVictory());

            // The next operation is chosen by its template file before GenerateNewOperation builds
            // it.
            campaign.CurrentOperationTemplate = campaign.getOperationTemplate(Path.Combine(ProgramFolder.Folder, "Operations/CoastalPush.xml"));
            campaign.GenerateNewOperation();
            // The message joins the battle result, the end of the old operation and the start of
            // the new one, one per line.
            Assert.StartsWith("Victory at Old Town!" + Environment.NewLine + "Operation Bridgehead is over." + Environment.NewLine + "Operation Coastal Push begins.", campaign.Message);
            Assert.Equal(9, campaign.CurrentOperation.MapCount);
            // The survivors, with the tank first, carry into the new operation: ten entities in
            // all.
            Assert.Equal("north_tank", campaign.MissionData.getEntityManager().getEntity(0).Type);
            Assert.Equal(10, campaign.MissionData.getEntityManager().getCount());
        }
    }
}
