using PRIDALIN;
using UnityEngine;

namespace Example
{
    // What a scene file would hold: objects at their places, with blank placeholder assets.
    static class Make
    {
        public static GameObject Obj(string name, GameObject parent, float x, float y, float z)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        // A quad of w by h units with its own blank material.
        public static GameObject Quad(string name, GameObject parent, float x, float y, float z, float w, float h)
        {
            var go = Obj(name, parent, x, y, z);
            go.transform.localScale = new Vector3(w, h, 1);
            go.AddComponent<MeshRenderer>().sharedMaterial = Mat(name);
            return go;
        }

        // A quad that taps and drags reach: its box collider is the quad.
        public static GameObject Button(string name, GameObject parent, float x, float y, float z, float w = 1, float h = 1)
        {
            var go = Quad(name, parent, x, y, z, w, h);
            go.AddComponent<BoxCollider>();
            return go;
        }

        // A box collider of the given size with no renderer.
        public static GameObject Box(string name, GameObject parent, float x, float y, float z, float w, float h, float d)
        {
            var go = Obj(name, parent, x, y, z);
            go.AddComponent<BoxCollider>().size = new Vector3(w, h, d);
            return go;
        }

        // A tool a player drags: its collider meets the others through a Rigidbody.
        public static GameObject Tool(string name, GameObject parent, float x, float y, float z)
        {
            var go = Button(name, parent, x, y, z);
            go.AddComponent<Rigidbody>();
            return go;
        }

        public static GameObject Off(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        public static TextMesh Text(string name, GameObject parent, float x, float y, float z, string text = "")
        {
            var mesh = Obj(name, parent, x, y, z).AddComponent<TextMesh>();
            mesh.text = text;
            return mesh;
        }

        public static ParticleSystem Particle(string name, GameObject parent) => Obj(name, parent, 0, 0, 0).AddComponent<ParticleSystem>();

        public static Camera Camera(string name, GameObject parent, float x, float y, float z, float depth, string tag = "Untagged")
        {
            var go = Obj(name, parent, x, y, z);
            go.tag = tag;
            var camera = go.AddComponent<UnityEngine.Camera>();
            camera.depth = depth;
            return camera;
        }

        public static AudioClip Clip(string name, float length = 0.5f) => new AudioClip(name, length);

        public static Material Mat(string name) => new Material(name);

        public static Texture2D Texture(string name) => new Texture2D(1, 1) { name = name };

        public static PRIDALINAnimationCurve Linear() => new PRIDALINAnimationCurve();

        public static T[] Each<T>(int count, System.Func<int, T> make)
        {
            var items = new T[count];
            for (int i = 0; i < count; i++) items[i] = make(i);
            return items;
        }
    }
}
