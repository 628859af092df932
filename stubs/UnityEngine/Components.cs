// Stand-in for the Unity engine: animation, audio and UI components that the home scene holds.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; set; } = 1;
        public float time { get; set; }
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] { get { return states[name]; } }

        // The state that the last Play started, null before any.
        public AnimationState current { get; private set; }

        // Given by the scene: a clip of that name and length.
        public void AddClip(string name, float length)
        {
            states[name] = new AnimationState { name = name, length = length };
        }

        public bool Play(string animation)
        {
            current = states[animation];
            return true;
        }
    }

    // Plays from the moment its object is in the scene until stopped.
    public class AudioSource : Component
    {
        bool stopped;

        public bool isPlaying { get { return !stopped && gameObject.inScene; } }

        public void Stop()
        {
            stopped = true;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> levels = new Dictionary<string, float>();

        // The mixer's exposed parameters, each at 0 dB.
        public AudioMixer(params string[] exposed)
        {
            foreach (string parameter in exposed)
            {
                levels[parameter] = 0;
            }
        }

        public bool SetFloat(string name, float value)
        {
            if (!levels.ContainsKey(name))
            {
                return false;
            }
            levels[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return levels.TryGetValue(name, out value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }

    public class Image : Component
    {
        public Color32 color { get; set; }
    }
}
