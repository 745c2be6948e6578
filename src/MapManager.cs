using System;
using System.Collections.Generic;

namespace CampaignGenerator
{
    /// <summary>
    /// Holds every known map and the names behind the map numbers. Region and Season are those of
    /// the battle being made; the unit type filters read them.
    /// </summary>
    public class MapManager
    {
        private string _mapfile;
        private string _gamefolder;
        private List<string> _resourcepaths;
        private List<Map> _maps = new List<Map>();
        private int _region;
        private int _season;

        /// <summary>
        /// Category 1 and 2 are Map.Invasion and Map.Entrenchment.
        /// </summary>
        private string[] _categories = { "", "Invasion", "Entrenchment", "Town" };
        /// <summary>
        /// Region 3 is the desert.
        /// </summary>
        private string[] _regions = { "", "Western Europe", "Eastern Europe", "North Africa", "Pacific" };
        /// <summary>
        /// Season 1 is winter.
        /// </summary>
        private string[] _seasons = { "", "Winter", "Spring", "Summer", "Autumn" };

        public MapManager(string mapfile, string gamefolder, List<string> resourcepaths)
        {
            _mapfile = mapfile;
            _gamefolder = gamefolder;
            _resourcepaths = resourcepaths;
        }

        public void LoadMaps(string xmlfile)
        {
            FileHandlerXML reader = new FileHandlerXML(xmlfile);
            reader.ReadXML();
            foreach (Map map in reader.GetMaps(_mapfile, _gamefolder, _resourcepaths))
            {
                map.XmlFilename = xmlfile;
                AddMap(map);
            }
        }

        public void AddMap(Map map)
        {
            _maps.Add(map);
        }

        /// <summary>
        /// Returns null when no map has that file name.
        /// </summary>
        public Map getMap(string filename)
        {
            foreach (Map map in _maps)
            {
                if (map.MapFilename.Equals(filename))
                {
                    return map;
                }
            }
            return null;
        }

        /// <summary>
        /// Regions holds comma-separated region numbers such as "1,3", as Map.inRegion reads them.
        /// </summary>
        public bool inRegion(int region, string regions)
        {
            foreach (string part in regions.Split(','))
            {
                if (part.Equals(region.ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        public List<Map> Maps
        {
            get { return _maps; }
        }

        public string[] Categories
        {
            get { return _categories; }
        }

        public string[] Regions
        {
            get { return _regions; }
        }

        public string[] Seasons
        {
            get { return _seasons; }
        }

        public int Region
        {
            get { return _region; }
            set { _region = value; }
        }

        public int Season
        {
            get { return _season; }
            set { _season = value; }
        }
    }
}
