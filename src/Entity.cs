/*
 * Represents one Human or Entity object of a generated mission and renders it as text blocks for
 * the mission file. A caller builds it with a type name, a hex id, a player and an MID, sets
 * optional parts through the properties, then asks for getDefinition or getAircraftDefinition for
 * the object block, getLink for the seat link of a child and getInventory for its stores. Hex is
 * the id all these blocks share, so UpdateId must follow any change of Hex while an inventory is
 * set. Shield state and aircraft altitude draw from Campaign.random, so repeated calls can give
 * different text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CampaignGenerator
{
    public class Entity
    {
        // private data
        private bool _human;
        private string _type;
        /// <summary>
        /// Id written by getHex as at least four lowercase hex digits, so 34 prints as 0x0022 and
        /// 0x12345 prints all five digits.
        /// </summary>
        private int _hex = 0x8000;        
        private PointF _position;
        private float _turn;
        private Player _player;
        private int _mid;
        /// <summary>
        /// Minus one marks "no fuel data"; getDefinition writes the Chassis FuelBag block only when
        /// this differs from exactly -1.
        /// </summary>
        private float _fuelbag = -1.0F;
        private string _nameid;
        private Squad _squad;
        private Squad _crew;
        private Entity _parent;
        private string _seat;
        /// <summary>
        /// A null in this or the texture, skeleton and armor fields below makes the output methods
        /// leave the matching block out.
        /// </summary>
        private string _inventory = null;
        private string _skeleton = null;
        private string _texmoddir = null;
        private string _texmodnum = null;
        private string _armor = null;
        /// <summary>
        /// Minus one means no Extender blocks for detail and enumerator; any other number writes
        /// both.
        /// </summary>
        private int _enumerator = -1;
        /// <summary>
        /// One picks shield on or off at random per getDefinition call, -1 forces off, -2 forces
        /// on, any other value writes no shield block.
        /// </summary>
        private int _shield = 0;
        private bool _reserve = false;
        private bool _offmapstart = false;

        // constructors

        [Obsolete("should not generate location during instatiation")]
        public Entity(bool human, string Type, int Hex, PointF Position, float Turn, Player player, int Mid, Squad squad)
        {
            _human = human;
            _type = Type;
            _hex = Hex;
            _position = Position;
            _turn = Turn;
            _player = player;
            _mid = Mid;
            _squad = squad;
        }

        // for Zeppelins & Blimps, no location for hex in ENTITY (only in LINK), so no random location ... avoid in future if possible
        public Entity(bool human, string Type, int Hex, Player player, int Mid, Squad squad)
        {
            // Position and Turn stay at (0,0) and 0 here, yet getDefinition still writes them for
            // an entity without a parent, so set them through the properties before output.
            _human = human;
            _type = Type;
            _hex = Hex;
            _player = player;
            _mid = Mid;
            _squad = squad;
        }

        [Obsolete("should not generate location during instatiation")]
        public Entity(bool human, string Type, int Hex, PointF Position, float Turn, Player player, int Mid)
        {
            _human = human;
            _type = Type;
            _hex = Hex;
            _position = Position;
            _turn = Turn;
            _player = player;
            _mid = Mid;
        }

        // gunners, no location for hex in ENTITY (only in LINK), so no random location ... avoid in future if possible
        public Entity(string Type, int Hex, Player player, int Mid, Entity Parent, string Seat)
        {
            // The gunner form always marks the entity human and records parent and seat, so
            // getDefinition skips Position and xform and getLink produces the seat link instead.
            _human = true;
            _type = Type;
            _hex = Hex;
            _player = player;
            _mid = Mid;
            _parent = Parent;
            _seat = Seat;
        }

        // ground armor, no location for hex in ENTITY (only in LINK), so no random location ... avoid in future if possible
        public Entity(bool human, string Type, int Hex, Player player, int Mid)
        {
            _human = human;
            _type = Type;
            _hex = Hex;
            _player = player;
            _mid = Mid;
        }
        // methods

        public static string getHex(int hex)
        {
            // Same formatting as getHexString but for any id, used for the parent in getLink.
            return "0x" + String.Format("{0:x4}", hex);
        }

        public string getHexString()
        {
            return "0x" + String.Format("{0:x4}", _hex);
        }

        private string getPosition()
        {
            return "{Position " + Local.FloatToString(_position.X) + " " + Local.FloatToString(_position.Y) + "}";
        }

        private string getAirbornePosition(int altitude)
        {
            // The height coordinate is altitude times 20, while the Chassis block gets the raw
            // altitude: altitude 25 gives a Z of 500 and {Altitude 25}.
            return "{Position " + Local.FloatToString(_position.X) + " " + Local.FloatToString(_position.Y) + " " + Convert.ToString(altitude * 20) + "}";
        }

        private string getTurn()
        {
            return "{xform zl " + Local.FloatToString(_turn) + "}";
        }

        private string getTexMod()
        {
            // Directory and number together give a nested pair, a number alone a single string; a
            // directory without a number writes nothing.
            if (_texmoddir != null && _texmodnum != null)
                return "\t\t{TexMod\n\t\t\t{\"" + _texmoddir + "\" \"" + _texmodnum + "\"}\n\t\t}\n";
            else if (_texmodnum != null)
                return "\t\t{TexMod \"" + _texmodnum + "\"}\n";
            else
                return "";
        }

        private string getExtender()
        {
            string result = "";
            if (_enumerator != -1)
            {
                result += "\t\t{Extender \"detail\"\n\t\t\t{random 0}\n\t\t}\n";
                result += "\t\t{Extender \"enumerator\"\n\t\t\t{number " + _enumerator + "}\n\t\t}\n";
            }
            if (_shield == 1)
            {
                // Next(2) returns 0 or 1, so shield mode 1 is on about half the time.
                int num = Campaign.random.Next(2);
                if(num > 0)
                    result += "\t\t{Extender \"shield\"\n\t\t\t{on}\n\t\t}\n";
                else
                    result += "\t\t{Extender \"shield\"\n\t\t\t{off}\n\t\t}\n"; 
            }
            else if (_shield == -1)
                result += "\t\t{Extender \"shield\"\n\t\t\t{off}\n\t\t}\n";
            else if (_shield == -2)
                result += "\t\t{Extender \"shield\"\n\t\t\t{on}\n\t\t}\n";
            return result;
        }

        public string getDefinition()
        {
            string result = null;
            if (_human == true)
                result = "\t{Human \"" + _type + "\" " + getHex(_hex) + "\n";
            else
                result = "\t{Entity \"" + _type + "\" " + getHex(_hex) + "\n";
            // A child entity gets no Position or xform; its placement comes from the Link block
            // that getLink writes.
            if (_parent == null)
            {
                result += "\t\t" + getPosition() + "\n";
                result += "\t\t" + getTurn() + "\n";
            }
            result += getTexMod();
            if (_skeleton != null)
            {
                result += "\t\t{Skeleton\n";
                // An empty skeleton string still writes an empty Skeleton block, whereas null
                // writes none.
                if (!_skeleton.Equals(""))
                    result += "\t\t\t" + _skeleton + "\n";
                result += "\t\t}\n";
            }
            if (_armor != null)
                result += "\t\t" + _armor + "\n";
            result += getExtender();
            // _player must be set here; it is dereferenced for the Player line and for the log
            // check below.
            result += "\t\t{Player " + _player.Number + "}\n";
            result += "\t\t{MID " + _mid + "}\n";
            if (_fuelbag != -1.0F)
            {
                result += "\t\t{Chassis\n";
                result += "\t\t\t{FuelBag\n";
                result += "\t\t\t\t{Remain " + Local.FloatToString(_fuelbag) + "}\n";
                result += "\t\t\t}\n";
                result += "\t\t}\n";
            }
            if (_nameid != null)
                result += "\t\t{NameId " + _nameid + "}\n";
            result += "\t}";
            // debug
            if (_player.Number == 1)
                Logger.WriteToLog("Adding player entity to mission: " + _type + " hex: " + getHex(_hex) + " MID: " + _mid);
            return result;
        }

        public string getAircraftDefinition(string tag)
        {
            string result = null;
            // Altitude falls in 20..39, so the Z coordinate ranges over 400..780 and both values
            // come from the same draw.
            int altitude = 20 + Campaign.random.Next(20);
            result = "\t{Entity \"" + _type + "\" " + getHex(_hex) + "\n";
            result += "\t\t" + getAirbornePosition(altitude) + "\n";
            result += "\t\t" + getTurn() + "\n";
            result += "\t\t{SpawnedInFog}\n";
            result += "\t\t{Constrain none}\n";
            result += "\t\t{DisableObstacles}\n";
            result += "\t\t{Player " + _player.Number + "}\n";
            result += "\t\t{MID " + _mid + "}\n";
            result += "\t\t{Chassis \"airborne\"\n";
            result += "\t\t\t{AirborneMode 1}\n";
            result += "\t\t\t{Altitude " + altitude + "}\n";
            result += "\t\t}\n";
            result += "\t\t{ChassisManager\n";
            result += "\t\t\t{Current \"airborne\"}\n";
            result += "\t\t}\n";
            result += "\t}\n";
            // The Tags line follows the closed entity block and marks the same hex as hidden under
            // the given tag.
            result += "\t{Tags \"" + tag + "\" \"hidden\" " + getHex(_hex) + "}";
            return result;
        }

        public string getLink()
        {
            if (_parent!= null)
            {
                // With hex 0x0023, parent hex 0x0022 and seat "s" this gives {Link 0x0023 {0x0022
                // "s"}}; entities without a parent yield null.
                return "\t{Link " + getHex(_hex) + " {" + getHex(_parent.Hex) + " \"" + _seat + "\"}}";
            }
            return null;
        }

        public void UpdateId()
        {
            // Keeps the id inside stored inventory text in step with _hex after Hex changes.
            if (_inventory != null)
                _inventory = replaceHex(_inventory, _hex);
        }

        private string replaceHex(string data, int hex)
        {
            // inventory item is starting at {Inventory 0x0022 {box <element passed to do function > ...
            // we need to locate it and replace it with new one
            int index = data.IndexOf("0x");
            string hex1 = data.Substring(index, 6);
            string hex2 = "0x" + String.Format("{0:x4}", hex);
            // Replace swaps every occurrence of the old id text, not only the first: "{Inventory
            // 0x0022 {box ...}}" with hex 0x31 becomes "{Inventory 0x0031 {box ...}}".
            return data.Replace(hex1, hex2);
        }

        public string getInventory()
        {
            // Text already holding an Inventory header is returned as stored, keeping its own hex;
            // other text is treated as box contents and wrapped under this entity's hex.
            if (_inventory != null && _inventory.IndexOf("{Inventory ") > -1)
                return _inventory;
            else if(_inventory != null && _inventory.IndexOf("{Inventory ") == -1)
                return "\t{Inventory " + getHex(_hex) + "\n\t\t{box\n\t\t\t" + _inventory + "\n\t\t}\n\t}";
            return null;
        }

        public string getClearInventory()
        {
            // Writes an Inventory block whose box holds only {clear}, independent of the stored
            // inventory.
            return "\t{Inventory " + getHex(_hex) + "\n\t\t{box\n\t\t\t{clear}\n\t\t}\n\t}";
        }


        // property internal implementation

        public string Inventory
        {
            get { return _inventory; }
            set { _inventory = value; }
        }

        public string Skeleton
        {
            get { return _skeleton; }
            set { _skeleton = value; }
        }

        public bool Human
        {
            get { return _human; }
            set { _human = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Setting Hex alone leaves the id inside Inventory unchanged; UpdateId rewrites it.
        /// </summary>
        public int Hex
        {
            get { return _hex; }
            set { _hex = value; }
        }

        public PointF Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public float Turn
        {
            get { return _turn; }
            set { _turn = value; }
        }

        public Player player
        {
            get { return _player; }
            set { _player = value; }
        }

        public int MID
        {
            get { return _mid; }
            set { _mid = value; }
        }

        public float FuelBag
        {
            get { return _fuelbag; }
            set { _fuelbag = value; }
        }

        public string NameId
        {
            get { return _nameid; }
            set { _nameid = value; }
        }

        public Squad squad
        {
            get { return _squad; }
            set { _squad = value; }
        }

        public Squad Crew
        {
            get { return _crew; }
            set { _crew = value; }
        }

        public Entity Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public string Seat
        {
            get { return _seat; }
            set { _seat = value; }
        }

        public string TexModDir
        {
            get { return _texmoddir; }
            set { _texmoddir = value; }
        }

        public string TexModNum
        {
            get { return _texmodnum; }
            set { _texmodnum = value; }
        }

        public string Armor
        {
            get { return _armor; }
            set { _armor = value; }
        }

        public int Enumerator
        {
            get { return _enumerator; }
            set { _enumerator = value; }
        }

        public int Shield
        {
            get { return _shield; }
            set { _shield = value; }
        }

        public bool Reserve
        {
            get { return _reserve; }
            set { _reserve = value; }
        }
        public bool Offmapstart
        {
            get { return _offmapstart; }
            set { _offmapstart = value; }
        }
    }
}
