/*
 * Builds the forces and routes for one generated battle. The constructor stores settings, the map
 * manager and nations, and links an EntityManager with a SquadManager. Players are then added with
 * AddPlayer, and AddMap must supply the map before AddNewUnits runs. AddNewUnits picks objectives,
 * fills per-player waypoint lists, and draws vehicles, squads, reserves, aircraft, defender
 * reinforcements and civilians through the getRandom pickers. Those pickers filter types by
 * region, season, category and a rarity roll from getAmount. The unit loop covers only the first
 * two players: index 0 is the player's side and index 1 the computer's.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace CampaignGenerator
{
	public class MissionData
	{	
		private MapManager _mapmanager;
		private EntityManager _entitymanager;
		private SquadManager _squadmanager;
		
		private Map _map;
		private DateTime _date;
		private Settings _settings;
		/// <summary>
		/// Higher values raise the computer's unit bonus, can enable massed armor, make air attacks
		/// likelier above 5, and stop defender reinforcement from 3 upward unless the player's
		/// multiplier exceeds 1.
		/// </summary>
		private int _trend;
		private int _currency;
		/// <summary>
		/// This is the upper bound for random force size and the number of rolls in getAmount. Zero
		/// still yields one main unit, because Next(0) returns 0 and 1 is added.
		/// </summary>
		private int _maxplayerunits;
		/// <summary>
		/// Set true when a reserve vehicle or squad is added. It is reset to false whenever a
		/// player's reserve step adds nothing, which includes the first player, so the computer's
		/// pass decides the final value.
		/// </summary>
		private bool _reserve = false;
		
		private List<Player> _players = new List<Player>();
		private List<Nation> _nations = new List<Nation>();
		private List<Point3D> _objectives = new List<Point3D>();
		/// <summary>
		/// Seven lists, indexed by Player.Index, filled by the waypoint generators and summed in
		/// order by getWaypointOffset.
		/// </summary>
		private List<Point3D>[] _waypoints = new List<Point3D>[7];
		
		private bool _usingObjectives = true;
		private int _time = 120; //two hours by default
		
		private Theatre _computerTheatre;
		/// <summary>
		/// Combined with the theatre flag and a trend above 3, this makes getRandomVehicle accept
		/// only category 4 and 5 types.
		/// </summary>
		private bool _massedArmor = false;
		private string _saveResultMessage;
		
		public MissionData(Settings settings, MapManager mapManager, DateTime Date, List<Nation> nations, 
		                   List<EntityType> VehicleTypes, List<EntityType> SquadTypes, List<EntityType> HumanTypes, Theatre computerTheatre) {
			_settings = settings;
			_mapmanager = mapManager;
			_date = Date;
			_nations = nations;
			_computerTheatre = computerTheatre;
			// Every slot is created up front so the waypoint generators can Add to any index
			// directly.
			for (int i = 0; i < 7; i++) {
				_waypoints[i] = new List<Point3D>();
			}
			
			InitializeEntityManagers(VehicleTypes, SquadTypes, HumanTypes);
		}
		
		/// <summary>
		/// An unknown id yields a new Nation named Civilian with that id rather than null.
		/// </summary>
		private Nation GetNation(int id) {
			foreach (Nation n in _nations) {
				if (n.Id == id) return n;
			}
			return new Nation(id,"Civilian");
		}
		
		public Player AddPlayer(int number, int nation) {
			// The player's index is its insertion position; it later selects its _waypoints list
			// and the fixed _players[0], [1] and [2] lookups.
			Player player = new Player(_players.Count,number,GetNation(nation));
			_players.Add(player);
			return player;
		}
		
		/// <summary>
		/// Must run before AddNewUnits, which reads _map throughout; both managers receive the same
		/// map reference.
		/// </summary>
		public void AddMap(Map map, bool usingObjectives) {
			_map = map;
			_entitymanager.map = _map;
			_squadmanager.map = _map;
			_usingObjectives = usingObjectives;
		}

		public void InitializeEntityManagers(List<EntityType> VehicleTypes, List<EntityType> SquadTypes, List<EntityType> HumanTypes) {
			
			_entitymanager = new EntityManager(VehicleTypes, HumanTypes);
			_squadmanager = new SquadManager(_entitymanager,SquadTypes);
			// The managers reference each other, so the squad manager is built from the entity
			// manager and then handed back to it.
			_entitymanager.setSquadManager(_squadmanager);
			
		}
		
		/// <summary>
		/// Objectives are created before waypoints because the waypoint step reads _objectives.
		/// Player indexes 0 and 1 must exist, and the defender step also reads index 2.
		/// </summary>
		public void AddNewUnits() {
			
			//****************************************************
			//CREATE OBJECTIVES
			//****************************************************
			if (_map.Objectives.Count == 0) {
				float Range = 0;
				
				int r = Campaign.random.Next(3);
				// Attack shifts toward the short, far-reaching branch and Defend toward the long,
				// close one; r spans -1 to 3.
				if (getFirstPlayer().Tactics == Constants.Attack) r++;
				else if (getFirstPlayer().Tactics == Constants.Defend) r--;
				
				int amount = 5;
				// Example: r of 0 or less gives Next(2,4), so 2 or 3, a range of 0.2–0.3 and 180
				// minutes. r of 1 gives 5 or 6, a range of 0.5–0.6 and 120 minutes. r of 2 or more
				// gives Next(7,8), which is 7, a range of 0.7 and 60 minutes.
				if (r < 1) {
					amount = Campaign.random.Next(2,4);
					_time = 180;
				} else if (r > 1) {	
					amount = Campaign.random.Next(7,8);
					_time = 60;
				} else {
					amount = Campaign.random.Next(5,7);
					_time = 120;
				}
				Range = amount / 10f;
				
				// One to three objectives, each spaced by generateObjective.
				int objectives = Campaign.random.Next(3) + 1;
				for (int i = 0; i < objectives; i++) {
					generateObjective(Range);
				}
				
			} else if (_usingObjectives) {
				// Duplicate picks are skipped and the list is capped at three entries, so fewer
				// distinct objectives than rolls may be kept.
				int objectives = Campaign.random.Next(3) + 1;
				for (int i = 0; i < objectives; i++) {
					int objRange = Campaign.random.Next(_map.Objectives.Count);
					Point3D obj = _map.Objectives[objRange];
					if (_objectives.Count < 3 && !_objectives.Contains(obj)) _objectives.Add(obj);
				}
				
				if (_objectives.Count == 0) {
					int objRange = Campaign.random.Next(_map.Objectives.Count);
					Point3D obj = _map.Objectives[objRange];
					_objectives.Add(obj);
				}
			}
			
			//****************************************************
			//CREATE WAYPOINTS	
			//****************************************************
			for (int i = 0; i < _players.Count; i++) {
				// Civilians wander randomly. Players past index 1 head toward one objective, while
				// the first two get waypoints near every objective. Without objectives, each
				// player gets zone waypoints.
				Player p = _players[i];
				if (p.Nation.Id == Constants.Civilian) { //random civilians
					int waypoints = Campaign.random.Next(3) + 1;
					for (int j = 0; j < waypoints; j++) {
						generateWaypoint(p);
					}
				} else if (i > 1) { //not controlled by human player
					if (_usingObjectives) {
						if (_map.Objectives.Count == 0) {
							int objRange = Campaign.random.Next(_objectives.Count);
							Point3D obj = _objectives[objRange];
							generateWaypointNear(obj, p);
						} else {
							int objRange = Campaign.random.Next(_map.Objectives.Count);
							Point3D obj = _map.Objectives[objRange];
							generateWaypointNearMapObjective(obj, p);
						}
					} else generateZoneWaypoint(p);
				} else if (_usingObjectives) {
					if (_map.Objectives.Count == 0) 
						for (int j = 0; j < _objectives.Count; j++) {
							Point3D obj = _objectives[j];
							generateWaypointNear(obj,p);
						}
					else
						for (int j = 0; j < _map.Objectives.Count; j++) {
							Point3D obj = _map.Objectives[j];
							generateWaypointNearMapObjective(obj,p);
						}
				} else generateZoneWaypoint(p);
			}
			
			//****************************************************
			//CREATE UNITS
			//****************************************************
			for (int i = 0; i < 2; i++) {
				
				//--------------------------------
				//CREATE VEHICLES AND SQUADS
				//--------------------------------
				Player player = _players[i];
				int forceAmount = _maxplayerunits;
				if (i > 0) { //computer
					forceAmount += _settings.UnitsRandomComputerBonus; //reward the computer in random battles
					if (_trend > 0) {
						// Example: trend 5 rolls 0–5, so 3, 4 or 5 (half the outcomes) enable
						// massed armor; trend 2 or less never can.
						int massedArmor = Campaign.random.Next(_trend + 1);
						if (massedArmor > 2) _massedArmor = true;
					}
				}
				
				int amount = Campaign.random.Next(forceAmount) + 1; //add some variation
				if (i == 0) {
					// Units the player already owns count against the roll. A roll of 8 with 5
					// owned adds 3; a roll not above the owned count adds none.
					int playerUnits = _entitymanager.getVehicleCount() + _squadmanager.getCountExcludingCrews();
					if (amount > playerUnits) amount -= playerUnits;
					else amount = 0;
				} else if (_trend > 0 && _settings.UnitsMaxComputerTrendBonus > 0) { //add a little random trend bonus
					// The trend bonus is 1 to trend while trend is below the setting's cap, and 1
					// to the cap otherwise.
					if (_trend < _settings.UnitsMaxComputerTrendBonus) amount += Campaign.random.Next(_trend) + 1;
					else amount += Campaign.random.Next(_settings.UnitsMaxComputerTrendBonus) + 1;
				}
				
				if (amount > 0) {
					// Example: 3 units × 0.1 rounds to 0, and Math.Max then lifts it to 1.
					amount = Convert.ToInt32(Convert.ToSingle(amount) * player.ForceMultiplier);
					amount = Math.Max(1,amount);
				
					int squads = 0;
					int vehicles = 0;
					// A negative category gives squads only. Categories 4 and 5 cap squads at
					// half: amount 7 gives 0–3 squads and 4–7 vehicles. Other categories split 0
					// to amount at random.
					if (player.Category < 0) {
						squads = amount;
					} else if (player.Category == 4 || player.Category == 5) { //attack and counterattack
						int half = amount / 2;
						squads = Campaign.random.Next(half+1);
						vehicles = amount - squads;
					} else {
						squads = Campaign.random.Next(amount + 1); //reduce squads to increase var
						vehicles = amount - squads;
					}
					
					if (player.VehicleTypes.Count > 0) {
						for (int a = 0; a < vehicles; a++) {
							// A null pick is skipped, so fewer vehicles than planned can be added.
							EntityType et = getRandomVehicle(player,_trend);
							if (et != null) _entitymanager.AddVehicle(et,player);
						}
					}
					if (player.SquadTypes.Count > 0) {
						for (int a = 0; a < squads; a++) {
							EntityType est = getRandomSquad(player);
							_squadmanager.AddSquad(est, player);
						}
					}
				}
				
				//--------------------------------
				//CREATE RESERVES
				//--------------------------------
				if (_settings.UnitsReserveComputerBonus > 0) {
					// Next(bonus) gives 0 to bonus−1, and only players past index 0 get reserves.
					amount = Campaign.random.Next(_settings.UnitsReserveComputerBonus);
					if (amount > 0 && i > 0) {
						amount = Convert.ToInt32(Convert.ToSingle(amount) * player.ForceMultiplier);
						amount = Math.Max(1,amount);
						
						int squads = 0;
						int vehicles = 0;
						
						if (player.Category < 0) {
							squads = amount;
						} else if (player.Category == 4 || player.Category == 5) { //attack and counterattack
							int half = amount / 2;
							squads = Campaign.random.Next(half+1);
							vehicles = amount - squads;
						} else {
							// Unlike the main force, this uses Next(amount), so squads stay below
							// amount and at least one vehicle is planned.
							squads = Campaign.random.Next(amount);
							vehicles = amount - squads;
						}
						
						if (player.VehicleTypes.Count > 0) {
							for (int a = 0; a < vehicles; a++) {
								EntityType et = getRandomVehicle(player,_trend);
								if (et != null) {
									_entitymanager.AddVehicle(et,player,true);
									_reserve = true;
								}
							}
						}
						if (player.SquadTypes.Count > 0) {
							for (int a = 0; a < squads; a++) {
								EntityType est = getRandomSquad(player);
								_squadmanager.AddSquad(est, player, true);
								_reserve = true;
							}
						}
					} else _reserve = false;
				}
				
				//--------------------------------
				//CREATE AIR SUPPORT
				//--------------------------------
				if (_settings.AirAttackProbability > 0) {
					int airAttack = Campaign.random.Next(100);
					// Example: a probability of 30 and a roll of 40 with trend 6 becomes 15, which
					// succeeds.
					if (_trend > 5) airAttack -= 25;
					if (airAttack < _settings.AirAttackProbability && i > 0) {
						
						// Aircraft belong to the computer's ally player; getRandomAircraft needs this
						// player to exist.
						Player ComputerAir = getPlayer(Constants.IDComputerAlly);
						
						int airAmount = 1;
						// One aircraft, or one to three when the theatre allows massed aerial
						// attacks.
						if (_computerTheatre.MassedAerialAttackAllowed) airAmount += Campaign.random.Next(3);
						for (int j = 0; j < airAmount; j++) {
							EntityType et = getRandomAircraft(ComputerAir);
							if (et != null) _entitymanager.AddVehicle(et,ComputerAir,false,true);
						}
					}	
				}
			}
			
			
			//--------------------------------
			//REINFORCE DEFENDERS
			//--------------------------------
			if (_trend < 3 || _players[0].ForceMultiplier > 1) { //support defenders
				Player CompDefender = _players[2];
				int supports = 0;
				// With a multiplier above 1, the defender gains 0–2 vehicles, doubled to 0, 2 or 4
				// for categories 4 and 5, and none when the player's category is negative. It also
				// gains 1–3 squads scaled by the multiplier, so 2 × 1.5 gives 3.
				if (_players[0].ForceMultiplier > 1) {
					int rvs = Campaign.random.Next(3);
					if (_players[0].Category == 4 || _players[0].Category == 5) rvs *= 2;
					if (rvs > 0 && CompDefender.VehicleTypes.Count > 0 && _players[0].Category > -1) {
						for (int j = 0; j < rvs; j++) {
							EntityType et = getRandomVehicle(CompDefender,_trend);
							if (et != null) _entitymanager.AddVehicle(et,CompDefender);
						}
					}
					supports = Campaign.random.Next(3) + 1; 
					supports = Convert.ToInt32(Convert.ToSingle(supports) * _players[0].ForceMultiplier);
				}
				else if (_players[0].Category == 4 || _players[0].Category == 5) {
					int rvs = Campaign.random.Next(2);
					if (rvs > 0 && CompDefender.VehicleTypes.Count > 0) {
						for (int j = 0; j < rvs; j++) {
							EntityType et = getRandomVehicle(CompDefender,_trend);
							if (et != null) _entitymanager.AddVehicle(et,CompDefender);
						}
					}
				} else supports = Campaign.random.Next(2);
				
				if (CompDefender.SquadTypes.Count > 0) {
					for (int j = 0; j < supports; j++) {
						EntityType est = getRandomSquad(CompDefender);
						_squadmanager.AddSquad(est, CompDefender);
					}
				}
			}
			
		  	//--------------------------------
			//CREATE CIVILIANS
			//--------------------------------
			int civs = Campaign.random.Next(5);
			if (_map.Category == 3) civs = Campaign.random.Next(13);
			for (int i = 0; i < civs; i++) {
				Player civilians = getPlayer(7);
				EntityType et = getRandomCivilian(civilians);
				_entitymanager.AddHuman(et.type,civilians);
			}
		}
		

		public void PositionEntities() {
			// Placement is delegated entirely to the entity manager.
			_entitymanager.PositionEntities();
		}
		
		private void generateObjective(float Distance) {
			int edge = getFirstPlayer().Edge;
			bool finished = false;
			PointF pointF = new PointF();
			
			// Repeats until the new point is more than 250 away from every existing objective;
			// the first objective is accepted at once.
			while (!finished) {
				
				// Samples near the first player's edge, passing the range chosen in AddNewUnits as
				// the last argument.
				pointF = _map.getRandomLocation(edge,0.1,0.1,Distance);
				
				if (_objectives.Count == 0) finished = true;
				
				for (int i = 0; i < _objectives.Count; i++) {
					Point3D obj = _objectives[i];
					// finished is overwritten for each existing objective, and the loop stops at
					// the first one too close, so it stays true only when every objective passes.
					finished = _map.getDistance(pointF,obj.ConvertToPointF()) > 250; //should be enough distance away
					if (!finished) {
						break;
					}
				}
			}
			
			_objectives.Add(new Point3D(pointF));
		}
		

		/// <summary>
		/// Sums the list sizes of all lower player indexes, giving where this player's waypoints
		/// start in a flattened sequence. Lists of 4 and 6 at indexes 0 and 1 give offset 10 for
		/// index 2.
		/// </summary>
		public int getWaypointOffset(Player player) {
			int offset = 0;
			for (int i = 0; i < player.Index; i++) {
				offset += _waypoints[i].Count;
			}
			return offset;
		}

		/// <summary>
		/// Adds an entry point flagged Transition 1 and then a free destination, both at random
		/// anywhere on the map.
		/// </summary>
		private void generateWaypoint(Player player) { 
			List<Point3D> playerWaypoints = _waypoints[player.Index];
			
			PointF pointF = _map.getRandomLocation();
			Point3D entryPoint = new Point3D(pointF.X,pointF.Y,0);
			entryPoint.Transition = 1; //drive onto map
			playerWaypoints.Add(entryPoint);
			
			PointF pointF2 = _map.getRandomLocation();
			playerWaypoints.Add(new Point3D(pointF2));
		}

		private void generateWaypointNearMapObjective(Point3D Location, Player player) {
			generateWaypointNear(Location,player);
		}
		
		
		private void generateWaypointNear(Point3D Location, Player player) {
			List<Point3D> playerWaypoints = _waypoints[player.Index];
			
			// Adds one to four pairs, each an entry point within 2000 of the location followed by
			// a target within 400.
			int range = Campaign.random.Next(4) + 1;
			for (int j = 0; j < range; j++) {
				PointF pointF = _map.getRandomLocationNear(Location.ConvertToPointF(),2000);
				Point3D entryPoint = new Point3D(pointF.X,pointF.Y,0);
				entryPoint.Transition = 1; //drive onto map
				playerWaypoints.Add(entryPoint);
				
				PointF pointF2 = _map.getRandomLocationNear(Location.ConvertToPointF(),400);
				playerWaypoints.Add(new Point3D(pointF2));
			}
		}

		private void generateZoneWaypoint(Player player) {
			// Targets the zone two edges away (wrapped by Rollover); Defend keeps the player's
			// own edge.
			int edge = Map.Rollover(player.Edge + 2);
			if (player.Tactics == Constants.Defend) edge = player.Edge;
			
			List<Point3D> playerWaypoints = _waypoints[player.Index];
			// One to four random points inside the chosen edge's zone.
			int number = Campaign.random.Next(4) + 1;
			for (int j = 0; j < number; j++) {
				PointF pointF = _map.getRandomZoneLocation(edge);
				playerWaypoints.Add(new Point3D(pointF));
			}
		}
	
		/// <summary>
		/// Counts consecutive successful rolls, up to _maxplayerunits tries; after the first
		/// failure the remaining iterations do nothing. Callers only test for a result above 0, so
		/// the first roll decides: threshold 77 passes 77% of the time. A null rarity skips the
		/// rolls, and an unknown string keeps threshold 99. With _maxplayerunits at 0, any non-null
		/// rarity returns 0.
		/// </summary>
		public int getAmount(string rarity) {
			if (rarity == null) return Campaign.random.Next(_maxplayerunits) + 1;
			
			int total = 0;
			bool next = true;
			
			for (int i = 0; i < _maxplayerunits; i++) {
				if (next) {
					
					int threshold = 99;
					switch (rarity) {
						case "1.6": threshold = 2; break;
						case "1.5": threshold = 7; break;
						case "1.4": threshold = 16; break;
						case "1.3": threshold = 27; break;
						case "1.2": threshold = 41; break;
						case "1.1": threshold = 57; break;
						case "1.0": threshold = 77; break;
						case "0.9": threshold = 99; break;
					}
					
					int result = Campaign.random.Next(100);
					if (result < threshold) total++;
					else next = false;
				}
			}
			
			return total;
		}

		public EntityType getRandomVehicle(Player p, int trend) {
			// Draws random types until one passes the region, season, category and rarity checks,
			// and returns null after 999999 draws.
			for (int i = 0; i < 999999; i++) { //stop endless looping somehow
				int r = Campaign.random.Next(p.VehicleTypes.Count);
				EntityType et = p.VehicleTypes[r];
				if (et.region == null || _mapmanager.inRegion(_mapmanager.Region,et.region)) { //make sure region matches
					if (et.season <= 0 || et.season == _mapmanager.Season) { //make sure season matches
						if (_computerTheatre.MassedArmoredAttackAllowed && _massedArmor && trend > 3) {
							if ((et.category == 4 || et.category == 5) && getAmount(et.rarity) > 0) return et;
						} else {
							// Outside massed-armor mode, category 4 and 5 players reject types
							// below 4. Every type must also not exceed the player's category, so
							// such players accept only 4 or 5 types up to their own category.
							if ((p.Category == 4 || p.Category == 5) && et.category < 4) continue;
							if (et.category <= p.Category && getAmount(et.rarity) > 0) return et;
						}
					}
				}
			}
			return null;
		}
		
		public EntityType getRandomCivilian(Player p) {
			// Draws until the type's nation matches Constants.Civilian; region, season and rarity
			// are not checked.
			for (int i = 0; i < 999999; i++) { //stop endless looping somehow
				int r = Campaign.random.Next(p.HumanTypes.Count);
				EntityType et = p.HumanTypes[r];
				
				if (et.nation == Constants.Civilian) return et;  // making sure only civilian types are picked
			}
			return null;
		}
		
		public EntityType getRandomAircraft(Player p) {
			// Returns null at once when the player has no aircraft types; otherwise it uses the
			// same filters as squads.
			if (p.AircraftTypes.Count > 0) {
				for (int i = 0; i < 999999; i++) { //stop endless looping somehow
					int r = Campaign.random.Next(p.AircraftTypes.Count);
					EntityType et = p.AircraftTypes[r];
					if (et.region == null || _mapmanager.inRegion(_mapmanager.Region,et.region)) { //make sure region matches
						if (et.season <= 0 || et.season == _mapmanager.Season) { //make sure season matches
							if (getAmount(et.rarity) > 0) return et; 
						} else continue;
					}
				}
			}
			return null;
		}

		public EntityType getRandomSquad(Player p) {
			// Same region, season and rarity filtering as aircraft, but with no category check.
			for (int i = 0; i < 999999; i++) { //stop endless looping somehow
				int r = Campaign.random.Next(p.SquadTypes.Count);
				EntityType et = p.SquadTypes[r];
				if (et.region == null || _mapmanager.inRegion(_mapmanager.Region,et.region)) { //make sure region matches
					if (et.season <= 0 || et.season == _mapmanager.Season) { //make sure season matches
						if (getAmount(et.rarity) > 0) return et; 
					} else continue;
				}
			}
			return null;
		}

		public Player getFirstPlayer() {
			// Assumes at least one player has been added.
			return _players[0];
		}
		
		/// <summary>
		/// Matches on Number rather than list position, and returns null when no player has that
		/// number.
		/// </summary>
		public Player getPlayer(int number) {
			for (int i = 0; i < _players.Count; i++) {
				Player p = _players[i];
				if (p.Number == number) return p;
			}
			return null;
		}
		
		public EntityManager getEntityManager() {
			return _entitymanager;
		}
		
		public SquadManager getSquadManager() {
			return _squadmanager;
		}
		
		public Map getMap() {
			return _map;
		}
		
		#region Accessors
		public DateTime Date {
			get {return _date;}
			set {_date = value;}
		}
		
		public Settings getSettings() {
			return _settings;
		}
		
		public List<Player> Players {
			get {return _players;}
			set {_players = value;}
		}
		
		public List<Point3D> Objectives {
			get {return _objectives;}
			set {_objectives = value;}
		}
		
		public List<Point3D>[] Waypoints {
			// Exposes the array itself, so callers can change the per-player lists.
			get {return _waypoints;}
		}
		
		public int Trend {
			get {return _trend;}
			set {_trend = value;}
		}
		
		public int Currency {
			get {return _currency;}
			set {_currency = value;}
		}
		
		public int MaxPlayerUnits {
			get {return _maxplayerunits;}
			set {_maxplayerunits = value;}
		}
		
		public bool UsingObjectives {
			get {return _usingObjectives;}
		}
		
		public int Time {
			// Changed only when objectives are generated at random; otherwise it stays at 120.
			get {return _time;}
		}
		
		public bool Reserve {
			get {return _reserve;}
		}
		
		public Settings Settings {
			get {return _settings;}
			set {_settings = value;}
		}
		
		public string SaveResultMessage {
			get {return _saveResultMessage;}
			set {_saveResultMessage = value;}
		}
		#endregion
	}
}
