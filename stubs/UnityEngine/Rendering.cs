// Stand-in for the Unity engine (not Unity): sprites, materials, the camera, the screen and the
// application settings. Nothing is drawn; the player prints what would be.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            // The pivot argument is ignored here; Unity stores it on the sprite.
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name };
        }
    }

    public class Material : Object
    {
        /// <summary>The values set on this material, by property name.</summary>
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public Material(string name) { this.name = name; }
        public Material(Material source)
        {
            name = source.name;
            Values = new Dictionary<string, object>(source.Values);
        }
        public float GetFloat(string name) => Values.TryGetValue(name, out object v) && v is float f ? f : 0;
        public void SetFloat(string name, float value) { Values[name] = value; }
        public Vector4 GetVector(string name) => Values.TryGetValue(name, out object v) && v is Vector4 f ? f : default;
        public void SetVector(string name, Vector4 value) { Values[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        internal bool instanced;
        public Material sharedMaterial { get; set; } = new Material("Sprites-Default");
        /// <summary>This renderer's own copy of its material, made on first access.</summary>
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    // The copy keeps the material's name; Unity names the instance with "
                    // (Instance)" appended.
                    sharedMaterial = new Material(sharedMaterial);
                    instanced = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public int sortingOrder { get; set; }
        /// <summary>The sprite's size in units.</summary>
        public Vector2 size => sprite == null ? Vector2.zero : new Vector2(sprite.rect.width / sprite.pixelsPerUnit, sprite.rect.height / sprite.pixelsPerUnit);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5.4f;
        public static Camera main => PlayerLoop.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float HalfWidth => orthographicSize * Screen.width / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), Vector3.forward);
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public static class Screen
    {
        static Resolution current = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        public static int width => current.width;
        public static int height => current.height;
        public static Resolution currentResolution => current;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static bool fullScreen
        {
            get => fullScreenMode != FullScreenMode.Windowed;
            set => fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
        }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            // The new size applies at once here, whereas Unity applies a resolution change when
            // the current frame ends.
            current = new Resolution { width = width, height = height, refreshRate = preferredRefreshRate };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>The StreamingAssets folder beside the running program.</summary>
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>
        /// Only sets a flag on PlayerLoop, where a Unity player closes the application.
        /// </summary>
        public static void Quit() { PlayerLoop.QuitRequested = true; }
    }
}
