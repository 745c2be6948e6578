// Stand-in for the war game that hosts the campaign generator, which can't be had here. It lays
// out a game folder as the generator expects one (install), and plays a battle that the
// generator wrote by writing the save the game would write after it (battle).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace GameStandIn
{
    public static class Game
    {
        public const string MissionFolder = "mods/Campaign/resource/map/single/DCG/DCGmission";
        public const string EnvironmentFolder = "mods/Campaign/resource/set/environment/single/DCG/DCGmission";
        public const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\CampaignGameStandIn";

        public static int Main(string[] args)
        {
            if (args.Length == 3 && args[0] == "install")
            {
                Install(args[1], args[2]);
                return 0;
            }
            if ((args.Length == 4 || args.Length == 5) && args[0] == "battle")
            {
                Battle(args[1], args[2], args[3] == "win", args.Length == 5 ? Convert.ToInt32(args[4]) : 0);
                return 0;
            }
            Console.Error.WriteLine("usage: GameStandIn install <game folder> <display name>");
            Console.Error.WriteLine("       GameStandIn battle <game folder> <save folder> win|lose [units lost]");
            return 2;
        }

        /// <summary>
        /// Zips the files kept beside this program into resource/game.pak, makes the mod's mission
        /// and environment folders and a save folder, and enters the game folder in the registry
        /// under the given display name, unless that is null. A battle already in the mission
        /// folder stays; where there is none, an empty one on riverford is laid out.
        /// </summary>
        public static void Install(string gamefolder, string displayName)
        {
            string pak = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pak");
            Directory.CreateDirectory(Path.Combine(gamefolder, "resource"));
            string pakfile = Path.Combine(gamefolder, "resource/game.pak");
            File.Delete(pakfile);
            using (ZipArchive zip = ZipFile.Open(pakfile, ZipArchiveMode.Create))
            {
                foreach (string file in Directory.GetFiles(pak, "*", SearchOption.AllDirectories))
                {
                    string name = file.Substring(pak.Length + 1).Replace('\\', '/');
                    using (Stream entry = zip.CreateEntry(name).Open())
                    {
                        byte[] bytes = File.ReadAllBytes(file);
                        entry.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            string mission = Path.Combine(gamefolder, MissionFolder);
            Directory.CreateDirectory(mission);
            if (!File.Exists(Path.Combine(mission, "map")))
            {
                File.Copy(Path.Combine(pak, "map/single/riverford/map"), Path.Combine(mission, "map"));
            }
            if (!File.Exists(Path.Combine(mission, "0.mi")))
            {
                File.WriteAllText(Path.Combine(mission, "0.mi"), "{mission\n}\n");
            }
            Directory.CreateDirectory(Path.Combine(gamefolder, EnvironmentFolder));
            Directory.CreateDirectory(Path.Combine(gamefolder, "save"));
            if (displayName == null)
            {
                return;
            }
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(UninstallKey))
            {
                key.SetValue("DisplayName", displayName);
                key.SetValue("InstallLocation", Path.GetFullPath(gamefolder));
            }
        }

        /// <summary>
        /// Reads the battle in the mission folder and writes mission.scn into the save folder: the
        /// trigger that tells victory or defeat, and the blocks of player 1's units that are still
        /// alive. The first units lost of the player's (vehicles with their crew, then squads, then
        /// loose soldiers) are left out; vehicles come back with half their fuel.
        /// </summary>
        public static void Battle(string gamefolder, string savefolder, bool victory, int lost)
        {
            List<string> blocks = ReadBlocks(Path.Combine(gamefolder, MissionFolder + "/0.mi"));
            List<string> players = new List<string>();
            foreach (string block in blocks)
            {
                if ((block.StartsWith("{Entity ") || block.StartsWith("{Human ")) && block.Contains("{Player 1}"))
                {
                    players.Add(block);
                }
            }
            List<List<string>> units = new List<List<string>>();
            foreach (string block in players)
            {
                if (block.StartsWith("{Entity "))
                {
                    List<string> unit = new List<string>();
                    unit.Add(Word(block, 2));
                    foreach (string link in blocks)
                    {
                        if (link.StartsWith("{Link ") && Word(link, 2) == "{" + Word(block, 2))
                        {
                            unit.Add(Word(link, 1));
                        }
                    }
                    units.Add(unit);
                }
            }
            foreach (string squad in blocks)
            {
                if (squad.StartsWith("{Squad"))
                {
                    List<string> unit = new List<string>();
                    string actors = Data(squad, "{Actors");
                    foreach (string block in players)
                    {
                        if ((" " + actors + " ").Contains(" " + Data(block, "{MID") + " ") && !Belongs(units, Word(block, 2)))
                        {
                            unit.Add(Word(block, 2));
                        }
                    }
                    if (unit.Count > 0)
                    {
                        units.Add(unit);
                    }
                }
            }
            foreach (string block in players)
            {
                if (!Belongs(units, Word(block, 2)))
                {
                    units.Add(new List<string>(new string[] { Word(block, 2) }));
                }
            }
            List<string> dead = new List<string>();
            for (int i = 0; i < lost && i < units.Count; i++)
            {
                dead.AddRange(units[i]);
            }

            StringBuilder save = new StringBuilder();
            save.Append("{mission\n");
            save.Append("\t{Helpers{triggers{\"tasks/" + (victory ? "success" : "failure") + "\"{on}}}}\n");
            foreach (string block in blocks)
            {
                bool survivor = players.Contains(block) && !dead.Contains(Word(block, 2));
                bool kept = (block.StartsWith("{Link ") || block.StartsWith("{Inventory ")) && Belongs(units, Word(block, 1)) && !dead.Contains(Word(block, 1));
                if (survivor && block.StartsWith("{Entity ") && !block.Contains("{FuelBag"))
                {
                    string chassis = "\t{Chassis\n\t\t\t{FuelBag\n\t\t\t\t{Remain 0.5}\n\t\t\t}\n\t\t}\n\t}";
                    save.Append(block.Substring(0, block.LastIndexOf('}')) + chassis + "\n");
                }
                else if (survivor || kept || block.StartsWith("{Squad"))
                {
                    save.Append(block + "\n");
                }
            }
            save.Append("}\n");
            File.WriteAllText(Path.Combine(savefolder, "mission.scn"), save.ToString());
        }

        /// <summary>
        /// Every block that starts a line, nested ones included, with its first brace first.
        /// </summary>
        private static List<string> ReadBlocks(string file)
        {
            string[] lines = File.ReadAllLines(file);
            List<string> blocks = new List<string>();
            for (int i = 0; i < lines.Length; i++)
            {
                string block = "";
                int depth = 0;
                for (int j = i; j < lines.Length; j++)
                {
                    string line = j == i ? lines[j].TrimStart() : lines[j];
                    block += (j == i ? "" : "\n") + line;
                    depth += line.Split('{').Length - line.Split('}').Length;
                    if (depth <= 0)
                    {
                        break;
                    }
                }
                if (block.StartsWith("{"))
                {
                    blocks.Add(block);
                }
            }
            return blocks;
        }

        private static string Word(string block, int index)
        {
            string[] words = block.Split('\n')[0].Split(' ');
            return index < words.Length ? words[index] : "";
        }

        private static string Data(string block, string key)
        {
            int start = block.IndexOf(key + " ");
            if (start < 0)
            {
                return "";
            }
            start += key.Length + 1;
            return block.Substring(start, block.IndexOf('}', start) - start).Trim();
        }

        private static bool Belongs(List<List<string>> units, string hex)
        {
            foreach (List<string> unit in units)
            {
                if (unit.Contains(hex))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
