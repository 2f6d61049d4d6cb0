// Stand-in for the Unity engine: camera, animator, audio, particles, sprites and UI as plain state;
// art and sound clips are blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    /// <summary>
    /// Keeps the parameters it is given; a trigger holds the frame it was last set in.
    /// </summary>
    public class Animator : Component
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public bool GetBool(string name) => parameters.GetValueOrDefault(name) is true;
        public float GetFloat(string name) => parameters.GetValueOrDefault(name) as float? ?? 0;

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) != value)
            {
                Engine.Print($"{gameObject.name} {name} = {value}");
            }
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            if (!(parameters.GetValueOrDefault(name) is int last && last >= Engine.frame - 1))
            {
                Engine.Print($"{gameObject.name} trigger {name}");
            }
            parameters[name] = Engine.frame;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays until stopped, since clips are blank.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;
        private float level = 1;
        private bool paused;

        public bool isPlaying { get; private set; }

        public float volume
        {
            get => level;
            set
            {
                if (value != level)
                {
                    level = value;
                    Report($"volume {value:F2}");
                }
            }
        }

        public void Play()
        {
            isPlaying = true;
            paused = false;
            Report("played");
        }

        public void Stop()
        {
            if (isPlaying || paused)
            {
                isPlaying = paused = false;
                Report("stopped");
            }
        }

        public void Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
                paused = true;
                Report("paused");
            }
        }

        public void UnPause()
        {
            if (paused)
            {
                isPlaying = true;
                paused = false;
                Report("resumed");
            }
        }

        private void Report(string what) => Engine.Print($"sound {clip.name} {what}");
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        /// <summary>
        /// Play only sets the flag, so nothing is emitted. Unlike Unity, a non-looping system never
        /// stops by itself when its duration ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount;
    }

    public class Slider : Component
    {
        /// <summary>
        /// Unity's Slider starts at 0, clamps its value to minValue..maxValue and raises
        /// onValueChanged. This field starts at 1, clamps nothing and notifies nothing.
        /// </summary>
        public float value = 1;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
    }
}
