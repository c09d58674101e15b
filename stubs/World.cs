// Stand-in for the game's world as its .NET script hook shows it: objects, peds, vehicles, blips,
// animations and explosions, kept in memory. What the player would see is printed, one line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GTA
{
    public enum AnimationFlags { Unknown09 = 1 << 9, Unknown11 = 1 << 11, Unknown12 = 1 << 12 }
    public enum Bone { PH_L_Hand }
    public enum ExplosionType { Rocket, MolotovFlame }
    public enum BlipColor { White, Purple, Green, Orange }

    public struct Vector3
    {
        private static readonly Random random = new Random();

        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        /// <summary>A random point on the ground within radius of this one.</summary>
        public Vector3 Around(float radius)
        {
            double angle = random.NextDouble() * 2 * Math.PI, distance = random.NextDouble() * radius;
            return new Vector3(X + (float)(distance * Math.Cos(angle)), Y + (float)(distance * Math.Sin(angle)), Z);
        }

        public float DistanceTo(Vector3 other)
        {
            float x = X - other.X, y = Y - other.Y, z = Z - other.Z;
            return (float)Math.Sqrt(x * x + y * y + z * z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", X, Y, Z);
        }
    }

    public static class World
    {
        private static readonly List<Entity> things = new List<Entity>();
        private static int lastId;

        static World() { Reset(); }

        public static Player Player { get; private set; }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
        }

        internal static T Add<T>(T thing) where T : Entity
        {
            thing.Id = ++lastId;
            things.Add(thing);
            Print(thing + " created at " + thing.Position);
            return thing;
        }

        internal static void Remove(Entity thing)
        {
            things.Remove(thing);
        }

        public static Object CreateObject(string model, Vector3 position)
        {
            return Add(new Object(model, position));
        }

        /// <summary>
        /// The power argument is ignored and the only effect is setting unburning objects within 3
        /// m on fire; in the game an explosion also damages peds and vehicles around it.
        /// </summary>
        public static void AddExplosion(Vector3 position, ExplosionType type, float power)
        {
            Print("explosion " + type + " at " + position);
            foreach (Object thing in things.OfType<Object>().Where(o => !o.isOnFire && o.Position.DistanceTo(position) <= 3f))
            {
                thing.isOnFire = true;
                Print(thing + " catches fire");
            }
        }

        public static Vehicle[] GetVehicles(Vector3 position, float radius)
        {
            return things.OfType<Vehicle>().Where(v => v.Position.DistanceTo(position) <= radius).ToArray();
        }

        public static Ped[] GetPeds(Vector3 position, float radius)
        {
            return things.OfType<Ped>().Where(p => p.Position.DistanceTo(position) <= radius).ToArray();
        }

        // The game's side: a new empty world with the player standing at the origin.
        public static void Reset()
        {
            things.Clear();
            lastId = 0;
            Player = new Player(Add(new Ped("player", new Vector3())));
        }

        // The game's side: put a ped or a vehicle down.
        public static Ped PutPed(Vector3 position)
        {
            return Add(new Ped("ped", position));
        }

        public static Vehicle PutVehicle(Vector3 position)
        {
            return Add(new Vehicle(position));
        }
    }

    public abstract class Entity
    {
        private readonly string name;

        protected Entity(string name) { this.name = name; }

        internal int Id { get; set; }

        public abstract Vector3 Position { get; set; }

        public override string ToString()
        {
            return name + "#" + Id;
        }
    }

    public class Object : Entity
    {
        private Vector3 position;
        private Entity attachedTo;

        internal Object(string model, Vector3 position) : base(model) { this.position = position; }

        internal bool Deleted { get; private set; }

        // An attached object is where the ped or vehicle it is attached to is.
        public override Vector3 Position
        {
            get { return attachedTo != null ? attachedTo.Position : position; }
            set { position = value; }
        }

        public Vector3 Rotation { get; set; }
        public bool FreezePosition { get; set; }
        public bool isOnFire { get; internal set; }
        public bool isAttachedSomewhere { get { return attachedTo != null; } }

        /// <summary>
        /// The offset and rotation are ignored, so the object sits exactly at the ped's position;
        /// the game places it at the offset from the bone.
        /// </summary>
        public void AttachToPed(Ped ped, Bone bone, Vector3 offset, Vector3 rotation)
        {
            attachedTo = ped;
            World.Print(this + " attached to " + ped + " at " + bone);
        }

        public void AttachToVehicle(Vehicle vehicle, Vector3 offset, Vector3 rotation)
        {
            attachedTo = vehicle;
            World.Print(this + " attached to " + vehicle);
        }

        public void Detach()
        {
            if (attachedTo == null) return;
            World.Print(this + " detached from " + attachedTo + " at " + Position);
            position = Position;
            attachedTo = null;
        }

        /// <summary>
        /// Only adds the offset to the position and ignores the object's rotation, which the game
        /// applies.
        /// </summary>
        public Vector3 GetOffsetPosition(Vector3 offset)
        {
            return new Vector3(Position.X + offset.X, Position.Y + offset.Y, Position.Z + offset.Z);
        }

        /// <summary>
        /// Empty in this stub; in the game it lets the engine clean the object up.
        /// </summary>
        public void NoLongerNeeded() { }

        public void Delete()
        {
            if (Deleted) return;
            Deleted = true;
            World.Remove(this);
            World.Print(this + " deleted");
        }
    }

    public class Ped : Entity
    {
        private Vector3 position;

        internal Ped(string name, Vector3 position) : base(name)
        {
            this.position = position;
            Animation = new PedAnimation(this);
            isAlive = true;
        }

        public bool isAlive { get; private set; }
        public Vehicle CurrentVehicle { get; private set; }
        public PedAnimation Animation { get; private set; }

        // A ped in a vehicle is where the vehicle is, and moving the ped drives the vehicle.
        public override Vector3 Position
        {
            get { return CurrentVehicle != null ? CurrentVehicle.Position : position; }
            set
            {
                if (CurrentVehicle != null) CurrentVehicle.Position = value;
                else position = value;
                World.Print(this + " moves to " + value);
            }
        }

        // The game's side: the ped gets into a vehicle, or dies.
        public void WarpIntoVehicle(Vehicle vehicle)
        {
            CurrentVehicle = vehicle;
            World.Print(this + " gets into " + vehicle);
        }

        public void Kill()
        {
            isAlive = false;
            World.Print(this + " dies");
        }
    }

    public class Vehicle : Entity
    {
        internal Vehicle(Vector3 position) : base("car") { Position = position; }

        public override Vector3 Position { get; set; }
    }

    public class Player
    {
        internal Player(Ped character) { Character = character; }

        public Ped Character { get; private set; }
    }

    public class AnimationSet
    {
        public AnimationSet(string name) { Name = name; }

        public string Name { get; private set; }
    }

    public class PedAnimation
    {
        private readonly Ped ped;

        internal PedAnimation(Ped ped) { this.ped = ped; }

        /// <summary>
        /// Speed and flags are ignored and only a line is printed; the game plays the animation.
        /// </summary>
        public void Play(AnimationSet set, string name, float speed, AnimationFlags flags)
        {
            World.Print(ped + " plays animation " + set.Name + "/" + name);
        }
    }

    public class Blip
    {
        private readonly Object thing;

        private Blip(Object thing) { this.thing = thing; }

        /// <summary>
        /// No radar blip appears here; the stub keeps the object only to print it when a color is
        /// set.
        /// </summary>
        public static Blip AddBlip(Object thing)
        {
            return new Blip(thing);
        }

        public BlipColor Color
        {
            set { World.Print("blip on " + thing + ": " + value); }
        }
    }
}
