/*
 * Tests frmDetails on two tanks with half-full fuel: one owner has enough points for a refuel plus
 * 5, the other has one point too few.
 */
using System.Windows.Forms;
using Xunit;

namespace CampaignGenerator.Tests
{
    public class DetailsTests
    {
        [Fact]
        public void Details_RefuelSpendsPointsOnlyWhenFuelIsLowAndThePointsSuffice_AndSetsTheCamouflage()
        {
            EntityType type = ProgramFolder.LoadTypes("Vehicles.xml", "/vehicles/vehicle")[1];
            Player player = new Player(0, 1, ProgramFolder.LoadNations()[0]);
            Entity tank = new Entity(false, type.type, 0x1000, player, 1000);
            tank.FuelBag = 0.5F;
            Entity poorTank = new Entity(false, type.type, 0x1001, player, 1001);
            poorTank.FuelBag = 0.5F;

            // Refuel is clicked twice. The first click pays RefuelCost and fills the tank; the
            // second finds the fuel no longer low and spends nothing, leaving 5.
            frmDetails details = new frmDetails(tank, type, frmDetails.RefuelCost + 5);
            details.Show();
            ProgramFolder.Find<Button>(details, "btnRefuel").PerformClick();
            ProgramFolder.Find<Button>(details, "btnRefuel").PerformClick();
            ProgramFolder.Find<ComboBox>(details, "cboCamouflage").SelectedItem = "2";
            frmDetails poor = new frmDetails(poorTank, type, frmDetails.RefuelCost - 1);
            poor.Show();
            // One point short, so the currency and the 0.5 fuel stay as they were.
            ProgramFolder.Find<Button>(poor, "btnRefuel").PerformClick();

            Assert.Equal(5, details.getCurrency());
            Assert.Equal(-1.0F, details.getEntity().FuelBag);
            Assert.Contains("{\"north_tank\" \"2\"}", tank.getDefinition());
            Assert.Equal(frmDetails.RefuelCost - 1, poor.getCurrency());
            Assert.Equal(0.5F, poorTank.FuelBag);
            details.Dispose();
            poor.Dispose();
        }
    }
}
