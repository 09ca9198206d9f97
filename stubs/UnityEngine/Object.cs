// Stand-in for the Unity engine's scene graph (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only the members the game calls, written from its callers.
// In place of the scene files, which are not written, GameObject.Find, FindGameObjectWithTag and
// Transform.Find/FindChild make an object that is missing, and GetComponent adds a missing component.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public class Object {
        private string objectName = "";
        internal bool destroyed;

        public string name {
            get { Component c = this as Component; return (object)c != null && (object)c.gameObject != null ? c.gameObject.name : objectName; }
            set { Component c = this as Component; if ((object)c != null && (object)c.gameObject != null) c.gameObject.name = value; else objectName = value; }
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        /// <summary>
        /// Destruction happens at once here, whereas Unity delays it until after the current Update
        /// loop.
        /// </summary>
        public static void Destroy(Object o) {
            if (o is GameObject go) {
                go.destroyTree();
            } else if (o is Component c && (object)c.gameObject != null) {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        /// <summary>
        /// Only a GameObject can be copied here, while Unity's Instantiate also takes a component
        /// and copies its whole object.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object {
            GameObject go = original as GameObject;
            GameObject copy = GameObject.cloneTree(go, null);
            copy.name = go.name + "(Clone)";
            copy.awakeTree();
            return copy as T;
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        internal Object cloneObject() {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();
        private bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            this.transform = new Transform();
            this.transform.gameObject = this;
            this.components.Add(this.transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject {
            get { return this; }
        }

        public bool activeSelf {
            get { return active; }
        }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) {
            active = value;
            if (value) {
                awakeTree();
            }
        }

        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) {
                c.awake();
            }
            return c;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>() where T : Component {
            T found = components.OfType<T>().FirstOrDefault();
            if (found == null && !typeof(T).IsAbstract) {
                found = AddComponent<T>();
            }
            return found;
        }

        public T[] GetComponentsInChildren<T>() where T : Component {
            List<T> result = new List<T>();
            collect(result);
            return result.ToArray();
        }

        private void collect<T>(List<T> result) where T : Component {
            if (!activeInHierarchy) return;
            result.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) {
                child.gameObject.collect(result);
            }
        }

        /// <summary>
        /// It reaches the components of an inactive object too and reports nothing when no
        /// component receives the message. Unity sends no message to an inactive object and by
        /// default logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName) {
            Engine.send(this, methodName);
        }

        /// <summary>
        /// Inactive objects are searched too, while Unity's Find looks only at active ones.
        /// </summary>
        public static GameObject Find(string name) {
            return Engine.objects.FirstOrDefault(o => o.name == name) ?? new GameObject(name);
        }

        /// <summary>
        /// Inactive objects count here as well. Unity returns only active ones and throws for a tag
        /// that is not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) {
            return Engine.objects.FirstOrDefault(o => o.tag == tag) ?? new GameObject(tag) { tag = tag };
        }

        internal void awakeTree() {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray()) {
                c.awake();
            }
            foreach (Transform child in transform.children.ToArray()) {
                child.gameObject.awakeTree();
            }
        }

        internal void destroyTree() {
            foreach (Transform child in transform.children.ToArray()) {
                child.gameObject.destroyTree();
            }
            transform.setParent(null, false);
            foreach (Component c in components) {
                c.destroyed = true;
            }
            destroyed = true;
            Engine.objects.Remove(this);
        }

        internal static GameObject cloneTree(GameObject original, Transform parent) {
            GameObject copy = new GameObject(original.name);
            copy.active = original.active;
            copy.tag = original.tag;
            copy.transform.setParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components) {
                if (c is Transform) continue;
                Component k = (Component)c.cloneObject();
                k.gameObject = copy;
                k.awoken = false;
                k.started = false;
                copy.components.Add(k);
            }
            foreach (Transform child in original.transform.children) {
                cloneTree(child.gameObject, copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        internal bool awoken;
        internal bool started;

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component {
            return gameObject.GetComponentsInChildren<T>();
        }

        internal void awake() {
            if (awoken) return;
            awoken = true;
            if (this is MonoBehaviour) {
                Engine.invoke(this, "Awake");
            }
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
    }

    public class Transform : Component {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Only the parents' positions are added. Parent scale and rotation, which Unity applies,
        /// play no part.
        /// </summary>
        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // As Unity's, the object keeps its world position.
        public void SetParent(Transform newParent) {
            setParent(newParent, true);
        }

        internal void setParent(Transform newParent, bool worldPositionStays) {
            Vector3 world = position;
            if ((object)parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if ((object)newParent != null) newParent.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// A path of child names split by '/'; a missing child is made, as the scene would hold it.
        /// </summary>
        public Transform Find(string path) {
            Transform current = this;
            foreach (string childName in path.Split('/')) {
                Transform next = current.children.FirstOrDefault(t => t.name == childName);
                if (next == null) {
                    next = new GameObject(childName).transform;
                    next.setParent(current, false);
                }
                current = next;
            }
            return current;
        }

        public Transform FindChild(string path) {
            return Find(path);
        }
    }
}
