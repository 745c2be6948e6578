/*
 * Loads a map's data file through the FileHandler base and reads two four-value rectangles from
 * it: the camera bounds and the pather edges. Each rectangle is indexed by the Left, Top, Right
 * and Bottom constants. The location pickers take random points inside the bounds, along an edge,
 * inside an edge's zone, or near a given point, all drawn from the shared Campaign.random. Edge
 * numbers 0 to 3 turn Left, Top, Right, Bottom as they increase. Rollover wraps the edge
 * arithmetic, so edge + 2 is the opposite edge and edge ± 1 are its neighbours. LoadMap must run
 * before the pickers, because until then the bounds are all zero. CopyMap copies the map's
 * companion files into the mission folder under fixed names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CampaignGenerator
{
    public class Map : FileHandler
    {
        public const int Left = 0;
        public const int Top = 1;
        public const int Right = 2;
        public const int Bottom = 3;

        public const int Invasion = 1;
        public const int Entrenchment = 2;

        private string _mapfilename;
        private List<string> _pakfiles;
        private string _outputfolder;
        private string _gamefolder;
        /// <summary>
        /// Category and season default to 0. _region holds comma-separated region numbers that
        /// inRegion checks.
        /// </summary>
        private int _category = 0;
        private int _season = 0;
        private string _region = null;
        private string _xmlFilename;

        /// <summary>
        /// Camera bounds from the map data. Every random location method works from these, not from
        /// _edges.
        /// </summary>
        private float[] _bounds = new float[4];
        /// <summary>
        /// Pather values from the map data. Here they are only stored and reached through getEdge
        /// and setEdge.
        /// </summary>
        private float[] _edges = new float[4];
        /// <summary>
        /// One zone slot per edge. A null slot makes getRandomLocation fall back to picking along
        /// the edge line.
        /// </summary>
        private Zone[] _zones = new Zone[4];
        private List<Point3D> _objectives = new List<Point3D>();

        /// <summary>
        /// The base class gets mapfile as the file to read. MapFilename, which CopyMap uses, is set
        /// separately through its property.
        /// </summary>
        public Map(string mapfile, string gameFolder, List<string> pakfiles)
            :base(mapfile)
        {
            // The mission folder is the directory of the map file; the path must contain a
            // separator or Substring throws.
            _outputfolder = mapfile.Substring(0, mapfile.LastIndexOfAny(new char[] { '\\', '/' }));
            _gamefolder = gameFolder;
            _pakfiles = pakfiles;
        }

        /// <summary>
        /// Copies the map, its .net and .ply files, an optional .grs file and the minimap into the
        /// output folder as map, map.net, map.ply, map.grs and minimap.dds. It first looks for the
        /// source relative to startupPath and then tries the name as given. The minimap name drops
        /// the last three characters of the map name, so "maps/hill/map" gives
        /// "maps/hill/minimap.dds".
        /// </summary>
        public void CopyMap()
        {
            try
            {
                // Any old map.grs is deleted first. This way the existence checks at the end only
                // see a file copied by this call.
                string outputmapgrs = _outputfolder + "\\map.grs";
                if (System.IO.File.Exists(outputmapgrs))
                { System.IO.File.Delete(outputmapgrs); }

                string startupMapgrs = frmMain.startupPath + "/map/map.grs";

                //Copy Map from startup folder
                if (System.IO.File.Exists(frmMain.startupPath + "/" + _mapfilename))
                {
                    System.IO.File.Copy(frmMain.startupPath + "/" + _mapfilename, _outputfolder + "\\map", true);
                    System.IO.File.Copy(frmMain.startupPath + "/" + _mapfilename + ".net", _outputfolder + "\\map.net", true);
                    System.IO.File.Copy(frmMain.startupPath + "/" + _mapfilename + ".ply", _outputfolder + "\\map.ply", true);
                    if (System.IO.File.Exists(frmMain.startupPath + "/" + _mapfilename + ".grs"))
                    { System.IO.File.Copy(frmMain.startupPath + "/" + _mapfilename + ".grs", outputmapgrs, true); }
                    System.IO.File.Copy(frmMain.startupPath + "/" + _mapfilename.Remove(_mapfilename.Length - 3) + "minimap.dds", _outputfolder + "\\minimap.dds", true);
                }
                else if (System.IO.File.Exists(_mapfilename))
                {
                    System.IO.File.Copy(_mapfilename, _outputfolder + "\\map", true);
                    System.IO.File.Copy(_mapfilename + ".net", _outputfolder + "\\map.net", true);
                    System.IO.File.Copy(_mapfilename + ".ply", _outputfolder + "\\map.ply", true);
                    if (System.IO.File.Exists(_mapfilename + ".grs"))
                    { System.IO.File.Copy(_mapfilename + ".grs", outputmapgrs, true); }
                    System.IO.File.Copy(_mapfilename.Remove(_mapfilename.Length - 3) + "minimap.dds", _outputfolder + "\\minimap.dds", true);
                }
                else
                {//cannot find source map
                    // The method does not return here. It still goes on to the default map.grs
                    // step below.
                    System.Windows.Forms.MessageBox.Show("File not found: " + frmMain.startupPath + "/" + _mapfilename + "\nMaps must be extracted in Settings first." , "File Not Found");
                }

                //Without a default map.grs in startup folder remove the copied one, else copy the default if none was copied
                if (!System.IO.File.Exists(startupMapgrs))
                {
                    if (System.IO.File.Exists(outputmapgrs))
                    {
                        System.IO.File.Delete(outputmapgrs);
                    }
                }
                else if (!System.IO.File.Exists(outputmapgrs))
                {
                        System.IO.File.Copy(startupMapgrs, outputmapgrs, true);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog("Error:" + ex.Message);
                System.Windows.Forms.MessageBox.Show("Error while copying map files.", "File Copy Error");
            }
        }

        /// <summary>
        /// ReadFile must come first, because FindData searches the data it loads.
        /// </summary>
        public void LoadMap()
        {
            ReadFile();
            ReadMapData();
        }

        /// <summary>
        /// Looks up "camera" and falls back to "CameraBound". Each line is split on single spaces,
        /// and its first four values are read in Left, Top, Right, Bottom order. The "pather" entry
        /// has no fallback name and must be present.
        /// </summary>
        private void ReadMapData()
        {
            //Camera Bound
            string line = this.FindData("camera");
            if (line == null)
            {
                line = this.FindData("CameraBound");
            }
            string[] bounds = line.Split(' ');
            _bounds[Left] = Local.StringToFloat(bounds[Left].Trim());
            _bounds[Top] = Local.StringToFloat(bounds[Top].Trim());
            _bounds[Right] = Local.StringToFloat(bounds[Right].Trim());
            _bounds[Bottom] = Local.StringToFloat(bounds[Bottom].Trim());
            //Pather
            line = this.FindData("pather");
            string[] edges = line.Split(' ');
            _edges[Left] = Local.StringToFloat(edges[Left].Trim());
            _edges[Top] = Local.StringToFloat(edges[Top].Trim());
            _edges[Right] = Local.StringToFloat(edges[Right].Trim());
            _edges[Bottom] = Local.StringToFloat(edges[Bottom].Trim());
        }

#region GetLocs
        /// <summary>
        /// Unlike setBound, getBound does not check Side, so a value outside 0 to 3 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public float getBound(int Side)
        {
            return _bounds[Side];
        }
        public float getEdge(int Side)
        {
            return _edges[Side];
        }
        /// <summary>
        /// Checks only that the Zones array exists. The slot it returns may still be null.
        /// </summary>
        public Zone getZone(int Side)
        {
            if (Zones != null)
            {
                return _zones[Side];
            }
            return null;
        }
        /// <summary>
        /// Sides outside 0 to 3 are silently ignored.
        /// </summary>
        public void setBound(int Side, float Bound)
        {
            if (Side > -1 && Side < 4)
            { _bounds[Side] = Bound; }
        }
        public void setEdge(int Side, float Edge)
        {
            if (Side > -1 && Side < 4)
            { _edges[Side] = Edge; }
        }

        /// <summary>
        /// Maps an edge number onto 0 to 3. Callers in this class pass edge + 1, edge - 1 or edge +
        /// 2 with edge in 0 to 3, so inputs lie between -1 and 5. For example, 4 gives 0, 5 gives 1
        /// and -1 gives 3.
        /// </summary>
        public static int Rollover(int edge)
        {
            if (edge >= 0 && edge <= 3) { return edge; }
            else if (edge > 3) { return edge % 4; }
            else if (edge < -3) { return (-edge) % 4; }
            else { return 4 + edge; }
        }
        /// <summary>
        /// Plain Euclidean distance between the two points.
        /// </summary>
        public double getDistance(PointF one, PointF two)
        {
            return Math.Sqrt(Math.Pow(two.X - one.X, 2) + Math.Pow(two.Y - one.Y, 2));
        }
        /// <summary>
        /// Gives 0, 90, 180 or 270 for Left, Top, Right and Bottom. Any other value also gives 0.
        /// </summary>
        public float getFarEdgeDirection(int edge)
        {
            float direction = 0;
            if (edge == Left) { direction = 0; }
            else if (edge == Top) { direction = 90; }
            else if (edge == Right) { direction = 180; }
            else if (edge == Bottom) { direction = 270; }
            return direction;
        }
        /// <summary>
        /// Uses integer offsets. Convert.ToInt32 rounds the width, and Next excludes its upper
        /// limit. For bounds Left 100 and Right 900, x falls between 100 and 899, so the right and
        /// bottom bounds themselves are never returned.
        /// </summary>
        public PointF getRandomLocation()
        {
            int box_width = Convert.ToInt32(_bounds[Right] - _bounds[Left]);
            int box_height = Convert.ToInt32(_bounds[Bottom] - _bounds[Top]);
            float x = Campaign.random.Next(box_width);
            float y = Campaign.random.Next(box_height);
            x += _bounds[Left];
            y += _bounds[Top];
            PointF pos = new PointF(x, y);
            return pos;
        }
        /// <summary>
        /// A near buffer of -0.5 moves the line outward past the edge by half the map's depth. With
        /// Left 0 and Right 1000 on edge Left, the near line is 0 - 500 = -500, so x lands within
        /// 249 of -500.
        /// </summary>
        public PointF getOffMapLocation(int edge)
        {
            return this.getRandomLineLocation(edge, 0.1, 0.1, -0.5);
        }
        /// <summary>
        /// The default keeps the point 10% in from each end of the edge and 10% in from the edge
        /// itself.
        /// </summary>
        public PointF getRandomLocation(int edge)
        {
            return this.getRandomLocation(edge, 0.1);
        }
        public PointF getRandomLocation(int edge, double buffer)
        {
            return this.getRandomLocation(edge, buffer, buffer, buffer);
        }
        /// <summary>
        /// When the edge has a zone, the side buffers are ignored and nearbuffer only picks which
        /// zone to use. A value above 0.5 asks for a point past the middle, so the opposite edge's
        /// zone is used. Only the given edge's zone is checked. If the opposite slot is null, the
        /// result is the empty point (0,0).
        /// </summary>
        public PointF getRandomLocation(int edge, double leftbuffer, double rightbuffer, double nearbuffer)
        {
            PointF pos = new PointF();
            // if edge has Zone, getRandomZoneLocation
            if (this.getZone(edge) != null)
            {
                if (nearbuffer > 0.5)
                { //use opposite edge zone
                    int oppEdge = Rollover(edge + 2);
                    pos = this.getRandomZoneLocation(oppEdge);
                }
                else
                { //use own edge zone
                    pos = this.getRandomZoneLocation(edge);
                }
            }
            //else pick random point along edge
            else
            {
                pos = this.getRandomLineLocation(edge, leftbuffer, rightbuffer, nearbuffer);
            }
            return pos;
        }
        /// <summary>
        /// The two neighbouring bounds give the span along the edge. The edge's own bound and the
        /// opposite bound give its depth. Each buffer is a fraction of the span to cut off.
        /// </summary>
        public PointF getRandomLineLocation(int edge, double leftbuffer, double rightbuffer, double nearbuffer)
        {
            int minleft = (int)_bounds[Rollover(edge + 1)];
            int minright = (int)_bounds[Rollover(edge - 1)];
            int minnear = (int)this._bounds[edge];
            int maxnear = (int)this._bounds[Rollover(edge + 2)];

            int alongLine;
            // Example with bounds L0 T0 R1000 B800 and edge Top: minleft is 1000 and minright is
            // 0, so the else branch runs. minleft becomes 1000 - 100 = 900. The second cut uses
            // the narrowed span, so minright becomes 0 + 90 = 90. alongLine is then 90 plus
            // Next(810), which is 90 to 899. The near line moves 800 × 0.1 = 80 down from the top.
            if (minleft < minright)
            {
                minright -= (int)((minright - minleft) * rightbuffer);
                minleft += (int)((minright - minleft) * leftbuffer);
                alongLine = minleft + Campaign.random.Next(minright - minleft);
            }
            else
            {
                minleft -= (int)((minleft - minright) * leftbuffer);
                minright += (int)((minleft - minright) * rightbuffer);
                alongLine = minright + Campaign.random.Next(minleft - minright);
            }
            if (minnear < maxnear)
            {
                minnear += (int)((maxnear - minnear) * nearbuffer);
            }
            else
            {
                minnear -= (int)((minnear - maxnear) * nearbuffer);
            }
            // Subtracting two draws of 0 to 249 jitters the depth by -249 to 249, more often near
            // 0 than at the extremes.
            int nearLine = minnear + (Campaign.random.Next(250) - Campaign.random.Next(250));
            float x;
            float y;
            // Left and Right edges run vertically, so the along-edge value becomes y and the depth
            // becomes x.
            if (edge == Left || edge == Right)
            {
                x = nearLine;
                y = alongLine;
            }
            else
            {
                x = alongLine;
                y = nearLine;
            }
            PointF pos = new PointF(x, y);
            return pos;
        }
        /// <summary>
        /// Get the random location within a zone.
        /// </summary>
        /// <param name="edge">0=Left, 1=Top, 2=Right, 3=Bottom</param>
        /// <returns>PointF of random location.
        /// will return empty PointF if no Zone exists at specified edge</returns>
        public PointF getRandomZoneLocation(int edge)
        {
            // Edge is not range-checked here, so a value outside the Zones array throws.
            if (Zones[edge] != null)
            {
                return this.getRandomZoneLocation(Zones[edge]);
            }
            else
            {
                return new PointF();
            }
        }
        /// <summary>
        /// Choose a random point within the specified zone.
        /// </summary>
        /// <param name="zone">Zone to pick location within</param>
        /// <returns>PointF of random location</returns>
        public PointF getRandomZoneLocation(Zone zone)
        {
            // Handles either corner order. Widths are truncated to int, and Next excludes the far
            // side. A zero width always returns the smaller corner's coordinate.
            float x;
            if (zone.X1 > zone.X2)
            {
                int width = (int)(zone.X1 - zone.X2);
                x = zone.X2 + Campaign.random.Next(width);
            }
            else
            {
                int width = (int)(zone.X2 - zone.X1);
                x = zone.X1 + Campaign.random.Next(width);
            }
            float y;
            if (zone.Y1 > zone.Y2)
            {
                int height = (int)(zone.Y1 - zone.Y2);
                y = zone.Y2 + Campaign.random.Next(height);
            }
            else
            {
                int height = (int)(zone.Y2 - zone.Y1);
                y = zone.Y1 + Campaign.random.Next(height);
            }
            PointF pos = new PointF(x, y);
            return pos;
        }
        /// <summary>
        /// The comparisons are strict, so a point lying exactly on a bound counts as outside.
        /// </summary>
        private bool inBounds(PointF Location)
        {
            if (_bounds[Left] < Location.X && Location.X < _bounds[Right] && _bounds[Top] < Location.Y && Location.Y < _bounds[Bottom])
            { return true; }
            else
            { return false; }
        }
        /// <summary>
        /// Each axis moves by the difference of two values from 0 to Radius-1, so a Radius of 100
        /// gives offsets of -99 to 99. Out-of-bounds points are retried up to 999999 times. If all
        /// tries fail, the last one is returned even though it is outside. A Radius of 0 makes the
        /// modulo throw DivideByZeroException.
        /// </summary>
        public PointF getRandomLocationNear(PointF Location, int Radius)
        {
            PointF pos = new PointF(Location.X, Location.Y);
            for (int i = 0; i < 999999; i++)
            {
                float x = Location.X + (Campaign.random.Next() % Radius - Campaign.random.Next() % Radius);
                float y = Location.Y + (Campaign.random.Next() % Radius - Campaign.random.Next() % Radius);
                pos = new PointF(x, y);
                if (inBounds(pos))
                { return pos; }
            }
            return pos;
        }



        /// <summary>
        /// Get a point somewhere along the middle of the specified edge
        /// </summary>
        /// <param name="edge">0=Left, 1=Top, 2=Right, 3=Bottom</param>
        /// <param name="offset">Distance away from edge to offset</param>
        /// <returns>a map coordinate</returns>
        public PointF getCenter(int edge, int offset)
        {
            // Same edge geometry as getRandomLineLocation, but with no randomness. Example with
            // bounds L0 T0 R1000 B800, edge Left and offset 200: the span runs 0 to 800, so
            // alongLine is 400. The near line moves from 0 toward the opposite edge, giving
            // (200,400).
            int minleft = (int)_bounds[Rollover(edge + 1)];
            int minright = (int)_bounds[Rollover(edge - 1)];
            int minnear = (int)this._bounds[edge];
            int maxnear = (int)this._bounds[Rollover(edge + 2)];

            int alongLine;
            if (minleft < minright)
            {
                alongLine = minleft + (minright - minleft) / 2; // center of edge
            }
            else
            {
                alongLine = minright + (minleft - minright) / 2; //center of edge
            }
            if (minnear < maxnear)
            {
                minnear += offset; // offset away from edge
            }
            else
            {
                minnear -= offset; //offset away from edge
            }
            int nearLine = minnear;
            float x;
            float y;
            if (edge == Left || edge == Right)
            {
                x = nearLine;
                y = alongLine;
            }
            else
            {
                x = alongLine;
                y = nearLine;
            }
            PointF pos = new PointF(x, y);
            return pos;
        }
#endregion

        //Region
        public bool inRegion(int region)
        {
            // Compares the number's text with each comma-separated part exactly, with no trimming.
            // A region of "1, 2" matches 1 but not 2. A null region matches nothing.
            if (this._region != null)
            {
                foreach (string part in _region.Split(','))
                {
                    if (part.Equals(region.ToString()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public List<string> PakFiles
        {
            get { return _pakfiles;}
            set { _pakfiles = value; }
        }
        public string MapFilename
        {
            get { return _mapfilename; }
            set { _mapfilename = value; }
        }
        public int Category
        {
            get { return _category; }
            set { _category = value; }
        }
        public int Season
        {
            get { return _season; }
            set { _season = value; }
        }
        public string Region
        {
            get { return _region; }
            set { _region = value; }
        }
        /// <summary>
        /// Starts as an empty list.
        /// </summary>
        public List<Point3D> Objectives
        {
            get { return _objectives; }
            set { _objectives = value; }
        }
        public Zone[] Zones
        {
            get { return _zones; }
            set { _zones = value; }
        }
        public string XmlFilename
        {
            get { return _xmlFilename; }
            set { _xmlFilename = value; }
        }
    }
}
