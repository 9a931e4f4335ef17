// Stand-ins for Unity's built-in components and assets, blank: a renderer with its material, text
// meshes, GUI textures, lights, cameras, colliders, audio that "plays" for its clip's length,
// particle emitters, textures that read their size from a PNG header.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Takes the size from the PNG header (IHDR width and height, big-endian).
        public bool LoadImage(byte[] data)
        {
            // Only a PNG header is read, for its size, and any other data fails, while Unity's
            // LoadImage decodes the pixels of PNG and JPG files.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public sealed class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color = Color.white;
        public Texture mainTexture;

        public float GetFloat(string property) { return floats.TryGetValue(property, out float value) ? value : 0f; }
        public void SetFloat(string property, float value) { floats[property] = value; }
        internal Material Copy() { Material copy = (Material)MemberwiseClone(); return copy; }
    }

    public class Renderer : Component
    {
        private Material instance;
        public bool enabled = true;

        public Material material
        {
            get { return instance ?? (instance = new Material { name = gameObject.name }); }
            set { instance = value; }
        }

        internal override Component CloneFor(GameObject go)
        {
            Renderer copy = (Renderer)base.CloneFor(go);
            copy.instance = instance?.Copy();
            return copy;
        }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class GUIElement : Behaviour
    {
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
    }

    public sealed class GUITexture : GUIElement { }

    public sealed class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 5f, farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                GameObject mainCamera = GameObject.Find("Main Camera");
                if (mainCamera != null && mainCamera.camera.enabled) return mainCamera.camera;
                foreach (GameObject go in World.AllObjects())
                    foreach (Component component in go.components)
                        if (component is Camera camera && camera.enabled && go.activeInHierarchy) return camera;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // Always an empty ray here, whatever the point, while Unity casts one from the camera
            // through it.
            return new Ray();
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public sealed class BoxCollider : Collider { }

    public sealed class AudioClip : Object
    {
        internal float seconds = 1f;
        public float length { get { return seconds; } }
    }

    public sealed class AudioSource : Behaviour
    {
        private double endsAt = -1;
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get { return clip != null && Time.unscaledTime < endsAt; } }

        public void Play() { if (clip != null) endsAt = loop ? double.MaxValue : Time.unscaledTime + clip.length; }
        public void Stop() { endsAt = -1; }
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }
}
