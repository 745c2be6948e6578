/*
 * Describes a theatre of war: a name, a region number, rule flags for invasions, massed armoured
 * attacks, massed aerial attacks and a starting point bonus, a date range and an array of ally
 * ids. It is saved and restored by key through ISerializable. Nation compares Region and the date
 * range to find theatres that run at the same time.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace CampaignGenerator
{
    [Serializable]
    public class Theatre : ISerializable
    {
        /// <summary>
        /// Reads back each key written by GetObjectData. A missing key makes the Get call throw
        /// SerializationException, so renaming a key stops files saved under the old name from
        /// loading.
        /// </summary>
        public Theatre(SerializationInfo info, StreamingContext context)
        {
            _name = info.GetString("name");
            _region = info.GetInt32("region");
            _invasionallowed = info.GetBoolean("invasionallowed");
            _massedarmoredattackallowed = info.GetBoolean("massedarmoredattackallowed");
            _massedaerialattackallowed = info.GetBoolean("massedaerialattackallowed");
            _startingpointbonus = info.GetBoolean("startingpointbonus");
            _startdate = info.GetDateTime("startdate");
            _enddate = info.GetDateTime("enddate");
            // The array is read as an object and then cast, so a null array that was written out
            // comes back as null.
            _allies = (int[])(info.GetValue("allies", typeof(int[])));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("name", _name);
            info.AddValue("region", _region);
            info.AddValue("invasionallowed", _invasionallowed);
            info.AddValue("massedarmoredattackallowed", _massedarmoredattackallowed);
            info.AddValue("massedaerialattackallowed", _massedaerialattackallowed);
            info.AddValue("startingpointbonus", _startingpointbonus);
            info.AddValue("startdate", _startdate);
            info.AddValue("enddate", _enddate);
            info.AddValue("allies", _allies);
        }

        /// <summary>
        /// Leaves Name and Allies null and both dates at DateTime.MinValue until the properties are
        /// set.
        /// </summary>
        public Theatre()
        {
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Region
        {
            get { return _region; }
            set { _region = value; }
        }

        public bool Invasionallowed
        {
            get { return _invasionallowed; }
            set { _invasionallowed = value; }
        }

        public bool MassedArmoredAttackAllowed
        {
            get { return _massedarmoredattackallowed; }
            set { _massedarmoredattackallowed = value; }
        }

        public bool MassedAerialAttackAllowed
        {
            get { return _massedaerialattackallowed; }
            set { _massedaerialattackallowed = value; }
        }

        public bool StartingPointBonus
        {
            get { return _startingpointbonus; }
            set { _startingpointbonus = value; }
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

        /// <summary>
        /// The array is handed out by reference, so changing an element through it changes this
        /// theatre.
        /// </summary>
        public int[] Allies
        {
            get { return _allies; }
            set { _allies = value; }
        }

        private string _name;
        private int _region;
        private bool _invasionallowed;
        private bool _massedarmoredattackallowed;
        private bool _massedaerialattackallowed;
        private bool _startingpointbonus;
        private DateTime _startdate;
        private DateTime _enddate;
        private int[] _allies;
    }
}
