/*
 * Represents one tile of the campaign grid: its map file, grid Position, rotation, owning side,
 * screen rectangles, flags and label, which are saved and restored by key through ISerializable. A
 * neighbour is looked up by Position one step up, down, left or right. The lookup uses a probe
 * thumbnail built from a Point alone and a static field read by the search predicate, so lookups
 * must not overlap across threads. Borders lists neighbours held by another owner, and
 * GetSupplyZone floods through neighbours with the same owner, tagging each one with a zone index.
 * SupplyZoneIndex is not serialized and starts at -1, and a flood only reaches tiles whose index
 * is still negative.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace CampaignGenerator
{
    [Serializable]
    public class MapThumbnail : ISerializable
    {
        /// <summary>
        /// Each key must match one written by GetObjectData, and a missing key makes the Get call
        /// throw SerializationException. SupplyZoneIndex is not read, so it comes back as -1.
        /// </summary>
        public MapThumbnail(SerializationInfo info, StreamingContext context)
        {
            _mapfilename = info.GetString("mapfilename");
            _position = (System.Drawing.Point)info.GetValue("position", typeof(System.Drawing.Point));
            _rotate = info.GetInt32("rotate");
            _owner = info.GetInt32("owner");
            _topleft = (System.Drawing.Point)info.GetValue("topleft", typeof(System.Drawing.Point));
            _size = (System.Drawing.Size)info.GetValue("size", typeof(System.Drawing.Size));
            _gridtopleft = (System.Drawing.Point)info.GetValue("gridtopleft", typeof(System.Drawing.Point));
            _gridsize = (System.Drawing.Size)info.GetValue("gridsize", typeof(System.Drawing.Size));
            _gridspacing = info.GetInt32("gridspacing");
            _supply = info.GetBoolean("supply");
            _victorypoints = info.GetInt32("victorypoints");
            _sea = info.GetBoolean("sea");
            _label = info.GetString("label");
        }

        /// <summary>
        /// Writes every field except _supplyZoneIndex, under the same keys that the deserialization
        /// constructor reads.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("mapfilename", _mapfilename);
            info.AddValue("position", _position);
            info.AddValue("rotate", _rotate);
            info.AddValue("owner", _owner);
            info.AddValue("topleft", _topleft);
            info.AddValue("size", _size);
            info.AddValue("gridtopleft", _gridtopleft);
            info.AddValue("gridsize", _gridsize);
            info.AddValue("gridspacing", _gridspacing);
            info.AddValue("supply", _supply);
            info.AddValue("victorypoints", _victorypoints);
            info.AddValue("sea", _sea);
            info.AddValue("label", _label);
        }

        /// <summary>
        /// Builds a probe with only Position set. FindMapThumbnail uses it as the search key, and
        /// all other fields keep their defaults.
        /// </summary>
        public MapThumbnail(Point position)
        {
            _position = position;
        }

        public MapThumbnail(string mapFilename, Point position, int rotate, int owner)
        {
            _mapfilename = mapFilename;
            _position = position;
            _rotate = rotate;
            _owner = owner;
        }

        /// <summary>
        /// Returns one MapBorder for each orthogonal neighbour whose Owner differs; diagonal tiles
        /// and grid gaps give none. Example: a tile at (2,3) owned by 0, next to a tile at (2,2)
        /// owned by 1 and a tile at (3,3) owned by 0, yields a single border, to (2,2).
        /// </summary>
        public List<MapBorder> Borders(List<MapThumbnail> maps)
        {
            List<MapBorder> borders = new List<MapBorder>();
            MapThumbnail above = FindMapThumbnail(maps, new MapThumbnail(new Point(Position.X, Position.Y - 1)));
            MapThumbnail below = FindMapThumbnail(maps, new MapThumbnail(new Point(Position.X, Position.Y + 1)));
            MapThumbnail left = FindMapThumbnail(maps, new MapThumbnail(new Point(Position.X - 1, Position.Y)));
            MapThumbnail right = FindMapThumbnail(maps, new MapThumbnail(new Point(Position.X + 1, Position.Y)));

            if ((above != null) && (Owner != above.Owner))
            {
                borders.Add(new MapBorder(this, above));
            }

            if ((below != null) && (Owner != below.Owner))
            {
                borders.Add(new MapBorder(this, below));
            }

            if ((left != null) && (Owner != left.Owner))
            {
                borders.Add(new MapBorder(this, left));
            }

            if ((right != null) && (Owner != right.Owner))
            {
                borders.Add(new MapBorder(this, right));
            }

            return borders;
        }

        /// <summary>
        /// Depth-first flood fill whose recursion depth grows with the zone's size. The starting
        /// tile is not tagged here. If its index is still negative, it is tagged and added when the
        /// recursion comes back through a neighbour, while a lone tile with no same-owner neighbour
        /// stays untagged.
        /// </summary>
        public void GetSupplyZone(List<MapThumbnail> thumbnails, int supplyZoneIndex, List<MapThumbnail> supplyZone)
        {
            MapThumbnail above = FindMapThumbnail(thumbnails, new MapThumbnail(new Point(Position.X, Position.Y - 1)));
            MapThumbnail below = FindMapThumbnail(thumbnails, new MapThumbnail(new Point(Position.X, Position.Y + 1)));
            MapThumbnail left = FindMapThumbnail(thumbnails, new MapThumbnail(new Point(Position.X - 1, Position.Y)));
            MapThumbnail right = FindMapThumbnail(thumbnails, new MapThumbnail(new Point(Position.X + 1, Position.Y)));

            CheckSupplyZone(thumbnails, supplyZoneIndex, supplyZone, above);
            CheckSupplyZone(thumbnails, supplyZoneIndex, supplyZone, below);
            CheckSupplyZone(thumbnails, supplyZoneIndex, supplyZone, left);
            CheckSupplyZone(thumbnails, supplyZoneIndex, supplyZone, right);
        }

        /// <summary>
        /// Setting the index before recursing is what stops the fill from revisiting a tile and
        /// looping forever. Comparing with this tile's Owner works because every tile reached
        /// shares the seed's owner.
        /// </summary>
        private void CheckSupplyZone(List<MapThumbnail> thumbnails, int supplyZoneIndex, List<MapThumbnail> supplyZone, MapThumbnail thumb)
        {
            if ((thumb != null) && (Owner == thumb.Owner) && (thumb.SupplyZoneIndex < 0))
            {
                thumb.SupplyZoneIndex = supplyZoneIndex;
                supplyZone.Add(thumb);
                thumb.GetSupplyZone(thumbnails, supplyZoneIndex, supplyZone);
            }
        }

        /// <summary>
        /// Returns the neighbours that exist, in the order above, below, left, right, whatever
        /// their owner: between 0 and 4 entries.
        /// </summary>
        public List<MapThumbnail> GetAdjacentMapThumbnails(List<MapThumbnail> thumbnails)
        {
            List<MapThumbnail> adjacentThumbnails = new List<MapThumbnail>();
            MapThumbnail above = FindMapThumbnail(thumbnails, new MapThumbnail(new Point(Position.X, Position.Y - 1)));
            MapThumbnail below = FindMapThumbnail(thumbnails, new MapThumbnail(new Point(Position.X, Position.Y + 1)));
            MapThumbnail left = FindMapThumbnail(thumbnails, new MapThumbnail(new Point(Position.X - 1, Position.Y)));
            MapThumbnail right = FindMapThumbnail(thumbnails, new MapThumbnail(new Point(Position.X + 1, Position.Y)));

            if (above != null)
            {
                adjacentThumbnails.Add(above);
            }

            if (below != null)
            {
                adjacentThumbnails.Add(below);
            }

            if (left != null)
            {
                adjacentThumbnails.Add(left);
            }

            if (right != null)
            {
                adjacentThumbnails.Add(right);
            }
                        
            return adjacentThumbnails;
        }

        /// <summary>
        /// Shared by all instances and calls; FindMapThumbnail sets it just before List.Find
        /// invokes ThumbnailPredicate.
        /// </summary>
        static MapThumbnail _predicateThumbnail;
        /// <summary>
        /// Returns the first thumbnail whose Position equals the probe's Position, or null; no
        /// other field is compared.
        /// </summary>
        public static MapThumbnail FindMapThumbnail(List<MapThumbnail> thumbnails, MapThumbnail thumbnail)
        {
            _predicateThumbnail = thumbnail;
            return thumbnails.Find(ThumbnailPredicate);
        }

        private static bool ThumbnailPredicate(MapThumbnail thumbnail)
        {
            return thumbnail.Position.Equals(_predicateThumbnail.Position);
        }

        public Map getMap(MapManager mapmanager)
        {
            return mapmanager.getMap(_mapfilename);
        }

        public int getOperationMapIndex(Operation operation)
        {
            return operation.getMapIndexByPosition(_position);
        }

        /// <summary>
        /// Hit test against the grid rectangle, widened by half the spacing on every side, with
        /// strict bounds. Example: Gridtopleft (100,50), Gridsize 200x100 and spacing 20 accept x
        /// from 91 to 309 and y from 41 to 159. Integer division makes an odd spacing of 15 widen
        /// each side by 7.
        /// </summary>
        public bool IsAt(Point point)
        {
            if ((_gridtopleft.X - (_gridspacing / 2)) < point.X)
            {
                if ((_gridtopleft.Y - (_gridspacing / 2)) < point.Y)
                {
                    if ((_gridtopleft.X + (_gridsize.Width) + (_gridspacing / 2)) > point.X)
                    {
                        if ((_gridtopleft.Y + (_gridsize.Height) + (_gridspacing / 2)) > point.Y)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public string MapFilename { get { return _mapfilename; } set { _mapfilename = value; } }
        public Point Position { get { return _position; } set { _position = value; } }
        public int Rotate { get { return _rotate; } set { _rotate = value; } }
        public int Owner { get { return _owner; } set { _owner = value; } }
        public Point Topleft { get { return _topleft; } set { _topleft = value; } }
        public Size Size { get { return _size; } set { _size = value; } }
        public Point Gridtopleft { get { return _gridtopleft; } set { _gridtopleft = value; } }
        public Size Gridsize { get { return _gridsize; } set { _gridsize = value; } }
        public int Gridspacing { get { return _gridspacing; } set { _gridspacing = value; } }
        public bool Supply { get { return _supply; } set { _supply = value; } }
        public int Victorypoints { get { return _victorypoints; } set { _victorypoints = value; } }
        public bool Sea { get { return _sea; } set { _sea = value; } }

        private string _mapfilename;
        private Point _position;
        private int _rotate;
        private int _owner;
        private Point _topleft;
        private Size _size;
        private Point _gridtopleft;
        private Size _gridsize;
        private int _gridspacing;
        private bool _supply;
        private int _victorypoints;
        private bool _sea;
        /// <summary>
        /// -1 marks a tile not yet placed in a supply zone; CheckSupplyZone takes only tiles with a
        /// negative value.
        /// </summary>
        private int _supplyZoneIndex = -1;
        public int SupplyZoneIndex { get { return _supplyZoneIndex; } set { _supplyZoneIndex = value; } }
        private string _label;
        public string Label { get { return _label; } set { _label = value; } }
    }
}
