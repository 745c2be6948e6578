/*
 * Keeps the state of a campaign between battles and makes each battle from it. The dates, points,
 * nations and current operation are serialized; the settings, map manager, nation and type lists,
 * battle data and last save are not, so Setup must hand them in again after loading and before any
 * other call. A turn runs AddMap, then getMissionBriefing, then WriteMission, which sets
 * _missionwritten. The next GenerateNewMissionAndCalculateVictory reads the game's save, applies
 * the result to the operation's maps and units, and builds the next MissionData with the player's
 * survivors from that save. _message gathers the text shown to the player across these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CampaignGenerator
{
    /// <summary>
    /// The campaign in progress: the two nations, the date, points and trend, the operation being
    /// played and the battle being made. What the constructor and Setup are handed is not saved;
    /// Setup hands it again after the campaign is loaded.
    /// </summary>
    [Serializable]
    public class Campaign
    {
        /// <summary>
        /// Shared by every random choice of the program.
        /// </summary>
        public static Random random = new Random();

        /// <summary>
        /// These fields are null after loading until Setup runs, and NewMissionData, AddMap and
        /// WriteMission all dereference them.
        /// </summary>
        [NonSerialized]
        private Settings _settings;
        [NonSerialized]
        private MapManager _mapmanager;
        [NonSerialized]
        private List<Nation> _nations;
        [NonSerialized]
        private List<EntityType> _vehicletypes;
        [NonSerialized]
        private List<EntityType> _squadtypes;
        [NonSerialized]
        private List<EntityType> _humantypes;
        [NonSerialized]
        private MissionData _missiondata;
        /// <summary>
        /// The save of the last battle, kept so that a new operation gets its survivors too.
        /// </summary>
        [NonSerialized]
        private FileHandler _save;

        /// <summary>
        /// Decides which templates are available and gives the season of each battle.
        /// </summary>
        private DateTime _date;
        /// <summary>
        /// Nation ids, found in _nations by getNation; the player's nation plays as number 1 and
        /// the computer's as number 2.
        /// </summary>
        private int _playernation;
        private int _computernation;
        /// <summary>
        /// Handed to the map manager as its Region at the start of every battle.
        /// </summary>
        private int _currentregion;
        private Theatre _playertheatre;
        /// <summary>
        /// Handed to each new MissionData.
        /// </summary>
        private Theatre _computertheatre;
        /// <summary>
        /// Rises by 50 plus the map's victory points on a victory and by 25 on a defeat, and is
        /// held at or below Settings.PointCeiling.
        /// </summary>
        private int _currency;
        /// <summary>
        /// Goes up one on a victory and down one on a defeat, but never below zero.
        /// </summary>
        private int _trend;
        /// <summary>
        /// Drawn again for every battle.
        /// </summary>
        private int _maxplayerunits;
        private OperationTemplate _currentoperationtemplate;
        /// <summary>
        /// Null until the first GenerateNewOperation; it is serialized, so a loaded campaign
        /// resumes the same operation.
        /// </summary>
        private Operation _currentoperation;
        /// <summary>
        /// ApplyBattleResult replaces this text; every other step appends to it.
        /// </summary>
        private string _message;
        /// <summary>
        /// Set by WriteMission and cleared once the save is read. It is serialized, so a campaign
        /// saved after writing a mission still reads that battle's result after loading.
        /// </summary>
        private bool _missionwritten = false;

        public Campaign(Settings settings, MapManager mapmanager, List<Nation> nations,
            List<EntityType> vehicletypes, List<EntityType> squadtypes, List<EntityType> humantypes)
        {
            // _currentoperation is still null here, so Setup only stores the references.
            Setup(settings, mapmanager, nations, vehicletypes, squadtypes, humantypes);
        }

        public void Setup(Settings settings, MapManager mapmanager, List<Nation> nations,
            List<EntityType> vehicletypes, List<EntityType> squadtypes, List<EntityType> humantypes)
        {
            _settings = settings;
            _mapmanager = mapmanager;
            _nations = nations;
            _vehicletypes = vehicletypes;
            _squadtypes = squadtypes;
            _humantypes = humantypes;
            // After loading, the operation's players are rebuilt from the nations just handed in,
            // so they refer to the current Nation objects.
            if (_currentoperation != null)
            {
                _currentoperation.Players = getOperationPlayers();
            }
        }

        #region Operation templates

        /// <summary>
        /// Reads every template in the Operations folder beside the program.
        /// </summary>
        public List<OperationTemplate> getOperationTemplates()
        {
            List<OperationTemplate> templates = new List<OperationTemplate>();
            // A missing Operations folder gives an empty list rather than an error.
            string folder = Path.Combine(frmMain.startupPath, "Operations");
            if (Directory.Exists(folder))
            {
                // Every .xml file in the folder is read, with no check on its contents.
                foreach (string file in Directory.GetFiles(folder, "*.xml"))
                {
                    templates.Add(getOperationTemplate(file));
                }
            }
            return templates;
        }

        public List<OperationTemplate> getAvailableTemplates(List<OperationTemplate> templates, DateTime date)
        {
            List<OperationTemplate> available = new List<OperationTemplate>();
            foreach (OperationTemplate template in templates)
            {
                // The template itself decides, from the date, whether it can be played.
                if (template.IsAvailable(date))
                {
                    available.Add(template);
                }
            }
            return available;
        }

        public OperationTemplate getOperationTemplate(string xmlFilename)
        {
            FileHandlerXML reader = new FileHandlerXML(xmlFilename);
            reader.ReadXML();
            return reader.GetOperationTemplate();
        }

        /// <summary>
        /// One of the templates available at the campaign's date, or null when there is none.
        /// </summary>
        public OperationTemplate getRandomOperationTemplate()
        {
            // The templates are read from disk again on each call. With three available,
            // random.Next(3) picks index 0, 1 or 2.
            List<OperationTemplate> available = getAvailableTemplates(getOperationTemplates(), _date);
            if (available.Count == 0)
            {
                return null;
            }
            return available[random.Next(available.Count)];
        }

        #endregion

        #region Turns

        /// <summary>
        /// Starts the operation of CurrentOperationTemplate and makes its first battle.
        /// </summary>
        public void GenerateNewOperation()
        {
            // The operation gets the same two players that Setup rebuilds after loading.
            _currentoperation = new Operation(_currentoperationtemplate, getOperationPlayers());
            // Keeps the end of the last operation, if any, before this one's start.
            if (_message != null)
            {
                _message += Environment.NewLine;
            }
            _message += "Operation " + _currentoperationtemplate.Name + " begins.";
            // The first battle is made at once, so AddMap can follow straight away.
            NewMissionData();
        }

        /// <summary>
        /// After a battle, reads its result from the game's save and moves the operation on;
        /// then makes the next battle. Returns true when the operation is over, and a new one
        /// must be chosen before the next battle.
        /// </summary>
        public bool GenerateNewMissionAndCalculateVictory()
        {
            // Only a written mission leaves a save to read. The first call, and any call before
            // WriteMission, goes straight to making a battle.
            if (_missionwritten)
            {
                _missionwritten = false;
                // _save stays set after this call, and every later NewMissionData takes survivors
                // from it, including the first battle of the next operation.
                _save = new FileHandler(_settings.Savefolder + "\\mission.scn");
                _save.FileArray = new List<string>(File.ReadAllLines(_save.Filename));
                // The value of "tasks/success" counts as a win when it contains "on"; a missing
                // key counts as a defeat.
                string success = _save.FindData("\"tasks/success\"");
                ApplyBattleResult(success != null && success.Contains("on"));
                // When the operation is over, no new battle is made and _missiondata still holds
                // the battle just fought.
                if (IsOperationOver())
                {
                    _message += Environment.NewLine + "Operation " + _currentoperationtemplate.Name + " is over.";
                    return true;
                }
            }
            // Null only before the first operation; otherwise the running operation gets its next
            // battle.
            if (_currentoperation == null)
            {
                GenerateNewOperation();
            }
            else
            {
                NewMissionData();
            }
            return false;
        }

        /// <summary>
        /// The attacker that wins takes the map and the defenders there fall back to a
        /// neighbouring map of their own; an attacker that loses goes back. Every other attack of
        /// the turn is not fought and goes back too, and falls back from there if the other side
        /// now holds that map.
        /// </summary>
        private void ApplyBattleResult(bool victory)
        {
            // The battle is fought on the map where the attacker now stands.
            Unit attacker = _currentoperation.getAttacker();
            MapThumbnail battle = attacker.getCurrentMap(_currentoperation);
            if (victory)
            {
                // Assigning rather than appending drops any earlier message.
                _message = "Victory at " + Operation.getMapName(battle) + "!";
                _trend++;
                // For example, with currency 100, a map worth 20 points and a ceiling of 500, the
                // result is 170; from 490 it would be 560, held at 500.
                _currency = Math.Min(_currency + 50 + battle.Victorypoints, _settings.PointCeiling);
            }
            else
            {
                _message = "Defeat at " + Operation.getMapName(battle) + ".";
                // At a trend of 0 a defeat leaves it at 0.
                _trend = Math.Max(0, _trend - 1);
                _currency = Math.Min(_currency + 25, _settings.PointCeiling);
            }
            // victory is from the player's side, so the two match exactly when the attacker's side
            // won. A player attack that wins, or a computer attack that the player loses, hands
            // the map to the attacker.
            if (attacker.Player == victory)
            {
                battle.Owner = attacker.Owner;
            }
            // Units standing on a map their own side holds stay put, including a winning attacker
            // now that the map has changed hands.
            foreach (Unit unit in _currentoperation.Units)
            {
                MapThumbnail current = unit.getCurrentMap(_currentoperation);
                if (current.Owner == unit.Owner)
                {
                    continue;
                }
                // A unit that has not halted goes back to its origin. A halted unit skips this and
                // goes straight to the fallback below.
                if (!unit.IsHalted)
                {
                    unit.Position = unit.Origin;
                    current = unit.getCurrentMap(_currentoperation);
                }
                // Still on the other side's map, for example the defenders of a lost map: the unit
                // moves to the first adjacent land map of its own side, in the order
                // GetAdjacentMapThumbnails gives. With no such neighbour it stays where it is.
                if (current.Owner != unit.Owner)
                {
                    foreach (MapThumbnail neighbour in current.GetAdjacentMapThumbnails(getOperationMaps()))
                    {
                        if (neighbour.Owner == unit.Owner && !neighbour.Sea)
                        {
                            unit.Position = neighbour.Position;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All maps of the operation in index order, used as the set of candidates for adjacency.
        /// </summary>
        private List<MapThumbnail> getOperationMaps()
        {
            List<MapThumbnail> maps = new List<MapThumbnail>();
            for (int i = 0; i < _currentoperation.MapCount; i++)
            {
                maps.Add(_currentoperation.getMapThumbnail(i));
            }
            return maps;
        }

        /// <summary>
        /// Over when one side holds every map with victory points.
        /// </summary>
        private bool IsOperationOver()
        {
            // -1 means no map with victory points has been seen yet. Owners 1 and 1 give true,
            // owners 1 and 2 give false, and an operation with no such maps is never over.
            int owner = -1;
            for (int i = 0; i < _currentoperation.MapCount; i++)
            {
                MapThumbnail map = _currentoperation.getMapThumbnail(i);
                if (map.Victorypoints > 0)
                {
                    if (owner != -1 && owner != map.Owner)
                    {
                        return false;
                    }
                    owner = map.Owner;
                }
            }
            return owner != -1;
        }

        /// <summary>
        /// The player's nation comes first with 0 and 1, the computer's second with 1 and 2.
        /// </summary>
        private List<Player> getOperationPlayers()
        {
            List<Player> players = new List<Player>();
            players.Add(new Player(0, 1, getNation(_playernation)));
            players.Add(new Player(1, 2, getNation(_computernation)));
            return players;
        }

        /// <summary>
        /// A linear search that returns null when no nation has that id.
        /// </summary>
        private Nation getNation(int id)
        {
            foreach (Nation nation in _nations)
            {
                if (nation.Id == id)
                {
                    return nation;
                }
            }
            return null;
        }

        #endregion

        #region Battle

        /// <summary>
        /// Makes the next battle's MissionData with its players in the order the rest of the
        /// program reads them, and the player's units that survived the last battle.
        /// </summary>
        private void NewMissionData()
        {
            // The region is set on the shared map manager before the MissionData that uses it is
            // built.
            _mapmanager.Region = _currentregion;
            // Maps months to seasons: December gives (12 % 12) / 3 + 1 = 1, so December to
            // February give 1, March to May 2, June to August 3 and September to November 4.
            _mapmanager.Season = (_date.Month % 12) / 3 + 1;
            // The upper bound of Next is exclusive, hence the +1: a minimum of 4 and maximum of 6
            // give 4, 5 or 6.
            _maxplayerunits = random.Next(_settings.UnitsBaseMin, _settings.UnitsBaseMax + 1);
            _missiondata = new MissionData(_settings, _mapmanager, _date, _nations,
                _vehicletypes, _squadtypes, _humantypes, _computertheatre);
            // The two arrays are read in pairs by index, so they must stay the same length and
            // aligned: number 1 with the player's nation, number 7 with the civilians.
            int[] numbers = { 1, 2, 2, Constants.IDPlayerAlly, Constants.IDComputerAlly, 7 };
            int[] nations = { _playernation, _computernation, _computernation, _playernation, _computernation, Constants.Civilian };
            for (int i = 0; i < numbers.Length; i++)
            {
                Player player = _missiondata.AddPlayer(numbers[i], nations[i]);
                // Each player gets the vehicle, squad and human types available at the campaign
                // date.
                player.AddTypes(_vehicletypes, _squadtypes, _humantypes, _date, _mapmanager);
            }
            _missiondata.Trend = _trend;
            _missiondata.Currency = _currency;
            _missiondata.MaxPlayerUnits = _maxplayerunits;
            // _save is null until the first result has been read, so the first battle of the
            // campaign has no survivors.
            if (_save != null)
            {
                AddSurvivors();
            }
        }

        /// <summary>
        /// Sets up this turn's battle map and both sides' edges, tactics and forces. Returns the
        /// text to show instead when there is no battle to fight.
        /// </summary>
        public string AddMap()
        {
            // A null attacker means no unit has moved into an enemy map this turn.
            Unit attacker = _currentoperation.getAttacker();
            if (attacker == null)
            {
                return "There is no battle this turn. Move your unit into a map of the enemy.";
            }
            MapThumbnail battle = attacker.getCurrentMap(_currentoperation);
            Map map = battle.getMap(_mapmanager);
            // When the map manager has no data for the map, nothing is set up and the text is
            // returned.
            if (map == null)
            {
                return "The map " + battle.MapFilename + " is not in the map data.";
            }
            map.CopyMap();
            // The side of the grid cell the attack comes from, turned into the side of the map
            // by the map's rotation on the grid.
            MapThumbnail origin = attacker.getMapOfOrigin(_currentoperation);
            // The side is chosen from the grid cells. X is compared before Y, and an origin
            // directly below the battle leaves Bottom: origin (2,3) with the battle at (3,3) gives
            // Left.
            int side = Map.Bottom;
            if (origin.Position.X < battle.Position.X)
            {
                side = Map.Left;
            }
            else if (origin.Position.X > battle.Position.X)
            {
                side = Map.Right;
            }
            else if (origin.Position.Y < battle.Position.Y)
            {
                side = Map.Top;
            }
            // Adds the map's quarter turns to the side. For example, Left (0) on a map rotated by
            // 1 gives Top (1).
            int attackerEdge = Map.Rollover(side + battle.Rotate);
            // Adding 2 gives the opposite side in the Left, Top, Right, Bottom order. The player
            // enters from the attacker's edge only when the player attacks, and the computer
            // always takes the side facing the player.
            int playerEdge = attacker.Player ? attackerEdge : Map.Rollover(attackerEdge + 2);
            int computerEdge = Map.Rollover(playerEdge + 2);
            // Zones replace objectives only when the player attacks and the map has a zone on both
            // the player's edge and the computer's edge.
            bool usingObjectives = !(attacker.Player && map.getZone(playerEdge) != null && map.getZone(computerEdge) != null);
            _missiondata.AddMap(map, usingObjectives);
            foreach (Player player in _missiondata.Players)
            {
                // Players 1 and the player's ally form the player's side; every other player,
                // civilians included, takes the computer's edge.
                bool playerSide = player.Number == 1 || player.Number == Constants.IDPlayerAlly;
                // Number 7 is never the attacker, even when the computer's side attacks.
                bool attacking = playerSide == attacker.Player && player.Number != 7;
                player.Edge = playerSide ? playerEdge : computerEdge;
                player.Tactics = attacking ? Constants.Attack : Constants.Defend;
                player.Category = attacking ? 4 : 3;
                player.ForceMultiplier = attacking ? 1.5f : 1.0f;
            }
            // In a zone battle, the first player's tactics become Assault on invasion and
            // entrenchment maps and Raid on any other map.
            if (!usingObjectives)
            {
                bool assault = map.Category == Map.Invasion || map.Category == Map.Entrenchment;
                _missiondata.getFirstPlayer().Tactics = (int)(assault ? PlayerTactics.Assault : PlayerTactics.Raid);
            }
            // Null tells the caller the battle is ready.
            return null;
        }

        public string getMissionBriefing()
        {
            // Expects AddMap to have returned null, so that there is an attacker.
            Unit attacker = _currentoperation.getAttacker();
            string briefing = attacker.Player ? "Your " + attacker.Name + " attacks " : "The enemy's " + attacker.Name + " attacks you at ";
            briefing += Operation.getMapName(attacker.getCurrentMap(_currentoperation)) + ". ";
            // An empty objective list gives the deployment zone wording.
            if (_missiondata.Objectives.Count > 0)
            {
                briefing += "Take and hold the objectives marked in red. ";
            }
            else
            {
                briefing += "Fight for the deployment zone marked in red. ";
            }
            briefing += "The battle lasts " + _missiondata.Time + " minutes." + Environment.NewLine +
                "Place your units inside the blue setup area, then click Done and play the battle.";
            return briefing;
        }

        /// <summary>
        /// Writes the environment set and the battle into the mission folder's 0.mi.
        /// </summary>
        public void WriteMission()
        {
            string environment = Weather.writeWeather(_settings, _missiondata.getMap());
            EntityManager entitymanager = _missiondata.getEntityManager();
            SquadManager squadmanager = _missiondata.getSquadManager();
            // The mission is written to 0.mi in the settings' mission folder.
            FileHandler mission = new FileHandler(_settings.Missionfolder + "\\0.mi");
            List<string> lines = mission.FileArray;
            lines.Add("{mission");
            lines.Add("\t{Environment \"" + environment + "\"}");
            lines.Add("\t{Time " + _missiondata.Time + "}");
            for (int i = 0; i < entitymanager.getCount(); i++)
            {
                Entity entity = entitymanager.getEntity(i);
                EntityType type = entitymanager.getEntityType(i);
                // Category 8 entities are aircraft and are written with an "air" name built from
                // their player's number.
                if (type != null && type.category == 8)
                {
                    lines.Add(entity.getAircraftDefinition("air" + entity.player.Number));
                }
                else
                {
                    lines.Add(entity.getDefinition());
                }
            }
            // Links and inventories are written in a second pass, so all entity definitions come
            // before them.
            for (int i = 0; i < entitymanager.getCount(); i++)
            {
                Entity entity = entitymanager.getEntity(i);
                if (entity.Parent != null)
                {
                    lines.Add(entity.getLink());
                }
                if (entity.Inventory != null)
                {
                    lines.Add(entity.getInventory());
                }
            }
            lines.Add("\t{Groups");
            for (int i = 0; i < squadmanager.getCount(); i++)
            {
                // Squads with no members are left out of the Groups block.
                if (squadmanager.getSquad(i).Members.Count > 0)
                {
                    lines.Add(squadmanager.getDefinition(i));
                }
            }
            lines.Add("\t}");
            lines.Add("\t{Waypoints");
            // Waypoints are numbered across all players in list order. Lists of 3 and 2 become 0
            // to 2 and 3 to 4, and getWaypointOffset must return those starts.
            int number = 0;
            foreach (List<Point3D> waypoints in _missiondata.Waypoints)
            {
                foreach (Point3D waypoint in waypoints)
                {
                    lines.Add("\t\t{Waypoint " + number + " {Position " + Local.FloatToString(waypoint.X) + " " +
                        Local.FloatToString(waypoint.Y) + " " + Local.FloatToString(waypoint.Z) + "} {Transition " + waypoint.Transition + "}}");
                    number++;
                }
            }
            lines.Add("\t}");
            lines.Add("\t{Orders");
            foreach (Player player in _missiondata.Players)
            {
                int count = _missiondata.Waypoints[player.Index].Count;
                // The player at index 0 gets orders only when Settings.Playerorders is on; other
                // players get them whenever they have waypoints.
                if (count > 0 && (player.Index > 0 || _settings.Playerorders))
                {
                    int offset = _missiondata.getWaypointOffset(player);
                    string order = "\t\t{Player " + player.Number + " {Waypoints";
                    // An offset of 3 with a count of 2 writes " 3 4".
                    for (int i = offset; i < offset + count; i++)
                    {
                        order += " " + i;
                    }
                    lines.Add(order + "}}");
                }
            }
            lines.Add("\t}");
            lines.Add("\t{Objectives");
            foreach (Point3D objective in _missiondata.Objectives)
            {
                lines.Add("\t\t{Objective " + Local.FloatToString(objective.X) + " " + Local.FloatToString(objective.Y) + " " + Local.FloatToString(objective.Z) + "}");
            }
            lines.Add("\t}");
            lines.Add("}");
            mission.WriteFile();
            // Tells the next GenerateNewMissionAndCalculateVictory to read this battle's result.
            _missionwritten = true;
        }

        #endregion

        #region Survivors

        /// <summary>
        /// Brings the player's entities that are still in the save into the new battle: vehicles
        /// with the crew that is left, squads and loose soldiers. With fuel and ammunition
        /// consumption on, each keeps its inventory, under its new id, and its fuel.
        /// </summary>
        private void AddSurvivors()
        {
            EntityManager entitymanager = _missiondata.getEntityManager();
            SquadManager squadmanager = _missiondata.getSquadManager();
            Player player = _missiondata.getFirstPlayer();
            // Entity and Human blocks are searched together, each keyed by the hex id in its first
            // line.
            List<FileHandler> blocks = getBlocks("Entity");
            blocks.AddRange(getBlocks("Human"));
            List<FileHandler> links = getBlocks("Link");
            Dictionary<string, FileHandler> survivors = new Dictionary<string, FileHandler>();
            Dictionary<string, Entity> placed = new Dictionary<string, Entity>();
            foreach (FileHandler block in blocks)
            {
                // Only entities of player 1 survive into the next battle.
                if ("1".Equals(block.FindData("Player")))
                {
                    // Dictionary.Add throws if the same hex id appears twice.
                    survivors.Add(getToken(block, 2), block);
                }
            }
            foreach (KeyValuePair<string, FileHandler> survivor in survivors)
            {
                // Unknown types, humans and aircraft are skipped here; loose humans are handled
                // further down.
                EntityType type = entitymanager.getEntityTypeFromType(getToken(survivor.Value, 1).Trim('"'));
                if (type == null || survivor.Value.FileArray[0].Contains("{Human ") || type.category == 8)
                {
                    continue;
                }
                // The new vehicle comes with a full crew, one per seat, which is trimmed below to
                // the survivors.
                Entity vehicle = entitymanager.AddVehicle(type, player);
                placed.Add(survivor.Key, vehicle);
                List<Entity> crew = new List<Entity>();
                if (vehicle.Crew != null)
                {
                    crew.AddRange(vehicle.Crew.Members);
                }
                // A link counts when its second token is "{" followed by this vehicle's id and its
                // first token names a surviving entity.
                foreach (FileHandler link in links)
                {
                    string seated = getToken(link, 1);
                    if (!getToken(link, 2).Equals("{" + survivor.Key) || !survivors.ContainsKey(seated))
                    {
                        continue;
                    }
                    string seat = getToken(link, 3).Trim('"', '}');
                    // A crew member already in that seat is kept; otherwise a human of the
                    // survivor's type is made for the seat.
                    Entity human = crew.Find(delegate(Entity member) { return member.Seat.Equals(seat); });
                    if (human == null)
                    {
                        human = entitymanager.AddHuman(getToken(survivors[seated], 1).Trim('"'), player);
                        human.Parent = vehicle;
                        human.Seat = seat;
                        if (vehicle.Crew != null)
                        {
                            vehicle.Crew.AddMember(human);
                        }
                    }
                    // Whatever remains in crew after this loop had no surviving link.
                    crew.Remove(human);
                    placed.Add(seated, human);
                }
                foreach (Entity lost in crew)
                {
                    // crew is only filled from vehicle.Crew, so vehicle.Crew is not null whenever
                    // this loop runs.
                    vehicle.Crew.RemoveMember(lost);
                    entitymanager.RemoveEntityOnly(lost);
                }
            }
            foreach (FileHandler block in getBlocks("Squad"))
            {
                Squad squad = null;
                // Actors lists MIDs from the save, and survivors are matched by their own MID
                // value.
                string[] actors = block.FindData("Actors").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string mid in actors)
                {
                    foreach (KeyValuePair<string, FileHandler> survivor in survivors)
                    {
                        // Humans already placed as crew are not added to a squad again.
                        if (mid.Equals(survivor.Value.FindData("MID")) && !placed.ContainsKey(survivor.Key))
                        {
                            // The squad is made only for its first match, so a squad with no
                            // survivors is never created.
                            if (squad == null)
                            {
                                squad = squadmanager.AddSquad(player);
                            }
                            // AddHuman with a squad does not add the human to its members, so
                            // AddMember is called here.
                            placed.Add(survivor.Key, squad.AddMember(entitymanager.AddHuman(getToken(survivor.Value, 1).Trim('"'), player, squad)));
                        }
                    }
                }
            }
            foreach (KeyValuePair<string, FileHandler> survivor in survivors)
            {
                // Humans that were in neither a vehicle nor a squad return as loose soldiers.
                if (!placed.ContainsKey(survivor.Key) && survivor.Value.FileArray[0].Contains("{Human "))
                {
                    placed.Add(survivor.Key, entitymanager.AddHuman(getToken(survivor.Value, 1).Trim('"'), player));
                }
            }
            if (_settings.Ammofuel)
            {
                // Inventory blocks are matched by their old hex id, and UpdateId moves each onto
                // its entity's new id.
                foreach (FileHandler inventory in getBlocks("Inventory"))
                {
                    Entity entity;
                    if (placed.TryGetValue(getToken(inventory, 1), out entity))
                    {
                        entity.Inventory = string.Join("\n", inventory.FileArray.ToArray());
                        entity.UpdateId();
                    }
                }
                foreach (KeyValuePair<string, Entity> entity in placed)
                {
                    // The save's Remain value becomes the entity's fuel; without it the entity
                    // keeps its default.
                    string remain = survivors[entity.Key].FindData("Remain");
                    if (remain != null)
                    {
                        entity.Value.FuelBag = Local.StringToFloat(remain);
                    }
                }
            }
            // The count includes vehicles, their crew, squad soldiers and loose humans.
            _message += Environment.NewLine + placed.Count + " of your soldiers and vehicles survived the battle.";
        }

        /// <summary>
        /// Every block of the save that starts with the key, each as a FileHandler of its own.
        /// </summary>
        private List<FileHandler> getBlocks(string key)
        {
            List<FileHandler> blocks = new List<FileHandler>();
            // The matching sections come joined by "\0" and are split back into separate blocks;
            // null means there are none.
            string sections = _save.FindSectionSet(key, "\0");
            if (sections != null)
            {
                foreach (string section in sections.Split('\0'))
                {
                    FileHandler block = new FileHandler();
                    // Carriage returns are removed so that lines split on "\n" alone.
                    block.FileArray = new List<string>(section.Replace("\r", "").Split('\n'));
                    blocks.Add(block);
                }
            }
            return blocks;
        }

        /// <summary>
        /// The word at that place in the block's first line, e.g. 1 gives the type and 2 the hex id
        /// of "{Entity "type" 0x1000".
        /// </summary>
        private static string getToken(FileHandler block, int index)
        {
            // Splits on single spaces: "{Entity "type" 0x1000" gives "{Entity", "\"type\"" and
            // "0x1000".
            return block.FileArray[0].Trim().Split(' ')[index];
        }

        #endregion

        #region Properties

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public int Playernation
        {
            get { return _playernation; }
            set { _playernation = value; }
        }

        public int Computernation
        {
            get { return _computernation; }
            set { _computernation = value; }
        }

        public int CurrentRegion
        {
            get { return _currentregion; }
            set { _currentregion = value; }
        }

        public Theatre PlayerTheatre
        {
            get { return _playertheatre; }
            set { _playertheatre = value; }
        }

        public Theatre ComputerTheatre
        {
            get { return _computertheatre; }
            set { _computertheatre = value; }
        }

        public int Currency
        {
            get { return _currency; }
            set { _currency = value; }
        }

        /// <summary>
        /// Drawn again in every NewMissionData.
        /// </summary>
        public int MaxPlayerUnits
        {
            get { return _maxplayerunits; }
        }

        /// <summary>
        /// Must be set before GenerateNewOperation, which reads its Name.
        /// </summary>
        public OperationTemplate CurrentOperationTemplate
        {
            get { return _currentoperationtemplate; }
            set { _currentoperationtemplate = value; }
        }

        /// <summary>
        /// Set only by GenerateNewOperation.
        /// </summary>
        public Operation CurrentOperation
        {
            get { return _currentoperation; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Replaced for every battle and not serialized.
        /// </summary>
        public MissionData MissionData
        {
            get { return _missiondata; }
        }

        #endregion
    }
}
