/*
 * Tests that frmOperationEditor's edits to a template survive being written by FileHandlerXML and
 * read back through Campaign.getOperationTemplate. ShowTemplate is not public, so it is called by
 * reflection with the Bridgehead template object itself. The edits made through the controls land
 * on that object, which is then written. The maps are compared field by field, and the result is
 * also loaded as an Operation.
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
    public class EditorTests
    {
        [Fact]
        public void OperationEditor_SavesATemplateThatLoadsAsTheSameOperation()
        {
            Campaign campaign = ProgramFolder.NewCampaign(ProgramFolder.LoadSettings(), "Bridgehead.xml", new DateTime(1940, 5, 10));
            OperationTemplate template = campaign.CurrentOperationTemplate;
            frmOperationEditor editor = new frmOperationEditor(ProgramFolder.LoadMaps(), ProgramFolder.LoadNations());
            editor.Show();
            typeof(frmOperationEditor).GetMethod("ShowTemplate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { template });
            // These controls edit the first map and fill in a new unit owned by side 1, which
            // btnAddUnit adds as the fifth unit.
            ProgramFolder.Find<ComboBox>(editor, "cboMap").SelectedItem = "sea";
            ProgramFolder.Find<ComboBox>(editor, "cboRotate").SelectedIndex = 3;
            ProgramFolder.Find<CheckBox>(editor, "chkSupply").Checked = false;
            ProgramFolder.Find<NumericUpDown>(editor, "numVictoryPoints").Value = 25;
            ProgramFolder.Find<TextBox>(editor, "txtLabel").Text = "Ford";
            ProgramFolder.Find<TextBox>(editor, "txtUnitName").Text = "Scouts";
            ProgramFolder.Find<TextBox>(editor, "txtOverlay").Text = "recon";
            ProgramFolder.Find<ComboBox>(editor, "cboUnitOwner").SelectedIndex = 1;
            ProgramFolder.Find<Button>(editor, "btnAddUnit").PerformClick();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");

            new FileHandlerXML(file).WriteOperationTemplate(template);

            OperationTemplate read = campaign.getOperationTemplate(file);
            Assert.Equal(new Size(460, 460), ProgramFolder.Find<ScrollPictureBox>(editor, "picOperation").Image.Size);
            Assert.Equal(template.Name, read.Name);
            Assert.Equal(template.Startdate, read.Startdate);
            Assert.Equal(template.Enddate, read.Enddate);
            for (int i = 0; i < 4; i++)
            {
                MapThumbnail map = template.Maps[i];
                MapThumbnail copy = read.Maps[i];
                // Joining the fields compares all of them in one assertion for each of the four
                // maps.
                Assert.Equal(map.MapFilename + map.Position + map.Rotate + map.Owner + map.Supply + map.Victorypoints + map.Sea + map.Label,
                    copy.MapFilename + copy.Position + copy.Rotate + copy.Owner + copy.Supply + copy.Victorypoints + copy.Sea + copy.Label);
            }
            Assert.Equal("sea" + new Point(0, 0) + "3" + "0" + "False" + "25" + "True" + "Ford",
                read.Maps[0].MapFilename + read.Maps[0].Position + read.Maps[0].Rotate + read.Maps[0].Owner + read.Maps[0].Supply + read.Maps[0].Victorypoints + read.Maps[0].Sea + read.Maps[0].Label);
            Assert.Equal(5, read.Units.Count);
            Unit scouts = read.Units[4];
            Assert.Equal("Scouts recon 1 False " + new Point(0, 0), scouts.Name + " " + scouts.Overlay + " " + scouts.Owner + " " + scouts.Player + " " + scouts.Position);
            Assert.True(read.Units[0].Player);
            // An operation built with no players still counts four maps, and the first map, now
            // sea, gives no map.
            Operation operation = new Operation(read, new List<Player>());
            Assert.Equal(4, operation.MapCount);
            Assert.Null(operation.getMap(ProgramFolder.LoadMaps(), 0));
            editor.Dispose();
        }
    }
}
