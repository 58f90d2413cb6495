// Stand-in for Unity's audio: blank clips with a name and a length, and sources that print what they play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        float clipEnd = -1;
        List<float> oneShotEnds = new List<float>();
        float volumeValue = 1;

        public float volume
        {
            get { return volumeValue; }
            set
            {
                value = Mathf.Clamp01(value);
                if (value != volumeValue)
                {
                    volumeValue = value;
                    // Unlike Unity, which prints nothing, a changed volume is written to the
                    // game's output.
                    Engine.Print(name + " volume " + value.ToString("F1"));
                }
            }
        }

        public bool isPlaying
        {
            get { return gameObject.activeInHierarchy && Sounding(); }
        }

        bool Sounding()
        {
            return (clipEnd >= 0 && (loop || Time.time < clipEnd)) || oneShotEnds.Exists(end => Time.time < end);
        }

        public void Play()
        {
            if (clip == null || !gameObject.activeInHierarchy)
            {
                return;
            }
            clipEnd = Time.time + clip.length;
            Engine.Print(name + " plays " + clip.name + (loop ? " (loop)" : ""));
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null || !gameObject.activeInHierarchy)
            {
                return;
            }
            oneShotEnds.Add(Time.time + clip.length);
            Engine.Print(name + " plays " + clip.name);
        }

        public void Stop()
        {
            if (Sounding())
            {
                // Unlike Unity, which prints nothing, stopping a sounding source is written to the
                // game's output.
                Engine.Print(name + " stops");
            }
            clipEnd = -1;
            oneShotEnds.Clear();
        }

        public void Pause()
        {
            if (Sounding())
            {
                Engine.Print(name + " pauses");
            }
            clipEnd = -1;
        }

        internal void Awake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}
