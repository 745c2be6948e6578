using System;
using System.Collections.Generic;
using System.Drawing;

namespace CampaignGenerator
{
    /// <summary>
    /// The operation being played: its grid of maps and the units on it. Owner 0 is the player's
    /// side (Players[0]) and owner 1 the computer's (Players[1]). Each turn a unit may move to an
    /// orthogonally adjacent map that is not sea; a move into a map of the other side is an
    /// attack, and the battle of the turn is the one the player's own unit takes part in.
    /// </summary>
    [Serializable]
    public class Operation
    {
        private int _rows;
        private int _cols;
        private List<MapThumbnail> _maps = new List<MapThumbnail>();
        private List<Unit> _units = new List<Unit>();
        [NonSerialized]
        private List<Player> _players;

        public Operation(OperationTemplate template, List<Player> players)
        {
            _rows = template.Rows;
            _cols = template.Cols;
            foreach (MapThumbnail map in template.Maps)
            {
                MapThumbnail copy = new MapThumbnail(map.MapFilename, map.Position, map.Rotate, map.Owner);
                copy.Supply = map.Supply;
                copy.Victorypoints = map.Victorypoints;
                copy.Sea = map.Sea;
                copy.Label = map.Label;
                _maps.Add(copy);
            }
            foreach (Unit unit in template.Units)
            {
                _units.Add(new Unit(unit.Name, unit.Owner, unit.Player, unit.Overlay, unit.Position));
            }
            _players = players;
        }

        /// <summary>
        /// Returns null for a sea map.
        /// </summary>
        public Map getMap(MapManager mapmanager, int index)
        {
            if (_maps[index].Sea)
            {
                return null;
            }
            return _maps[index].getMap(mapmanager);
        }

        /// <summary>
        /// Returns null for an index below 0, which getMapIndexByPosition gives for a position
        /// without a map.
        /// </summary>
        public MapThumbnail getMapThumbnail(int index)
        {
            if (index < 0)
            {
                return null;
            }
            return _maps[index];
        }

        public int getMapRotation(int index)
        {
            return _maps[index].Rotate;
        }

        public int getMapIndexByPosition(Point position)
        {
            for (int i = 0; i < _maps.Count; i++)
            {
                if (_maps[i].Position.Equals(position))
                {
                    return i;
                }
            }
            return -1;
        }

        public MapThumbnail getMapAtPixel(Point pixel)
        {
            foreach (MapThumbnail map in _maps)
            {
                if (map.IsAt(pixel))
                {
                    return map;
                }
            }
            return null;
        }

        /// <summary>
        /// The unit shown on the map at that grid position: units are drawn where they started the
        /// turn.
        /// </summary>
        public Unit getUnitAtPosition(Point position)
        {
            foreach (Unit unit in _units)
            {
                if (unit.Origin.Equals(position))
                {
                    return unit;
                }
            }
            return null;
        }

        /// <summary>
        /// Moves the unit to an orthogonal neighbour of the map it started the turn on, unless that
        /// is sea, or back to that map. A unit with no map of the other side next to it may instead
        /// march through the maps of its side that join its own and attack a map of the other side
        /// next to one of them: it then attacks from that map. Any other position leaves the unit
        /// where it is.
        /// </summary>
        public void moveUnitTo(Unit unit, Point position)
        {
            MapThumbnail target = getMapThumbnail(getMapIndexByPosition(position));
            if (target == null)
            {
                return;
            }
            int distance = Math.Abs(position.X - unit.Origin.X) + Math.Abs(position.Y - unit.Origin.Y);
            if (distance == 0 || (distance == 1 && !target.Sea))
            {
                unit.Position = position;
                return;
            }
            MapThumbnail origin = unit.getMapOfOrigin(this);
            if (target.Sea || target.Owner == unit.Owner || origin.Owner != unit.Owner || hasEnemyNext(origin))
            {
                return;
            }
            foreach (MapThumbnail map in getSupplyZone(origin))
            {
                if (!map.Sea && map.GetAdjacentMapThumbnails(_maps).Contains(target))
                {
                    unit.Origin = map.Position;
                    unit.Position = position;
                    return;
                }
            }
        }

