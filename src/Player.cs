/*
 * Holds one side in a battle: its index and number, nation, tactics, edge, force multiplier and
 * the unit types it may field. AddTypes fills the four type lists from the full catalogues,
 * filtering by the map manager's region and season, by the nation id and by the battle date. It
 * only appends, so calling it twice duplicates entries. The lists start empty and are protected,
 * so derived classes reach them directly.
 */
using System;
using System.Collections.Generic;

namespace CampaignGenerator
{
    public class Player
    {
        public Player(int index, int number, Nation nation)
        {
            _index = index;
            _number = number;
            _nation = nation;
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public Nation Nation
        {
            get { return _nation; }
            set { _nation = value; }
        }

        public int Tactics
        {
            get { return _tactics; }
            set { _tactics = value; }
        }

        public int Edge
        {
            get { return _edge; }
            set { _edge = value; }
        }

        public List<EntityType> VehicleTypes
        {
            get { return _vehicletypes; }
            set { _vehicletypes = value; }
        }

        public List<EntityType> AircraftTypes
        {
            get { return _aircrafttypes; }
            set { _aircrafttypes = value; }
        }

        public List<EntityType> SquadTypes
        {
            get { return _squadtypes; }
            set { _squadtypes = value; }
        }

        public List<EntityType> HumanTypes
        {
            get { return _humantypes; }
            set { _humantypes = value; }
        }

        /// <summary>
        /// Each type must pass the region test, where a null region means anywhere, and the season
        /// test, where a season of zero or below means any season, and must then match _nation.Id,
        /// so _nation must be set. Vehicle catalogue entries with category 8 go to the aircraft
        /// list and all others go to the vehicle list; the squad and human catalogues are not
        /// split.
        /// </summary>
        public void AddTypes(List<EntityType> vehicletypes, List<EntityType> squadtypes, List<EntityType> humantypes, DateTime datetime, MapManager mapManager)
        {
            // Date bounds at or before this point count as unset. A type is date-checked only when
            // both its start and its end lie after it, and otherwise it is accepted for any date.
            // Example: a start after this point but an end left at DateTime.MinValue makes the
            // type available on every date.
            DateTime earliestDate = new DateTime(1900, 1, 1);
            for (int i = 0; i < vehicletypes.Count; i++)
            {
                EntityType entitytype = vehicletypes[i];
                if (((entitytype.region == null) || mapManager.inRegion(mapManager.Region, entitytype.region)) &&
                    ((entitytype.season <= 0) || (entitytype.season == mapManager.Season)))
                {
                    if ((entitytype.nation == _nation.Id) && (entitytype.category != 8))
                    {
                        if ((entitytype.startdate > earliestDate) && (entitytype.enddate > earliestDate))
                        {
                            // Both ends are inclusive, so a type whose end equals the battle date
                            // is still taken.
                            if ((entitytype.startdate <= datetime) && (entitytype.enddate >= datetime))
                            {
                                _vehicletypes.Add(entitytype);
                            }
                        }
                        else
                        {
                            _vehicletypes.Add(entitytype);
                        }
                    }
                }
            }

            // Second pass over the same vehicle catalogue, taking only category 8 entries, so the
            // two passes together place each matching vehicle entry in exactly one list.
            for (int i = 0; i < vehicletypes.Count; i++)
            {
                EntityType entitytype = vehicletypes[i];
                if (((entitytype.region == null) || mapManager.inRegion(mapManager.Region, entitytype.region)) &&
                    ((entitytype.season <= 0) || (entitytype.season == mapManager.Season)))
                {
                    if ((entitytype.nation == _nation.Id) && (entitytype.category == 8))
                    {
                        if ((entitytype.startdate > earliestDate) && (entitytype.enddate > earliestDate))
                        {
                            if ((entitytype.startdate <= datetime) && (entitytype.enddate >= datetime))
                            {
                                _aircrafttypes.Add(entitytype);
                            }
                        }
                        else
                        {
                            _aircrafttypes.Add(entitytype);
                        }
                    }
                }
            }

            // Squad and human types use the same region, season and date rules, with no category
            // split.
            for (int i = 0; i < squadtypes.Count; i++)
            {
                EntityType entitytype = squadtypes[i];
                if (((entitytype.region == null) || mapManager.inRegion(mapManager.Region, entitytype.region)) &&
                    ((entitytype.season <= 0) || (entitytype.season == mapManager.Season)))
                {
                    if (entitytype.nation == _nation.Id)
                    {
                        if ((entitytype.startdate > earliestDate) && (entitytype.enddate > earliestDate))
                        {
                            if ((entitytype.startdate <= datetime) && (entitytype.enddate >= datetime))
                            {
                                _squadtypes.Add(entitytype);
                            }
                        }
                        else
                        {
                            _squadtypes.Add(entitytype);
                        }
                    }
                }
            }

            for (int i = 0; i < humantypes.Count; i++)
            {
                EntityType entitytype = humantypes[i];
                if (((entitytype.region == null) || mapManager.inRegion(mapManager.Region, entitytype.region)) &&
                    ((entitytype.season <= 0) || (entitytype.season == mapManager.Season)))
                {
                    if (entitytype.nation == _nation.Id)
                    {
                        if ((entitytype.startdate > earliestDate) && (entitytype.enddate > earliestDate))
                        {
                            if ((entitytype.startdate <= datetime) && (entitytype.enddate >= datetime))
                            {
                                _humantypes.Add(entitytype);
                            }
                        }
                        else
                        {
                            _humantypes.Add(entitytype);
                        }
                    }
                }
            }
        }

        public float ForceMultiplier
        {
            get { return _forcemultiplier; }
            set { _forcemultiplier = value; }
        }

        public int Category
        {
            get { return _category; }
            set { _category = value; }
        }

        private int _index;
        private int _number;
        private Nation _nation;
        private int _tactics;
        private int _edge;
        protected List<EntityType> _vehicletypes = new List<EntityType>();
        protected List<EntityType> _aircrafttypes = new List<EntityType>();
        protected List<EntityType> _squadtypes = new List<EntityType>();
        protected List<EntityType> _humantypes = new List<EntityType>();
        private float _forcemultiplier = 1.0f;
        private int _category;
    }
}
