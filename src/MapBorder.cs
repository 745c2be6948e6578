using System.Collections.Generic;

namespace CampaignGenerator
{
    /// <summary>
    /// The border between two neighbouring maps of an operation, or the move of a unit from the
    /// first map to the second.
    /// </summary>
    public class MapBorder
    {
        private MapThumbnail _first;
        private MapThumbnail _second;

        public MapBorder(MapThumbnail first, MapThumbnail second)
        {
            _first = first;
            _second = second;
        }

        /// <summary>
        /// The map of that owner; the first map when both or neither belong to it.
        /// </summary>
        public MapThumbnail getOwnerSide(int owner)
        {
            if (_first.Owner != owner && _second.Owner == owner)
            {
                return _second;
            }
            return _first;
        }

        public MapThumbnail getOppositeSide(int owner)
        {
            if (getOwnerSide(owner) == _first)
            {
                return _second;
            }
            return _first;
        }

        /// <summary>
        /// Finds a border between the same two maps, in either order.
        /// </summary>
        public static MapBorder FindMapBorder(List<MapBorder> borders, MapBorder border)
        {
            foreach (MapBorder other in borders)
            {
                if ((other._first == border._first && other._second == border._second) ||
                    (other._first == border._second && other._second == border._first))
                {
                    return other;
                }
            }
            return null;
        }
    }
}
