/*
 * Tests loading and saving of program data and the forms that show it. Some tests read and write
 * files in ProgramFolder.Folder, such as Save/Campaign.dat and Settings.xml. The file-editing
 * tests work on TempCopy copies in a fresh folder instead. FindControl and Controls.Find reach the
 * child controls that the tests drive by setting selections and clicking. Maps are checked by
 * loading a Maps.xml with MapManager after FileHandlerXML has written it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace CampaignGenerator.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Returns the first direct child of parent that is a T, or null if there is none; nested
        /// controls are not searched.
        /// </summary>
        private static T FindControl<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is T)
                {
                    return (T)control;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies file into a new folder under the temp path with its name kept, so a test can
        /// change the copy and write siblings beside it, as New.xml below, without touching the
        /// program folder.
        /// </summary>
        private static string TempCopy(string file)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string copy = Path.Combine(folder, Path.GetFileName(file));
            File.Copy(file, copy);
            return copy;
        }

        [Fact]
        public void Start_LoadsTheDataAndOpensTheNewCampaignPanel()
        {
            // With no saved campaign, the form opens on the new-campaign panel.
            File.Delete(Path.Combine(ProgramFolder.Folder, "Save/Campaign.dat"));

            using (frmMain form = new frmMain())
            {
                PanelCampaign panel = FindControl<PanelCampaign>(form);
                // Three nations are offered, and the third is Eastland.
                Assert.Equal(3, panel.cboPlayer.Items.Count);
                Assert.Equal("Eastland", panel.cboPlayer.Items[2]);
            }
        }

        [Fact]
        public void Restart_ContinuesTheSavedCampaign_AndQuitSavesTheSettings()
        {
            Campaign campaign = ProgramFolder.NewCampaign(ProgramFolder.LoadSettings(), "Bridgehead.xml", new DateTime(1940, 5, 10));
            campaign.GenerateNewMissionAndCalculateVictory();
            // A saved campaign makes the form open on the start panel instead.
            Serialization.Serialize(Path.Combine(ProgramFolder.Folder, "Save/Campaign.dat"), campaign);
            string settings = Path.Combine(ProgramFolder.Folder, "Settings.xml");
            // Removing the element first shows that Quit writes the settings back rather than
            // leaving the file as it was.
            File.WriteAllText(settings, File.ReadAllText(settings).Replace("<nonightbattles>False</nonightbattles>", ""));

            frmMain form = new frmMain();
            form.Show();
            PanelStart panel = FindControl<PanelStart>(form);
            Assert.StartsWith("A campaign is in progress.", panel.lblStartText.Text);
            panel.btnQuit.PerformClick();

            Assert.Contains("<nonightbattles>False</nonightbattles>", File.ReadAllText(settings));
            // Deleted so the program folder is left without a saved campaign.
            File.Delete(Path.Combine(ProgramFolder.Folder, "Save/Campaign.dat"));
        }

        [Fact]
        public void SettingsSave_WritesTheOptionsAndKeepsThePakListsAndPointCeiling()
        {
            string file = TempCopy(Path.Combine(ProgramFolder.Folder, "Settings.xml"));
            // Read from a copy, so Save does not change the shared Settings.xml.
            Settings settings = new Settings(file, "");
            settings.Easy = true;
            settings.Savefolder = "/saves";

            settings.Save(file);

            Settings read = new Settings(file, "");
            Assert.True(read.Easy);
            Assert.Equal("/saves", read.Savefolder);
            // The values not set here come back unchanged from the file: the game folder, both pak
            // lists, the point ceiling of 200 and UnitsBaseMax of 7.
            Assert.Equal(ProgramFolder.Game, read.GameFolder);
            Assert.Equal(new List<string>(new string[] { "\\resource\\game.pak" }), read.Mappakfiles);
            Assert.Equal(new List<string>(new string[] { "\\resource\\game.pak" }), read.Iconpakfiles);
            Assert.Equal(200, read.PointCeiling);
            Assert.Equal(7, read.UnitsBaseMax);
        }

        [Fact]
        public void AddNewMap_AddsTheChosenMapToMapsXml_OrMakesTheFile()
        {
            string custom = TempCopy(Path.Combine(ProgramFolder.Folder, "map/single/oldtown/map"));
            string maps = TempCopy(Path.Combine(ProgramFolder.Folder, "Maps.xml"));
            Map newmap = new Map(custom, ProgramFolder.Game, new List<string>());
            newmap.MapFilename = custom;
            // LoadMap reads the copied map so that its bounds and edges are known before they are
            // written.
            newmap.LoadMap();

            FileHandlerXML fileHandler = new FileHandlerXML(maps);
            fileHandler.ReadXML();
            // The map goes into the Maps.xml copy and also into New.xml, a file that WriteRoot
            // starts with a maps root.
            fileHandler.WriteMap(newmap);
            fileHandler.WriteXML();
            string newfile = Path.Combine(Path.GetDirectoryName(maps), "New.xml");
            FileHandlerXML newHandler = new FileHandlerXML(newfile);
            newHandler.WriteRoot("maps");
            newHandler.WriteMap(newmap);
            newHandler.WriteXML();

            MapManager mapmanager = new MapManager(ProgramFolder.MissionFolder + "\\map", ProgramFolder.Game, new List<string>());
            mapmanager.LoadMaps(maps);
            // With the added map, the Maps.xml copy now holds 6 maps.
            Assert.Equal(6, mapmanager.Maps.Count);
            Map added = mapmanager.getMap(custom);
            Assert.Equal(1000f, added.getBound(Map.Right));
            Assert.Equal(-1100f, added.getEdge(Map.Top));
            // Each map keeps the file it was read from; the next test writes back to that file
            // through XmlFilename.
            Assert.Equal(maps, added.XmlFilename);
            // A second LoadMaps adds to the list rather than replacing it, so New.xml's single map
            // takes the count from 6 to 7.
            mapmanager.LoadMaps(newfile);
            Assert.Equal(7, mapmanager.Maps.Count);
        }

        [Fact]
        public void MapDataEditor_ShowsTheMinimap_AndSavesCategoryRegionsAndSeason_ButNoZoneThatWasOnlyLookedAt()
        {
            string maps = TempCopy(Path.Combine(ProgramFolder.Folder, "Maps.xml"));
            MapManager mapmanager = new MapManager(ProgramFolder.MissionFolder + "\\map", ProgramFolder.Game, new List<string>());
            mapmanager.LoadMaps(maps);
            frmMapEditor editor = new frmMapEditor(mapmanager);
            ComboBox cboSelectMap = (ComboBox)editor.Controls.Find("cboSelectMap", true)[0];
            ComboBox cboCategory = (ComboBox)editor.Controls.Find("cboCategory", true)[0];
            ComboBox cboSeason = (ComboBox)editor.Controls.Find("cboSeason", true)[0];
            CheckedListBox lstRegion = (CheckedListBox)editor.Controls.Find("lstRegion", true)[0];
            ScrollPictureBox picMission = (ScrollPictureBox)editor.Controls.Find("picMission", true)[0];
            ListBox lstEdge = (ListBox)editor.Controls.Find("lstEdge", true)[0];
            editor.Show();
            // Nothing to save before a map is chosen.
            ((Button)editor.Controls.Find("btnSave", true)[0]).PerformClick();

            // Choosing a map shows its minimap, and the other choices are applied to that Map
            // object inside mapmanager.
            cboSelectMap.SelectedItem = "map/single/farmland/map";
            cboCategory.SelectedItem = "Town";
            cboSeason.SelectedItem = "Summer";
            lstRegion.SetItemChecked(lstRegion.Items.IndexOf("North Africa"), true);
            // Selecting a region row and an edge only views them; neither is to be saved as a
            // zone.
            lstRegion.SelectedIndex = 0;
            lstEdge.SelectedIndex = Map.Top;

            Map map = mapmanager.getMap("map/single/farmland/map");
            Assert.NotNull(picMission.Image);
            FileHandlerXML xml = new FileHandlerXML(map.XmlFilename);
            xml.ReadXML();
            // UpdateMap returns true for a map found in the file and false for one that is not
            // there.
            Assert.True(xml.UpdateMap(map));
            xml.WriteXML();
            Assert.False(xml.UpdateMap(new Map("x\\map", "", null)));
            MapManager saved = new MapManager(ProgramFolder.MissionFolder + "\\map", ProgramFolder.Game, new List<string>());
            saved.LoadMaps(maps);
            Map read = saved.getMap("map/single/farmland/map");
            // Category and season are saved as numbers and regions as a comma-separated list; Town
            // and Summer both give 3.
            Assert.Equal(3, read.Category);
            Assert.Equal(3, read.Season);
            Assert.Equal("2,3", read.Region);
            // Zones stays null, since an edge was only looked at.
            Assert.Null(read.Zones);
            editor.Dispose();
        }
    }
}