        private bool hasEnemyNext(MapThumbnail map)
        {
            foreach (MapThumbnail neighbour in map.GetAdjacentMapThumbnails(_maps))
            {
                if (neighbour.Owner != map.Owner && !neighbour.Sea)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Every border between maps of different owners, once.
        /// </summary>
        public List<MapBorder> getAllBorders()
        {
            List<MapBorder> borders = new List<MapBorder>();
            foreach (MapThumbnail map in _maps)
            {
                foreach (MapBorder border in map.Borders(_maps))
                {
                    if (MapBorder.FindMapBorder(borders, border) == null)
                    {
                        borders.Add(border);
                    }
                }
            }
            return borders;
        }

        /// <summary>
        /// A map is in supply when it is a supply map or joins one of its owner through maps of
        /// that owner.
        /// </summary>
        public bool IsInSupply(MapThumbnail thumbnail)
        {
            if (thumbnail.Supply)
            {
                return true;
            }
            foreach (MapThumbnail map in getSupplyZone(thumbnail))
            {
                if (map.Supply)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The maps of the thumbnail's owner that join it through maps of that owner.
        /// </summary>
        private List<MapThumbnail> getSupplyZone(MapThumbnail thumbnail)
        {
            foreach (MapThumbnail map in _maps)
            {
                map.SupplyZoneIndex = -1;
            }
            List<MapThumbnail> supplyZone = new List<MapThumbnail>();
            thumbnail.GetSupplyZone(_maps, 0, supplyZone);
            return supplyZone;
        }

        public bool IsPlayerInSupply()
        {
            foreach (Unit unit in _units)
            {
                if (unit.Player)
                {
                    return IsInSupply(unit.getCurrentMap(this));
                }
            }
            return false;
        }

        /// <summary>
        /// Starts the turn: every unit starts where it stands. Then each computer unit next to a
        /// map of the player attacks one of those maps one time in two. Returns the lines that
        /// tell the player of these attacks.
        /// </summary>
        public string DeployUnits()
        {
            string message = "";
            foreach (Unit unit in _units)
            {
                unit.Origin = unit.Position;
            }
            foreach (Unit unit in _units)
            {
                if (unit.Owner != 1 || Campaign.random.Next(2) == 0)
                {
                    continue;
                }
                List<MapThumbnail> targets = new List<MapThumbnail>();
                foreach (MapThumbnail map in unit.getCurrentMap(this).GetAdjacentMapThumbnails(_maps))
                {
                    if (map.Owner == 0 && !map.Sea)
                    {
                        targets.Add(map);
                    }
                }
                if (targets.Count > 0)
                {
                    MapThumbnail target = targets[Campaign.random.Next(targets.Count)];
                    unit.Position = target.Position;
                    message += Environment.NewLine + "Enemy " + unit.Name + " attacks " + getMapName(target) + ".";
                }
            }
            return message;
        }

        /// <summary>
        /// Where units of the two sides cross one border in opposite directions, one battle is
        /// fought: the computer's unit stays to defend its map.
        /// </summary>
        public void ResolveDoubleAttacks()
        {
            foreach (Unit unit in _units)
            {
                foreach (Unit other in _units)
                {
                    if (unit.Owner == 0 && other.Owner == 1 && !unit.IsHalted &&
                        unit.Position.Equals(other.Origin) && other.Position.Equals(unit.Origin))
                    {
                        other.Position = other.Origin;
                    }
                }
            }
        }

        /// <summary>
        /// The unit that attacks in this turn's battle: the player's own unit when it moves into a
        /// map of the other side, else an enemy unit that moves onto the player's own unit.
        /// Returns null when the player fights no battle.
        /// </summary>
        public Unit getAttacker()
        {
            foreach (Unit own in _units)
            {
                if (own.Player)
                {
                    if (!own.IsHalted && own.getCurrentMap(this).Owner != own.Owner)
                    {
                        return own;
                    }
                    foreach (Unit enemy in _units)
                    {
                        if (enemy.Owner != own.Owner && !enemy.IsHalted && enemy.Position.Equals(own.Position))
                        {
                            return enemy;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This turn's battle map, or null when there is none.
        /// </summary>
        public Map getCurrentMap(MapManager mapmanager)
        {
            Unit attacker = getAttacker();
            if (attacker == null)
            {
                return null;
            }
            return attacker.getCurrentMap(this).getMap(mapmanager);
        }

        public int getCurrentMapRotation()
        {
            Unit attacker = getAttacker();
            if (attacker == null)
            {
                return 0;
            }
            return attacker.getCurrentMap(this).Rotate;
        }

        public static string getMapName(MapThumbnail map)
        {
            if (map.Label != null && map.Label != string.Empty)
            {
                return map.Label;
            }
            return "the map at column " + (map.Position.X + 1) + ", row " + (map.Position.Y + 1);
        }

        public List<Player> Players
        {
            get { return _players; }
            set { _players = value; }
        }

        public List<Unit> Units
        {
            get { return _units; }
        }

        public int Rows
        {
            get { return _rows; }
        }

        public int Cols
        {
            get { return _cols; }
        }

        public int MapCount
        {
            get { return _maps.Count; }
        }
    }
}
