/*
 * Groups Entity members under a name, an id and an owning Player, and writes them out as a squad
 * definition block. AddMember and RemoveMember keep each entity's squad back-reference in step
 * with the member list. The commander is stored as an index into that list, and getCommander
 * converts it to the member's MID. getDefinition and getCommander need at least one member and a
 * commander index inside the list. RemoveMember shifts that index so it stays valid.
 */
using System;
using System.Collections.Generic;

namespace CampaignGenerator
{
    public class Squad
    {
        private string _name = null;
        private int _id = -1;
        /// <summary>
        /// Index into _members, not an MID.
        /// </summary>
        private int _commander = 0;
        private List<Entity> _members = new List<Entity>();
        private Player _player = null;
        /// <summary>
        /// Crew and reserve are flags that are only stored and exposed here.
        /// </summary>
        private bool _crew = false;
        private bool _reserve = false;

        public Squad(string Name, int Id, Player player)
        {
            _name = Name;
            _id = Id;
            _player = player;
        }
        public Squad(string Name, int Id, Player player, bool crew)
        {
            _name = Name;
            _id = Id;
            _player = player;
            _crew = crew;
        }
        /// <summary>
        /// Appends with no duplicate check. Adding at the end leaves the commander index unchanged.
        /// The same entity is returned to the caller.
        /// </summary>
        public Entity AddMember(Entity Member)
        {
            _members.Add(Member);
            Member.squad = this;
            return Member;
        }
        /// <summary>
        /// Clears the entity's squad reference even when it was not in the list.
        /// </summary>
        public void RemoveMember(Entity Member)
        {
            // Example with members A, B, C and commander 2 (C): removing A gives index 0 < 2, so
            // commander becomes 1 and still points to C. Removing the commander itself from the
            // middle, say B at index 1, leaves the index at 1, so C takes over.
            int index = _members.IndexOf(Member);
            _members.Remove(Member);
            Member.squad = null;
            // Commander stays on the same member when one before it leaves; when a last-placed
            // commander leaves, the member before it leads.
            if (index > -1 && (index < _commander || _commander == _members.Count) && _commander > 0)
            {
                _commander--;
            }
        }
        /// <summary>
        /// Passes each member, in list order, to the entity manager's RemoveEntityOnly.
        /// </summary>
        public void RemoveAllMembers(EntityManager entitymanager)
        {
            for (int i = 0; i < _members.Count; i++)
            {
                Entity member = _members[i];
                entitymanager.RemoveEntityOnly(member);
            }
        }
        /// <summary>
        /// Each member is placed on its own, within 99 of the new position on each axis, using
        /// getRandomLocationNear's retry until in bounds.
        /// </summary>
        public void RepositionAllMembers(Map map, System.Drawing.PointF newposition)
        {
            for (int i = 0; i < _members.Count; i++)
            {
                Entity member = _members[i];
                System.Drawing.PointF newloc = map.getRandomLocationNear(newposition, 100);
                member.Position = newloc;
            }
        }
        [Obsolete("should access squad members through List")]
        public Entity getMember(int index)
        {
            return _members[index];
        }
        [Obsolete("should access squad members through List")]
        public int getCount()
        {
            return _members.Count;
        }        
        /// <summary>
        /// Starts as null. Concatenating onto null acts like an empty string, and each MID gets a
        /// leading space, so MIDs 5 and 7 give " 5 7". An empty squad returns null.
        /// </summary>
        public string getMIDs()
        {
            string MIDs = null;
            foreach (Entity member in _members)
            {
                MIDs += " " + member.MID;
            }
            return MIDs;
        }
        /// <summary>
        /// Writes tab-indented brace blocks. The Commander line holds the commander's MID, not the
        /// index. An empty squad throws through getCommander. _player must be set, and only squads
        /// of player Number 1 are logged.
        /// </summary>
        public string getDefinition()
        {
            string def = "		{Squad\n";
            def = def + "			{Name \"" + _name + "\"}" + "\n";
            def = def + "			{Id " + _id + "}" + "\n";
            def = def + "			{Actors " + this.getMIDs() + "}" + "\n";
            def = def + "			{Commander " + getCommander().ToString() + "}" + "\n";
            def += "		}";
            if (_player.Number == 1)
            {
                Logger.WriteToLog("Adding player squad to mission: name: " + _name + " id: " + _id + " actors: " + getMIDs() + " commander: " + getCommander().ToString());
            }
            return def;
        }
        public Player player
        {
            get { return _player;}
            set { _player = value; }
        }
        public int Commander
        {
            get { return _commander; }
            set { _commander = value; }
        }
        /// <summary>
        /// Throws ArgumentOutOfRangeException when the commander index is not inside the member
        /// list.
        /// </summary>
        public int getCommander()
        {
            Entity mem = _members[_commander];
            return mem.MID;
        }
        public bool Crew
        {
            get { return _crew; }
            set { _crew = value; }
        }
        public bool Reserve
        {
            get { return _reserve; }
            set { _reserve = value; }
        }
        public List<Entity> Members
        {
            get { return _members; }
            // Swapping the list does not update the members' squad references or the commander
            // index.
            internal set { _members = value; }
        }
    }
}
