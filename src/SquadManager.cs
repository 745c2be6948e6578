/*
 * Keeps the list of squads for a battle, hands out sequential squad ids, creates squads and their
 * members through the EntityManager, and places each squad on the map. The map property must be
 * set before PositionSquads runs. The overloads that build a new squad advance the id counter,
 * while adding an already built squad does not.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CampaignGenerator
{
    public class SquadManager
    {
        public SquadManager(EntityManager entitymanager, List<EntityType> SquadTypes)
        {
            _entitymanager = entitymanager;
            _squadtypes = SquadTypes;
        }

        /// <summary>
        /// Every member of a squad gets the same point, picked from the player's edge, so the squad
        /// starts stacked on one spot.
        /// </summary>
        public void PositionSquads()
        {
            foreach (Squad squad in _squads)
            {
                int edge = squad.player.Edge;
                System.Drawing.PointF location = _map.getRandomLocation(edge);
                foreach (Entity member in squad.Members)
                {
                    member.Position = location;
                }
            }
        }

        /// <summary>
        /// Stores a squad built elsewhere; the player argument is not used, and the id counter does
        /// not move.
        /// </summary>
        public void AddSquad(Squad squad,Player player)
        {
            _squads.Add(squad);
        }

        public void RemoveSquad(int index)
        {
            Squad squad = _squads[index];
            RemoveSquad(squad);
        }

        /// <summary>
        /// Members are removed through the EntityManager before the squad leaves the list.
        /// </summary>
        public void RemoveSquad(Squad squad)
        {
            squad.RemoveAllMembers(_entitymanager);
            _squads.Remove(squad);
        }

        public void Increment()
        {
            _id++;
        }

        public Squad AddSquad(Player player)
        {
            // The squad's name is its id as text. The counter moves on afterwards, so the first
            // squad gets the current value of ID.
            Squad squad = new Squad(_id.ToString(), _id, player);
            Increment();
            _squads.Add(squad);
            return squad;
        }

        public void AddSquad(EntityType entitytype, Player player)
        {
            AddSquad(entitytype, player, false);
        }

        public void AddSquad(EntityType entitytype, Player player, bool reserve)
        {
            Squad squad = new Squad(_id.ToString(), _id, player);
            Increment();
            squad.Reserve = reserve;
            _squads.Add(squad);
            // The commander is the first member added to the new squad, which is why Commander is
            // set to 0; the listed members follow in catalogue order.
            squad.AddMember(_entitymanager.AddHuman(entitytype.commander, player, squad));
            squad.Commander = 0;
            for (int i = 0; i < entitytype.members.Count; i++)
            {
                string member = entitytype.members[i];
                squad.AddMember(_entitymanager.AddHuman(member, player, squad));
            }
        }

        public int getCount()
        {
            return _squads.Count;
        }

        /// <summary>
        /// Counts only the squads whose Crew flag is false.
        /// </summary>
        public int getCountExcludingCrews()
        {
            int count = 0;
            for (int i = 0; i < _squads.Count; i++)
            {
                Squad squad = _squads[i];
                if (!squad.Crew)
                {
                    count++;
                }
            }
            return count;
        }

        public Squad getSquad(int Index)
        {
            return _squads[Index];
        }

        public string getDefinition(int index)
        {
            Squad squad = _squads[index];
            return squad.getDefinition();
        }

        /// <summary>
        /// Exact, case-sensitive match against the squad types passed to the constructor; returns
        /// null when none matches.
        /// </summary>
        public EntityType getEntityTypeFromName(string fullname)
        {
            for (int i = 0; i < _squadtypes.Count; i++)
            {
                EntityType entitytype = _squadtypes[i];
                if (fullname.Equals(entitytype.name))
                {
                    return entitytype;
                }
            }
            return null;
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public Map map
        {
            get { return _map; }
            set { _map = value; }
        }

        private EntityManager _entitymanager;
        private Map _map;
        private int _id;
        private List<Squad> _squads = new List<Squad>();
        private List<EntityType> _squadtypes = new List<EntityType>();
    }
}
