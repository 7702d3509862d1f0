// Stand-in for the Unity engine: objects, components and transforms, as the game's scripts use them.
// Not the engine: no physics and no rendering.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;

        //The object survives every scene load
        public static void DontDestroyOnLoad(Object target) {
            ((GameObject)target).kept = true;
        }

        //Every component of that type on an active object
        public static T[] FindObjectsOfType<T>() {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public static T FindObjectOfType<T>() {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object {
        public int layer;
        public string tag = "Untagged";
        public Transform transform;
        internal bool kept;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        //Active only when it and all its parents are
        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            T comp = new T();
            comp.gameObject = this;
            components.Add(comp);
            return comp;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name) {
            return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            return Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag) {
            return FindGameObjectWithTag(tag);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
    }

    //Start, Update and OnTriggerEnter are found by name and called by the Engine
    public class MonoBehaviour : Behaviour {
        internal bool started;
    }

    //World position and rotation; moving a parent does not move its children
    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTrans;
        List<Transform> children = new List<Transform>();

        public Transform parent {
            get { return parentTrans; }
            set {
                parentTrans?.children.Remove(this);
                parentTrans = value;
                value?.children.Add(this);
            }
        }

        public Quaternion localRotation {
            // On a root object this throws here, while Unity treats the value as the world
            // rotation.
            set { rotation = parent.rotation * value; }
        }

        public Transform GetChild(int index) {
            return children[index];
        }

        public int GetSiblingIndex() {
            // On a root object this throws here, while Unity returns its index among the scene's
            // root objects.
            return parentTrans.children.IndexOf(this);
        }

        public Vector3 InverseTransformPoint(Vector3 point) {
            return Quaternion.Inverse(rotation) * (point - position);
        }

        public Vector3 InverseTransformDirection(Vector3 direction) {
            return Quaternion.Inverse(rotation) * direction;
        }

        public Vector3 TransformDirection(Vector3 direction) {
            return rotation * direction;
        }
    }
}
