using System;
using System.Collections.Generic;

namespace CampaignGenerator
{
    /// <summary>
    /// An operation as its template file describes it: a grid of maps with their owners and the
    /// units of both sides, offered for campaigns dated from Startdate to Enddate.
    /// </summary>
    [Serializable]
    public class OperationTemplate
    {
        private string _name;
        private string _xmlFilename;
        private DateTime _startdate;
        private DateTime _enddate;
        private int _rows;
        private int _cols;
        private List<MapThumbnail> _maps = new List<MapThumbnail>();
        private List<Unit> _units = new List<Unit>();

        /// <summary>
        /// Both dates count as inside the range.
        /// </summary>
        public bool IsAvailable(DateTime date)
        {
            return _startdate <= date && date <= _enddate;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string XmlFilename
        {
            get { return _xmlFilename; }
            set { _xmlFilename = value; }
        }

        public DateTime Startdate
        {
            get { return _startdate; }
            set { _startdate = value; }
        }

        public DateTime Enddate
        {
            get { return _enddate; }
            set { _enddate = value; }
        }

        public int Rows
        {
            get { return _rows; }
            set { _rows = value; }
        }

        public int Cols
        {
            get { return _cols; }
            set { _cols = value; }
        }

        public List<MapThumbnail> Maps
        {
            get { return _maps; }
            set { _maps = value; }
        }

        public List<Unit> Units
        {
            get { return _units; }
            set { _units = value; }
        }
    }
}
