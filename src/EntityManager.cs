using System;
using System.Collections.Generic;
using System.Drawing;

namespace CampaignGenerator
{
    /// <summary>
    /// Owns the entities of one battle, with the type of each, and hands out their hex ids and
    /// MIDs. Vehicles get their crew here; squads are kept by the SquadManager.
    /// </summary>
    public class EntityManager
    {
        private List<EntityType> _vehicletypes;
        private List<EntityType> _humantypes;
        private List<Entity> _entities = new List<Entity>();
        private List<EntityType> _entitytypes = new List<EntityType>();
        private SquadManager _squadmanager;
        private Map _map;
        private int _hex = 0x1000;
        private int _mid = 1000;

        public EntityManager(List<EntityType> vehicleTypes, List<EntityType> humanTypes)
        {
            _vehicletypes = vehicleTypes;
            _humantypes = humanTypes;
        }

        public void setSquadManager(SquadManager squadmanager)
        {
            _squadmanager = squadmanager;
        }

        /// <summary>
        /// Adds a vehicle with one crew member per seat, of the human type that the seat names,
        /// gathered in a crew squad. reserve makes it a reserve that starts off the map;
        /// aircraft marks an aircraft, which has no crew.
        /// </summary>
        public Entity AddVehicle(EntityType type, Player player, bool reserve = false, bool aircraft = false)
        {
            Entity vehicle = new Entity(false, type.type, _hex++, player, _mid++);
            vehicle.TexModDir = type.texfile;
            vehicle.TexModNum = type.getTexNumber();
            vehicle.Shield = type.shield;
            vehicle.Inventory = type.inventory;
            vehicle.Reserve = reserve;
            vehicle.Offmapstart = reserve;
            AddEntity(vehicle, type);
            if (aircraft)
            {
                return vehicle;
            }
            List<string> seats = type.getSeats();
            if (seats.Count > 0)
            {
                Squad crew = new Squad(_squadmanager.ID.ToString(), _squadmanager.ID, player, true);
                _squadmanager.Increment();
                crew.Reserve = reserve;
                _squadmanager.AddSquad(crew, player);
                vehicle.Crew = crew;
                foreach (string seat in seats)
                {
                    string humantype = (string)typeof(EntityType).GetField(seat).GetValue(type);
                    Entity human = new Entity(humantype, _hex++, player, _mid++, vehicle, seat);
                    human.Inventory = getInventory(humantype);
                    AddEntity(human, getEntityTypeFromType(humantype));
                    crew.AddMember(human);
                }
            }
            return vehicle;
        }

        public Entity AddHuman(string type, Player player)
        {
            return AddHuman(type, player, null);
        }

        /// <summary>
        /// The caller adds the human to the squad's members.
        /// </summary>
        public Entity AddHuman(string type, Player player, Squad squad)
        {
            Entity human = new Entity(true, type, _hex++, player, _mid++, squad);
            human.Inventory = getInventory(type);
            AddEntity(human, getEntityTypeFromType(type));
            return human;
        }

        private void AddEntity(Entity entity, EntityType type)
        {
            _entities.Add(entity);
            _entitytypes.Add(type);
        }

        private string getInventory(string humantype)
        {
            EntityType type = getEntityTypeFromType(humantype);
            if (type == null)
            {
                return null;
            }
            return type.inventory;
        }

        /// <summary>
        /// Removes the entity with its crew and the soldiers seated in it, and takes it out of its
        /// squad.
        /// </summary>
        public void RemoveEntity(int index)
        {
            Entity entity = _entities[index];
            if (entity.Crew != null)
            {
                _squadmanager.RemoveSquad(entity.Crew);
            }
            for (int i = _entities.Count - 1; i >= 0; i--)
            {
                if (_entities[i].Parent == entity)
                {
                    RemoveEntityOnly(_entities[i]);
                }
            }
            if (entity.squad != null)
            {
                entity.squad.RemoveMember(entity);
            }
            RemoveEntityOnly(entity);
        }

        public void RemoveEntityOnly(Entity entity)
        {
            int index = _entities.IndexOf(entity);
            if (index > -1)
            {
                _entities.RemoveAt(index);
                _entitytypes.RemoveAt(index);
            }
        }

        /// <summary>
        /// Places every entity by its player's edge of the map: reserves off the map, civilians
        /// anywhere, and squads through the SquadManager. Seated entities ride in their vehicle.
        /// </summary>
        public void PositionEntities()
        {
            foreach (Entity entity in _entities)
            {
                if (entity.Parent != null || entity.squad != null)
                {
                    continue;
                }
                int edge = entity.player.Edge;
                if (entity.player.Nation.Id == Constants.Civilian)
                {
                    entity.Position = _map.getRandomLocation();
                }
                else if (entity.Offmapstart)
                {
                    entity.Position = _map.getOffMapLocation(edge);
                }
                else
                {
                    entity.Position = _map.getRandomLocation(edge);
                }
                entity.Turn = _map.getFarEdgeDirection(edge);
            }
            _squadmanager.PositionSquads();
        }

        public int getCount()
        {
            return _entities.Count;
        }

        /// <summary>
        /// Counts the vehicles, aircraft left out.
        /// </summary>
        public int getVehicleCount()
        {
            int count = 0;
            for (int i = 0; i < _entities.Count; i++)
            {
                if (!_entities[i].Human && (_entitytypes[i] == null || _entitytypes[i].category != 8))
                {
                    count++;
                }
            }
            return count;
        }

        public Entity getEntity(int index)
        {
            return _entities[index];
        }

        public EntityType getEntityType(int index)
        {
            return _entitytypes[index];
        }

        /// <summary>
        /// Looks through the vehicle types, then the human types.
        /// </summary>
        public EntityType getEntityTypeFromType(string type)
        {
            foreach (EntityType entitytype in _vehicletypes)
            {
                if (entitytype.type.Equals(type))
                {
                    return entitytype;
                }
            }
            foreach (EntityType entitytype in _humantypes)
            {
                if (entitytype.type.Equals(type))
                {
                    return entitytype;
                }
            }
            return null;
        }

        public EntityType getEntityTypeFromName(string name, int nation)
        {
            foreach (EntityType entitytype in _vehicletypes)
            {
                if (entitytype.name.Equals(name) && entitytype.nation == nation)
                {
                    return entitytype;
                }
            }
            return null;
        }

        /// <summary>
        /// The seats of the vehicle that no entity sits in, in the order of getSeats.
        /// </summary>
        public List<string> getAvailableSeats(int index)
        {
            Entity vehicle = _entities[index];
            List<string> seats = _entitytypes[index].getSeats();
            foreach (Entity entity in _entities)
            {
                if (entity.Parent == vehicle)
                {
                    seats.Remove(entity.Seat);
                }
            }
            return seats;
        }

        public Map map
        {
            get { return _map; }
            set { _map = value; }
        }
    }
}
