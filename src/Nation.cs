/*
 * Describes a playing nation by id, name, colour, icon and its list of theatres, and looks up
 * theatres by name or by region and time. _theatres starts null, so both lookups need Theatres
 * assigned first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CampaignGenerator
{
    public class Nation
    {
        public Nation()
        {
        }

        /// <summary>
        /// Exact, case-sensitive match on Name; the first match wins, and null means none was
        /// found.
        /// </summary>
        public Theatre getTheatreByName(string name)
        {
            foreach (Theatre theatre in _theatres)
            {
                if (theatre.Name.Equals(name))
                {
                    return theatre;
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps theatres in the same region that end after campaignDate and whose period overlaps
        /// the given theatre's, with strict comparisons throughout. Example: given days 10 to 40
        /// and campaign day 20, a theatre spanning days 30 to 60 matches, but one spanning days 40
        /// to 60 does not. The given theatre is included itself when it is in the list and ends
        /// after campaignDate.
        /// </summary>
        public List<Theatre> getMatchingTheatreByRegion(Theatre theatre, DateTime campaignDate)
        {
            List<Theatre> matchingTheatres = new List<Theatre>();
            foreach (Theatre th in _theatres)
            {
                if (th.Region == theatre.Region) // same region
                {
                    if (th.Enddate.CompareTo(campaignDate) > 0) // is still ok in time
                    {
                        bool overlapsstart = th.Startdate.CompareTo(theatre.Enddate) < 0;
                        bool overlapsend = th.Enddate.CompareTo(theatre.Startdate) > 0;
                        if (overlapsstart && overlapsend) // has to overlap
                        {
                            matchingTheatres.Add(th);
                        }
                    }
                }
            }
            return matchingTheatres;
        }

        public Nation(int id, string name)
        {
            _id = id;
            _name = name;
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }
  
        public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public List<Theatre> Theatres
        {
            get { return _theatres; }
            set { _theatres = value; }
        }

        private int _id;
        private string _name;
        private Color _color;
        private string _icon;
        private List<Theatre> _theatres;
    }
}
