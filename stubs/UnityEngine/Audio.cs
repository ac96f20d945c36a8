// Stand-in for the Unity engine (not Unity): silent audio. A clip has a length; a source plays
// for that long; the mixer keeps its exposed parameters.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        /// <summary>
        /// Keeps only the name and length; channels and stream are ignored and no sample data
        /// exists, unlike a Unity clip.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        float playedAt = float.NegativeInfinity;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        /// <summary>
        /// Play only records the start time; no sound is made, and volume and the mixer group
        /// change nothing in this stub.
        /// </summary>
        public void Play() { playedAt = Time.time; }
        /// <summary>True for the clip's length after Play.</summary>
        public bool isPlaying => clip != null && Time.time < playedAt + clip.length;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixer : Object
    {
        readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
        readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        /// <summary>A mixer file: {"Groups": ["Master", "Master/Sound"], "Exposed": {"MasterVolume": 0}}.</summary>
        internal static AudioMixer Read(string file)
        {
            var m = new AudioMixer { name = Path.GetFileNameWithoutExtension(file) };
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            foreach (JsonElement g in doc.RootElement.GetProperty("Groups").EnumerateArray())
            {
                m.groups.Add(new AudioMixerGroup { name = g.GetString() });
            }
            foreach (JsonProperty p in doc.RootElement.GetProperty("Exposed").EnumerateObject())
            {
                m.exposed[p.Name] = p.Value.GetSingle();
            }
            return m;
        }
        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name)) { return false; }
            exposed[name] = value;
            return true;
        }
        public AudioMixerGroup[] FindMatchingGroups(string subPath) => groups.Where(g => g.name.Split('/').Last() == subPath || g.name == subPath).ToArray();
    }
}
