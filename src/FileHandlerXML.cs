/*
 * Loads, queries and saves XML files through one in-memory XmlDocument that is tied to a single
 * file name. The readers (ReadXML, then GetInnerText, GetNations, GetEntityTypes, GetMaps or
 * GetOperationTemplate) turn that document into program objects. The writers either rebuild the
 * document from an empty root (WriteRoot, then WriteMap or WriteOperationTemplate) or edit a
 * loaded one (UpdateMap) before WriteXML saves it. The two-argument WriteXML works on its own copy
 * of the file and leaves the in-memory document untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace CampaignGenerator
{
    // FileHandlerXML
    //
    // Reads and writes the program's XML files: settings, nations, unit types, maps and
    // operation templates.
    //
    public class FileHandlerXML
    {
        /// <summary>
        /// Fixed at construction; every load and every save uses this path.
        /// </summary>
        private string _filename;
        /// <summary>
        /// Starts empty, so the queries return null or empty lists until ReadXML loads a file.
        /// </summary>
        private XmlDocument _document = new XmlDocument();

        public FileHandlerXML(string filename)
        {
            _filename = filename;
        }

        /// <summary>
        /// Loads the file; a missing file leaves the document empty.
        /// </summary>
        public void ReadXML()
        {
            if (File.Exists(_filename))
            {
                _document.Load(_filename);
            }
            else
            {
                Logger.WriteToLog("File not found: " + _filename);
            }
        }

        /// <summary>
        /// Returns null when no node matches.
        /// </summary>
        public string GetInnerText(string xpath)
        {
            // On an empty document this finds nothing, so a missing settings file reads as null
            // values rather than throwing.
            XmlNode node = _document.SelectSingleNode(xpath);
            if (node == null)
            {
                return null;
            }
            return node.InnerText;
        }

        public List<string> GetChildNodesText(string xpath)
        {
            List<string> list = new List<string>();
            // Each matching node gives its whole InnerText, in document order; no match gives an
            // empty list.
            foreach (XmlNode node in _document.SelectNodes(xpath))
            {
                list.Add(node.InnerText);
            }
            return list;
        }

        public void GetNations(List<Nation> nations)
        {
            foreach (XmlNode node in _document.SelectNodes("/nations/nation"))
            {
                // The id, name, color and icon children are required, since indexing a missing
                // child gives null and InnerText then throws.
                Nation nation = new Nation(Convert.ToInt32(node["id"].InnerText), node["name"].InnerText);
                // FromHtml takes the colour as HTML text, either a hex value such as #FF0000 or a
                // named colour.
                nation.Color = ColorTranslator.FromHtml(node["color"].InnerText);
                nation.Icon = node["icon"].InnerText;
                nation.Theatres = new List<Theatre>();
                foreach (XmlNode theatreNode in node.SelectNodes("theatres/theatre"))
                {
                    Theatre theatre = new Theatre();
                    theatre.Name = theatreNode["name"].InnerText;
                    theatre.Region = Convert.ToInt32(theatreNode["region"].InnerText);
                    theatre.Invasionallowed = Convert.ToBoolean(theatreNode["invasionallowed"].InnerText);
                    theatre.MassedArmoredAttackAllowed = Convert.ToBoolean(theatreNode["massedarmoredattackallowed"].InnerText);
                    theatre.MassedAerialAttackAllowed = Convert.ToBoolean(theatreNode["massedaerialattackallowed"].InnerText);
                    theatre.StartingPointBonus = Convert.ToBoolean(theatreNode["startingpointbonus"].InnerText);
                    // Dates are parsed with the invariant culture, so the same file reads alike on
                    // machines with different regional settings.
                    theatre.Startdate = ReadDate(theatreNode["startdate"].InnerText);
                    theatre.Enddate = ReadDate(theatreNode["enddate"].InnerText);
                    XmlNodeList allies = theatreNode.SelectNodes("allies/ally");
                    // The array is sized from the ally elements actually present, so a theatre
                    // with no allies gets an empty array rather than null.
                    theatre.Allies = new int[allies.Count];
                    for (int i = 0; i < allies.Count; i++)
                    {
                        theatre.Allies[i] = Convert.ToInt32(allies[i].InnerText);
                    }
                    nation.Theatres.Add(theatre);
                }
                nations.Add(nation);
            }
        }

        /// <summary>
        /// Each child element of a type node sets the EntityType field of the same name; the
        /// members element holds one member element per squad member.
        /// </summary>
        public List<EntityType> GetEntityTypes(string xpath)
        {
            List<EntityType> types = new List<EntityType>();
            foreach (XmlNode node in _document.SelectNodes(xpath))
            {
                EntityType entitytype = new EntityType();
                foreach (XmlNode child in node.ChildNodes)
                {
                    // The element name must match a public field name exactly, including case;
                    // elements that match no field are skipped.
                    FieldInfo field = typeof(EntityType).GetField(child.Name);
                    if (field == null)
                    {
                        continue;
                    }
                    // The field's declared type picks the conversion: int, DateTime or list of
                    // strings, and any other type gets the raw text.
                    if (field.FieldType == typeof(int))
                    {
                        field.SetValue(entitytype, Convert.ToInt32(child.InnerText));
                    }
                    else if (field.FieldType == typeof(DateTime))
                    {
                        field.SetValue(entitytype, ReadDate(child.InnerText));
                    }
                    else if (field.FieldType == typeof(List<string>))
                    {
                        foreach (XmlNode member in child.ChildNodes)
                        {
                            // Children of any list-typed element go into members, which has to
                            // exist already on a new EntityType because nothing here creates it.
                            entitytype.members.Add(member.InnerText);
                        }
                    }
                    else
                    {
                        field.SetValue(entitytype, child.InnerText);
                    }
                }
                types.Add(entitytype);
            }
            return types;
        }

        /// <summary>
        /// Reads every map entry of a maps file. Each Map is built on mapfile, the mission folder's
        /// map, so that CopyMap copies the map's files into the mission folder.
        /// </summary>
        public List<Map> GetMaps(string mapfile, string gamefolder, List<string> pakfiles)
        {
            List<Map> maps = new List<Map>();
            foreach (XmlNode node in _document.SelectNodes("/maps/map"))
            {
                // Every Map gets the same mission map file, game folder and pak list; only the
                // values below come from its entry.
                Map map = new Map(mapfile, gamefolder, pakfiles);
                map.MapFilename = node["filename"].InnerText;
                // Bounds and edges are four numbers separated by single spaces, as CreateMapNode
                // writes them; for example "0 0 100 100" sets indices 0 to 3, and fewer than four
                // parts throws.
                string[] bounds = node["bounds"].InnerText.Split(' ');
                string[] edges = node["edges"].InnerText.Split(' ');
                for (int i = 0; i < 4; i++)
                {
                    map.setBound(i, Local.StringToFloat(bounds[i]));
                    map.setEdge(i, Local.StringToFloat(edges[i]));
                }
                map.Category = Convert.ToInt32(node["category"].InnerText);
                map.Season = Convert.ToInt32(node["season"].InnerText);
                if (node["region"] != null)
                {
                    // Region is optional, so the field keeps its default when the element is
                    // absent.
                    map.Region = node["region"].InnerText;
                }
                // A map without zones has none at all (Zones null), as the map editor expects.
                if (node.SelectNodes("zone").Count == 0)
                {
                    // When Zones is null the zone loop below has no zone elements to visit, so it
                    // never indexes the null array.
                    map.Zones = null;
                }
                foreach (XmlNode zoneNode in node.SelectNodes("zone"))
                {
                    Zone zone = new Zone(zoneNode.InnerText);
                    zone.Type = Convert.ToInt32(zoneNode.Attributes["type"].Value);
                    // The edge attribute is the array index, 0 to 3, matching the i that
                    // CreateMapNode writes for each non-null zone.
                    map.Zones[Convert.ToInt32(zoneNode.Attributes["edge"].Value)] = zone;
                }
                foreach (XmlNode objectiveNode in node.SelectNodes("objective"))
                {
                    string[] point = objectiveNode.InnerText.Split(' ');
                    // Each objective is three space-separated coordinates, x y z.
                    map.Objectives.Add(new Point3D(Local.StringToFloat(point[0]), Local.StringToFloat(point[1]), Local.StringToFloat(point[2])));
                }
                maps.Add(map);
            }
            return maps;
        }

        /// <summary>
        /// Reads an operation template file: one map element per grid cell and one unit element
        /// per unit, each placed by its x (column) and y (row).
        /// </summary>
        public OperationTemplate GetOperationTemplate()
        {
            OperationTemplate template = new OperationTemplate();
            // This needs a loaded file; on an empty document DocumentElement is null and the next
            // lines throw.
            XmlNode root = _document.DocumentElement;
            template.XmlFilename = _filename;
            template.Name = root["name"].InnerText;
            template.Startdate = ReadDate(root["startdate"].InnerText);
            template.Enddate = ReadDate(root["enddate"].InnerText);
            template.Rows = Convert.ToInt32(root["rows"].InnerText);
            template.Cols = Convert.ToInt32(root["cols"].InnerText);
            foreach (XmlNode node in root.SelectNodes("map"))
            {
                // Position comes from the x and y attributes; rotate and owner are required
                // integer attributes.
                MapThumbnail map = new MapThumbnail(node.InnerText, ReadPosition(node),
                    Convert.ToInt32(node.Attributes["rotate"].Value), Convert.ToInt32(node.Attributes["owner"].Value));
                // Boolean attributes read back the True and False text that bool.ToString writes
                // in WriteOperationTemplate.
                map.Supply = Convert.ToBoolean(node.Attributes["supply"].Value);
                map.Victorypoints = Convert.ToInt32(node.Attributes["victorypoints"].Value);
                map.Sea = Convert.ToBoolean(node.Attributes["sea"].Value);
                map.Label = node.Attributes["label"].Value;
                template.Maps.Add(map);
            }
            foreach (XmlNode node in root.SelectNodes("unit"))
            {
                template.Units.Add(new Unit(node.InnerText, Convert.ToInt32(node.Attributes["owner"].Value),
                    Convert.ToBoolean(node.Attributes["player"].Value), node.Attributes["overlay"].Value, ReadPosition(node)));
            }
            return template;
        }

        public void WriteOperationTemplate(OperationTemplate template)
        {
            // The document is rebuilt from scratch, so whatever was loaded before is discarded and
            // the save replaces the whole file.
            WriteRoot("operation");
            XmlElement root = _document.DocumentElement;
            AddElement(root, "name", template.Name);
            // Dates use the yyyy-MM-dd form, which ReadDate parses back with the invariant
            // culture.
            AddElement(root, "startdate", template.Startdate.ToString("yyyy-MM-dd"));
            AddElement(root, "enddate", template.Enddate.ToString("yyyy-MM-dd"));
            AddElement(root, "rows", template.Rows.ToString());
            AddElement(root, "cols", template.Cols.ToString());
            foreach (MapThumbnail map in template.Maps)
            {
                // The element text holds the map file name, and its placement and flags go in
                // attributes, which is the layout GetOperationTemplate reads.
                XmlElement node = AddElement(root, "map", map.MapFilename);
                WritePosition(node, map.Position);
                node.SetAttribute("rotate", map.Rotate.ToString());
                node.SetAttribute("owner", map.Owner.ToString());
                node.SetAttribute("supply", map.Supply.ToString());
                node.SetAttribute("victorypoints", map.Victorypoints.ToString());
                node.SetAttribute("sea", map.Sea.ToString());
                node.SetAttribute("label", map.Label);
            }
            foreach (Unit unit in template.Units)
            {
                XmlElement node = AddElement(root, "unit", unit.Name);
                WritePosition(node, unit.Position);
                node.SetAttribute("owner", unit.Owner.ToString());
                node.SetAttribute("player", unit.Player.ToString());
                node.SetAttribute("overlay", unit.Overlay);
            }
            WriteXML();
        }

        private static Point ReadPosition(XmlNode node)
        {
            // Both x and y attributes are required; x is the column and y the row.
            return new Point(Convert.ToInt32(node.Attributes["x"].Value), Convert.ToInt32(node.Attributes["y"].Value));
        }

        private static void WritePosition(XmlElement node, Point position)
        {
            node.SetAttribute("x", position.X.ToString());
            node.SetAttribute("y", position.Y.ToString());
        }

        /// <summary>
        /// Changes the node at xpath in the file on disk, creating it if needed, and keeps the rest
        /// of the file as it is.
        /// </summary>
        public void WriteXML(string xpath, string value)
        {
            // A separate document is loaded so the edit touches only the file on disk; a missing
            // file starts a new document.
            XmlDocument document = new XmlDocument();
            if (File.Exists(_filename))
            {
                document.Load(_filename);
            }
            XmlNode node = document;
            // Each segment of the path names one child step. For "root/item" the loop finds or
            // creates root under the document, then item under root. When the file already has a
            // root element, the first segment must name it, because a document holds only one
            // root.
            foreach (string name in xpath.Split('/'))
            {
                XmlNode child = node.SelectSingleNode(name);
                if (child == null)
                {
                    child = node.AppendChild(document.CreateElement(name));
                }
                node = child;
            }
            // Setting InnerText replaces any children the final node had with this text.
            node.InnerText = value;
            document.Save(_filename);
        }

        /// <summary>
        /// Saves the document that was read or built here.
        /// </summary>
        public void WriteXML()
        {
            // This writes to the same path that was read, overwriting the file.
            _document.Save(_filename);
        }

        public void WriteRoot(string name)
        {
            // The old document is replaced, so the elements added after this belong to a document
            // with this single root.
            _document = new XmlDocument();
            _document.AppendChild(_document.CreateElement(name));
        }

        public void WriteMap(Map map)
        {
            // This requires a root element, made by WriteRoot or loaded by ReadXML; nothing is
            // saved until WriteXML runs.
            _document.DocumentElement.AppendChild(CreateMapNode(map));
        }

        /// <summary>
        /// Replaces the entry with the map's file name; false when the file has none.
        /// </summary>
        public bool UpdateMap(Map map)
        {
            foreach (XmlNode node in _document.SelectNodes("/maps/map"))
            {
                // The file name comparison is exact and case-sensitive, and only the first
                // matching entry is replaced.
                if (node["filename"].InnerText.Equals(map.MapFilename))
                {
                    // The new node takes the old one's place, so entry order is kept; the change
                    // stays in memory until WriteXML.
                    _document.DocumentElement.ReplaceChild(CreateMapNode(map), node);
                    return true;
                }
            }
            return false;
        }

        private XmlElement CreateMapNode(Map map)
        {
            XmlElement node = _document.CreateElement("map");
            // Concatenating onto a null string treats it as empty, so after four passes bounds
            // holds four numbers, each followed by a space, and TrimEnd later removes the last
            // space.
            string bounds = null;
            string edges = null;
            for (int i = 0; i < 4; i++)
            {
                bounds += Local.FloatToString(map.getBound(i)) + " ";
                edges += Local.FloatToString(map.getEdge(i)) + " ";
            }
            AddElement(node, "filename", map.MapFilename);
            AddElement(node, "bounds", bounds.TrimEnd());
            AddElement(node, "edges", edges.TrimEnd());
            AddElement(node, "category", map.Category.ToString());
            AddElement(node, "season", map.Season.ToString());
            if (map.Region != null)
            {
                AddElement(node, "region", map.Region);
            }
            // Only edges that have a zone are written, each tagged with its edge index, so a map
            // with no zones writes no zone elements and reads back with Zones null.
            for (int i = 0; i < 4; i++)
            {
                Zone zone = map.getZone(i);
                if (zone != null)
                {
                    XmlElement zoneNode = AddElement(node, "zone", zone.ToString());
                    zoneNode.SetAttribute("edge", i.ToString());
                    zoneNode.SetAttribute("type", zone.Type.ToString());
                }
            }
            foreach (Point3D objective in map.Objectives)
            {
                AddElement(node, "objective", Local.FloatToString(objective.X) + " " + Local.FloatToString(objective.Y) + " " + Local.FloatToString(objective.Z));
            }
            return node;
        }

        private XmlElement AddElement(XmlNode parent, string name, string text)
        {
            // Elements are created by _document, so parent must belong to _document as well, or
            // AppendChild throws.
            XmlElement element = _document.CreateElement(name);
            // InnerText escapes markup characters, so names containing < or & are stored safely as
            // text.
            element.InnerText = text;
            parent.AppendChild(element);
            return element;
        }

        private static DateTime ReadDate(string text)
        {
            // Accepts any form that DateTime.Parse understands under the invariant culture,
            // including the yyyy-MM-dd text written above.
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
