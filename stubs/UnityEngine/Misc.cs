// Stand-in for the Unity engine (not Unity): visual effects, UI text, scenes, JSON, resources and
// the asset types the scripts name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimatorOverrideController : Object { }

    public static class JsonUtility
    {
        // Public fields only, as Unity serializes them.
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        foreach (JsonPropertyInfo p in info.Properties.Where(p => !(p.AttributeProvider is FieldInfo)).ToList())
                        {
                            info.Properties.Remove(p);
                        }
                    },
                },
            },
        };
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions(options) { WriteIndented = true };
        public static string ToJson(object obj, bool prettyPrint) => JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Resources
    {
        /// <summary>A file of the project's Resources folder, null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) { return null; }
            if (typeof(T) == typeof(Audio.AudioMixer)) { return Audio.AudioMixer.Read(file) as T; }
            return null;
        }
    }
}

namespace UnityEngine.VFX
{
    public class VisualEffectAsset : Object { }

    public class VisualEffect : Behaviour
    {
        /// <summary>The events this effect was sent, oldest first.</summary>
        public readonly List<string> SentEvents = new List<string>();
        public VisualEffectAsset visualEffectAsset { get; set; }
        public void SendEvent(string eventName) { SentEvents.Add(eventName); }
        /// <summary>No particles are simulated.</summary>
        public int aliveParticleCount => 0;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { PlayerLoop.RequestScene(sceneBuildIndex); }
    }
}
