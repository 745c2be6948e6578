using System;
using System.Drawing;

namespace CampaignGenerator
{
    /// <summary>
    /// A point on a battle map with a height, used for objectives and waypoints. Transition marks a
    /// waypoint where units drive onto the map.
    /// </summary>
    [Serializable]
    public class Point3D
    {
        private float _x;
        private float _y;
        private float _z;
        private int _transition;

        public Point3D(PointF point)
        {
            _x = point.X;
            _y = point.Y;
        }

        public Point3D(float x, float y, float z)
        {
            _x = x;
            _y = y;
            _z = z;
        }

        public PointF ConvertToPointF()
        {
            return new PointF(_x, _y);
        }

        public static explicit operator PointF(Point3D point)
        {
            return point.ConvertToPointF();
        }

        public float X
        {
            get { return _x; }
            set { _x = value; }
        }

        public float Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public float Z
        {
            get { return _z; }
            set { _z = value; }
        }

        public int Transition
        {
            get { return _transition; }
            set { _transition = value; }
        }
    }
}
