// Stands in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine keeps; a null or missing object is false.
    /// </summary>
    [Serializable]
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool Exists => true;

        public static implicit operator bool(Object exists)
        {
            return exists != null && exists.Exists;
        }

        internal static string NameOf(Object named)
        {
            return named ? named.name : "none";
        }

        /// <summary>
        /// Clones the object and its components as "NAME(Clone)" at that place; the clone is awake
        /// at once and starts before its first Update.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            // Only this object's own components are copied, not its child objects. Unity's
            // Instantiate clones the whole hierarchy under the object.
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone is shallow, so a field of the clone that pointed at a component
                // of the source still points at the source's. Unity repoints such references to
                // the matching parts of the clone.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Send(copy, "Awake");
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }
    }

    /// <summary>
    /// An object of the loaded scene: a name, a tag, a transform and its components.
    /// </summary>
    [Serializable]
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = (Transform)this.AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        internal override bool Exists => !this.destroyed;

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)this.GetComponent(typeof(T));
        }

        internal Component GetComponent(Type type)
        {
            return this.components.Find(type.IsInstanceOfType);
        }

        public Component AddComponent(Type componentType)
        {
            // No Awake is sent to a MonoBehaviour added here, whereas Unity's AddComponent calls
            // Awake at once on an active object. Behaviours added by scene lines get Awake from
            // LoadScene after the build.
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }
    }

    /// <summary>
    /// A part of a GameObject; name and tag are its object's.
    /// </summary>
    [Serializable]
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this.gameObject.transform;

        public override string name
        {
            get { return this.gameObject.name; }
            set { this.gameObject.name = value; }
        }

        public string tag
        {
            get { return this.gameObject.tag; }
            set { this.gameObject.tag = value; }
        }

        internal override bool Exists => this.gameObject.Exists;

        public T GetComponent<T>() where T : Component
        {
            return this.gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Base of the game's scripts; the engine sends them their messages by name.
    /// </summary>
    [Serializable]
    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>
    /// Place, turn and scale of an object, kept relative to its parent.
    /// </summary>
    [Serializable]
    public class Transform : Component
    {
        private Transform parentTransform;
        private Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get { return this.parentTransform ? this.parentTransform.TransformPoint(this.localPosition) : this.localPosition; }
            set { this.localPosition = this.parentTransform ? this.parentTransform.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return this.parentTransform ? Quaternion.Multiply(this.parentTransform.rotation, this.localRotation) : this.localRotation; }
            set
            {
                Quaternion world = Quaternion.Normalize(value);
                this.localRotation = this.parentTransform ? Quaternion.Multiply(Quaternion.Inverse(this.parentTransform.rotation), world) : world;
            }
        }

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return this.parentTransform; }
            set
            {
                Vector3 world = this.position;
                Quaternion turn = this.rotation;
                this.parentTransform = value;
                this.position = world;
                this.rotation = turn;
            }
        }

        public void Translate(float x, float y, float z)
        {
            this.Translate(new Vector3(x, y, z));
        }

        public void Translate(Vector3 translation)
        {
            this.position += Quaternion.Rotate(this.rotation, translation);
        }

        /// <summary>
        /// Turns +z toward the target, with world up.
        /// </summary>
        public void LookAt(Transform target)
        {
            Vector3 to = target.position - this.position;
            float flat = (float)Math.Sqrt(to.x * to.x + to.z * to.z);
            Quaternion turn = Quaternion.identity;
            turn.eulerAngles = new Vector3(Mathf.Degrees(Math.Atan2(-to.y, flat)), Mathf.Degrees(Math.Atan2(to.x, to.z)), 0f);
            this.rotation = turn;
        }

        private Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = this.localPosition + Quaternion.Rotate(this.localRotation, Vector3.Scale(this.localScale, point));
            return this.parentTransform ? this.parentTransform.TransformPoint(inParent) : inParent;
        }

        private Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = this.parentTransform ? this.parentTransform.InverseTransformPoint(point) : point;
            Vector3 turned = Quaternion.Rotate(Quaternion.Inverse(this.localRotation), inParent - this.localPosition);
            return new Vector3(turned.x / this.localScale.x, turned.y / this.localScale.y, turned.z / this.localScale.z);
        }
    }
}
