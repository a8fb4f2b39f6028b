// Stand-in for the Unity engine, written from this project's calls (not Unity's code): objects,
// game objects, components, behaviours and transforms, with the behaviour the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity overrides == so that a destroyed object equals null. This stub does not, so a
    /// destroyed object stays non-null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, original.transform.rotation, null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Instantiate(original, position, rotation, null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, parent, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var (from, to) in map)
                if (from is Component c && from is not Transform)
                    CopyFields(c, (Component)to, map);
            Host.Activate(copy);
            return copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(o.name) { tag = o.tag, layer = o.layer, active = o.active };
            c.transform.SetParent(parent);
            c.transform.localPosition = o.transform.localPosition;
            c.transform.localScale = o.transform.localScale;
            c.transform.rotation = o.transform.rotation;
            map[o] = c;
            map[o.transform] = c.transform;
            foreach (var k in o.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(k.GetType());
                n.go = c;
                c.components.Add(n);
                map[k] = n;
            }
            foreach (var child in o.transform.children)
                Copy(child.gameObject, c.transform, map);
            return c;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, private and non-serialized ones too, while
                    // Unity's Instantiate copies only serialized fields.
                    var v = f.GetValue(from);
                    f.SetValue(to, v is Object o && map.TryGetValue(o, out var m) ? m : v);
                }
            to.Cloned();
        }

        public static void Destroy(Object obj, float t = 0)
        {
            // A component passed here is ignored, whereas Unity would remove it from its object.
            if (obj is GameObject g) Host.destroys.Add((g, Host.now + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject g) Host.Remove(g);
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag, whereas Unity throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, destroyed;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { go = this });
            Host.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Host.Activate(this);
            else Host.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { go = this };
            components.Add(c);
            if (c is MonoBehaviour b && Host.Live(this)) Host.Wake(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>An active object by name; with '/', a path from a root through children.</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            if (parts.Length == 1) return Host.All().FirstOrDefault(g => g.name == name);
            var found = Host.roots.FirstOrDefault(r => r.name == parts[0] && r.active);
            foreach (var part in parts.Skip(1))
                found = found?.transform.children.Select(c => c.gameObject).FirstOrDefault(g => g.name == part && g.active);
            return found;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awoken;
        internal override void Cloned() => started = awoken = false;

        /// <summary>Calls the method after that many scaled seconds, unless this object is destroyed first.</summary>
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.now + time));

        /// <summary>Runs to the first yield at once; null resumes next frame, WaitForSeconds after scaled time.</summary>
        public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Routine { owner = this, it = routine });
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Vector3 localScale = new(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        /// <summary>World position: the parent's position plus localPosition (no parent rotation or scale).</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 right => rotation * Vector3.right;
        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            var world = position;
            if (parentTransform != null) parentTransform.children.Remove(this); else Host.roots.Remove(go);
            parentTransform = p;
            if (p != null) p.children.Add(this); else Host.roots.Add(go);
            position = world;
        }

        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.SetParent(null);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
