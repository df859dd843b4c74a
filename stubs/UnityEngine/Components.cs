// Stand-in for Unity's built-in components and assets (not Unity): Camera, Canvas, CanvasGroup,
// renderers, sprites and textures (sizes read from PNG headers), materials, an Animator with one
// state whose normalized time grows with time, ParticleSystem, Rigidbody, and sound without a device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// This stub takes the first active, enabled camera whatever its tag, unlike Unity, which
        /// looks only for a camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.AllSceneObjects())
                {
                    if (!go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public class Texture : Object
    {
        public int width, height;
        public TextureWrapMode wrapMode;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads the size from a PNG header (no pixels are decoded).</summary>
        public bool LoadImage(byte[] data)
        {
            // Only PNG data loads in this stub, so JPG bytes give false, unlike Unity, which loads
            // both PNG and JPG.
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            // The pivot argument is dropped in this stub, unlike Unity, where it sets the sprite's
            // pivot.
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : string.Empty };
        }
    }

    public sealed class Material : Object
    {
        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material() { }

        public void SetFloat(string property, float value) { floats[property] = value; }
        public float GetFloat(string property) { return floats.TryGetValue(property, out float v) ? v : 0f; }
        public void SetColor(string property, Color value) { colors[property] = value; }
        public Color GetColor(string property) { return colors.TryGetValue(property, out Color v) ? v : new Color(0, 0, 0, 0); }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
    }

    public class Renderer : Component
    {
        [NonSerialized] Material instance;

        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null) instance = new Material { name = "Default" };
                return instance;
            }
            set { instance = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        internal float time;
        public float normalizedTime { get { return time; } }
    }

    public sealed class Animator : Behaviour, ITicked
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] float normalized;

        /// <summary>
        /// This stub restarts the one state's time, unlike Unity, where a trigger only sets a
        /// parameter that the controller's transitions may act on.
        /// </summary>
        public void SetTrigger(string name) { normalized = 0f; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { time = normalized }; }
        void ITicked.Tick(float deltaTime) { normalized += deltaTime * speed; }
    }

    /// <summary>Particles are not drawn here: Play and Stop have nothing to run.</summary>
    public sealed class ParticleSystem : Component
    {
        public float startLifetime = 1f;

        public void Play() { }
        public void Stop() { }
        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float startLifetimeMultiplier { get { return system.startLifetime; } set { system.startLifetime = value; } }
        }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        /// <summary>
        /// This stub moves the body at once, unlike Unity, which applies the move during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>Reads the length from a RIFF/WAVE header.</summary>
        internal static AudioClip FromWav(string name, byte[] data)
        {
            float length = 0f;
            if (data.Length >= 44 && data[0] == 'R' && data[8] == 'W')
            {
                int byteRate = BitConverter.ToInt32(data, 28);
                int dataSize = BitConverter.ToInt32(data, 40);
                length = byteRate > 0 ? (float)dataSize / byteRate : 0f;
            }
            return new AudioClip { name = name, length = length };
        }
    }

    public sealed class AudioSource : Behaviour, ITicked
    {
        public AudioClip clip;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] float played;

        public bool isPlaying { get { return playing; } }
        public float time { get { return played; } }
        public void Play() { playing = clip != null; played = 0f; }
        public void Stop() { playing = false; played = 0f; }

        void ITicked.Tick(float deltaTime)
        {
            if (!playing) return;
            played += deltaTime;
            if (!loop && played >= clip.length) playing = false;
        }
    }
}
