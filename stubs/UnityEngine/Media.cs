// Stand-in for the Unity engine's renderers, materials, resources and audio: no drawing and no sound,
// they keep what the scripts set so that the host can show it.
using System;
using System.IO;

namespace UnityEngine {
    public class Material : Object {
    }

    public struct Bounds {
        public Vector3 size;
    }

    public class Renderer : Component {
        Material[] mats = new Material[0];

        //Hands out a copy and takes a new array, as Unity does
        public Material[] materials {
            get { return (Material[])mats.Clone(); }
            set { mats = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer {
        public Bounds bounds;
    }

    public class AudioSource : Component {
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; internal set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }

    public static class Resources {
        //A material named after the file when the game ships one at Resources/<path>
        public static Object Load(string path) {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".mat"))) {
                return null;
            }
            return new Material { name = Path.GetFileName(path) };
        }
    }
}
