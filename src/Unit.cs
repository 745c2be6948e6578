using System;
using System.Drawing;

namespace CampaignGenerator
{
    /// <summary>
    /// A unit on the operation map. Position is the map it stands on or moves to this turn, Origin
    /// the map it started the turn on, or attacks from after a march. Owner 0 is the player's side
    /// and 1 the computer's; Player marks the player's own unit, which fights the battles.
    /// </summary>
    [Serializable]
    public class Unit
    {
        private string _name;
        private int _owner;
        private bool _player;
        private string _overlay;
        private Point _position;
        private Point _origin;
        [NonSerialized]
        private bool _selected;
        [NonSerialized]
        private Image _unitimage;
        [NonSerialized]
        private Image _arrowimage;

        public Unit(string name, int owner, bool player, string overlay, Point position)
        {
            _name = name;
            _owner = owner;
            _player = player;
            _overlay = overlay;
            _position = position;
            _origin = position;
        }

        public MapThumbnail getCurrentMap(Operation operation)
        {
            return operation.getMapThumbnail(operation.getMapIndexByPosition(_position));
        }

        public MapThumbnail getMapOfOrigin(Operation operation)
        {
            return operation.getMapThumbnail(operation.getMapIndexByPosition(_origin));
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        public bool Player
        {
            get { return _player; }
            set { _player = value; }
        }

        public string Overlay
        {
            get { return _overlay; }
            set { _overlay = value; }
        }

        public Point Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public Point Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        /// <summary>
        /// True while the unit stays where it started the turn.
        /// </summary>
        public bool IsHalted
        {
            get { return _position == _origin; }
        }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public Image Unitimage
        {
            get { return _unitimage; }
            set { _unitimage = value; }
        }

        public Image Arrowimage
        {
            get { return _arrowimage; }
            set { _arrowimage = value; }
        }
    }
}
