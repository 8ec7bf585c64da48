// Engine stand-in (UnityEngine), object part: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, doing the engine's work for the scripts (copies, destroys, tags,
// Find, components, parents). Only the members that the scripts, the example and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal Object Clone() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Copy(original, position, rotation);
        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Host.doomed.Add((obj, Time.time + t));
        public static void DestroyObject(Object obj) => Destroy(obj);

        // A destroyed object reads as null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string can be set as a tag in this stub; Unity throws when a tag that is not defined
        /// in the project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool active = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // AddComponent here only builds and attaches the component and calls no Awake itself,
            // while Unity runs a new MonoBehaviour's Awake during AddComponent.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Renderer renderer => GetComponent<Renderer>();

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (var child in transform.children) child.gameObject.SetActiveRecursively(state);
        }

        public static GameObject Find(string name) => Host.objects.Find(o => o.active && o.name == name);
        /// <summary>
        /// An undefined tag simply finds nothing here, unlike Unity, which throws for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.Find(o => o.active && o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.FindAll(o => o.active && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public GUIText guiText => gameObject.GetComponent<GUIText>();
        public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        public static void print(object message) => Console.WriteLine(message);
    }

    // Keeps its position and rotation relative to its parent; children follow the parent.
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        Quaternion localRot = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion localRotation
        {
            get => localRot;
            set => localRot = value.Normalized();
        }

        public Quaternion rotation
        {
            get => parent == null ? localRot : parent.rotation * localRot;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 TransformPoint(float x, float y, float z) => position + rotation * new Vector3(x, y, z);
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 point) => LookAt(point, Vector3.up);
        public void LookAt(Vector3 point, Vector3 worldUp) => rotation = Quaternion.LookRotation(point - position, worldUp);
        // Turns in the object's own space.
        public void Rotate(Vector3 eulerAngles) => rotation = rotation * Quaternion.Euler(eulerAngles);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    }
}
