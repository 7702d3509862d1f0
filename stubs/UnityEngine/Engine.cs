// Stand-in for the Unity engine's player loop: the host runs the frames in place of the engine,
// builds each scene's objects when it loads and gives the input and the physics of each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine {
    public static class Engine {
        const float Step = 1f / 64f; //fixed time of one frame
        internal static List<GameObject> Objects = new List<GameObject>();
        internal static string ActiveScene;
        internal static Selectable Selected; //set by Select(), pressed at the end of that frame
        public static bool QuitCalled;
        static Action<string> buildScene;
        static string pendingScene;
        static int frames;

        //Begins anew with only the first scene, built by the host
        public static void Start(string scene, Action<string> build) {
            Objects.Clear();
            Input.released.Clear();
            Input.axes.Clear();
            Input.keys.Clear();
            frames = 0;
            Time.time = 0f;
            Time.deltaTime = Step;
            Selected = null;
            QuitCalled = false;
            pendingScene = null;
            buildScene = build;
            ActiveScene = scene;
            build(scene);
        }

        //As Unity loads a scene: in the next frame
        internal static void Load(string scene) {
            pendingScene = scene;
        }

        //One frame: scene load, Starts, the host's input and physics, Updates, then the pressed button
        public static void Frame(Action host) {
            if (pendingScene != null) {
                Objects.RemoveAll(o => !Root(o).kept);
                ActiveScene = pendingScene;
                pendingScene = null;
                buildScene(ActiveScene);
            }
            foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>()) {
                if (!source.loop) {
                    source.isPlaying = false; //a one-shot sound is heard in its frame only
                }
            }
            bool started = true;
            while (started) {
                started = false;
                foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started)) {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                    started = true;
                }
            }
            host?.Invoke();
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) {
                    Call(behaviour, "Update");
                }
            }
            if (Selected is Button pressed) {
                Selected = null;
                pressed.onClick();
            }
            frames++;
            Time.time = frames * Step;
            Input.released.Clear();
        }

        //Trigger entry of two active objects: OnTriggerEnter on the behaviours of both
        public static void Enter(GameObject a, GameObject b) {
            if (a.activeInHierarchy && b.activeInHierarchy) {
                Trigger(a, b);
                Trigger(b, a);
            }
        }

        static void Trigger(GameObject self, GameObject other) {
            foreach (MonoBehaviour behaviour in self.components.OfType<MonoBehaviour>().ToArray()) {
                Call(behaviour, "OnTriggerEnter", other.GetComponent<Collider>());
            }
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args) {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static GameObject Root(GameObject obj) {
            return obj.transform.parent == null ? obj : Root(obj.transform.parent.gameObject);
        }
    }
}
