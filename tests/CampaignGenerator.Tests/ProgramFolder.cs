using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CampaignGenerator.Tests
{
    /// <summary>
    /// Runs the program's classes as the program runs: from its own folder (the test output,
    /// where the build puts CampaignGenerator.exe with its data), with the stand-in game installed
    /// in a temporary folder, its maps and icons extracted, and Settings.xml pointing at it.
    /// </summary>
    public static class ProgramFolder
    {
        public static readonly string Folder;
        public static readonly string Game;
        public static readonly string MissionFolder;
        public static readonly string SaveFolder;
        public static readonly string Pak;

        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        static ProgramFolder()
        {
            Folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            // Application.StartupPath is the folder of the started program: under the test host it
            // would be the host's folder, so the program is named as the started one.
            if (Type.GetType("Mono.Runtime") != null)
            {
                mono_runtime_set_main_args(1, new string[] { Path.Combine(Folder, "CampaignGenerator.exe") });
            }
            Game = Path.Combine(Path.GetTempPath(), "campaign-game-" + Guid.NewGuid().ToString("N"));
            GameStandIn.Game.Install(Game, null);
            MissionFolder = Path.Combine(Game, GameStandIn.Game.MissionFolder);
            SaveFolder = Path.Combine(Game, "save");
            Pak = Path.Combine(Game, "resource/game.pak");
            FileHandlerPak.ExtractAllMaps(Pak, Folder + "/");
            FileHandlerPak.ExtractIcons(Pak, Folder + "/");
            FileHandlerXML settings = new FileHandlerXML(Path.Combine(Folder, "Settings.xml"));
            settings.WriteXML("settings/gamefolder", Game);
            settings.WriteXML("settings/missionfolder", MissionFolder);
            settings.WriteXML("settings/savefolder", SaveFolder);
            File.WriteAllText(Path.Combine(SaveFolder, "mission.scn"), "{mission\n}\n");
            Directory.CreateDirectory(Path.Combine(Folder, "Save"));
        }

        public static Settings LoadSettings()
        {
            return new Settings(Path.Combine(Folder, "Settings.xml"), GameStandIn.Game.MissionFolder);
        }

        public static MapManager LoadMaps()
        {
            MapManager mapmanager = new MapManager(MissionFolder + "\\map", Game, new List<string>(new string[] { "\\resource\\game.pak" }));
            mapmanager.LoadMaps(Path.Combine(Folder, "Maps.xml"));
            return mapmanager;
        }

        public static List<Nation> LoadNations()
        {
            List<Nation> nations = new List<Nation>();
            FileHandlerXML reader = new FileHandlerXML(Path.Combine(Folder, "Nations.xml"));
            reader.ReadXML();
            reader.GetNations(nations);
            return nations;
        }

        public static List<EntityType> LoadTypes(string file, string xpath)
        {
            FileHandlerXML reader = new FileHandlerXML(Path.Combine(Folder, file));
            reader.ReadXML();
            return reader.GetEntityTypes(xpath);
        }

        /// <summary>
        /// A campaign as frmMain makes it and PanelCampaign fills it: Northland against Southland on
        /// the Western Front, in the operation of the given template file.
        /// </summary>
        public static Campaign NewCampaign(Settings settings, string template, DateTime date)
        {
            List<Nation> nations = LoadNations();
            Campaign campaign = new Campaign(settings, LoadMaps(), nations,
                LoadTypes("Vehicles.xml", "/vehicles/vehicle"), LoadTypes("Squads.xml", "/squads/squad"), LoadTypes("Humans.xml", "/humans/human"));
            campaign.Date = date;
            campaign.Playernation = 1;
            campaign.Computernation = 2;
            campaign.PlayerTheatre = nations[0].Theatres[0];
            campaign.ComputerTheatre = nations[1].Theatres[0];
            campaign.CurrentRegion = campaign.PlayerTheatre.Region;
            campaign.Currency = 100;
            campaign.CurrentOperationTemplate = campaign.getOperationTemplate(Path.Combine(Folder, "Operations/" + template));
            return campaign;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static MapThumbnail MapAt(Operation operation, int x, int y)
        {
            return operation.getMapThumbnail(operation.getMapIndexByPosition(new Point(x, y)));
        }

        public static Unit FindUnit(Operation operation, string name)
        {
            return operation.Units.Find(delegate(Unit unit) { return unit.Name == name; });
        }
    }
}
