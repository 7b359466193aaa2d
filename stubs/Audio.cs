// Stands in for the Unity engine: audio as state only, no device.
using System;

namespace UnityEngine
{
    public static class AudioSettings
    {
        /// <summary>
        /// This stub fixes the rate at 48000, whereas Unity reports the mixer's actual output rate.
        /// </summary>
        public static int outputSampleRate => 48000;
    }

    public sealed class AudioClip : Object
    {
        float[] data = new float[0];
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };

        public bool SetData(float[] data, int offsetSamples)
        {
            int at = offsetSamples * channels;
            Array.Copy(data, 0, this.data, at, Math.Min(data.Length, this.data.Length - at));
            return true;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int at = offsetSamples * channels;
            Array.Copy(this.data, at, data, 0, Math.Min(data.Length, this.data.Length - at));
            return true;
        }
    }

    /// <summary>Playing lasts the clip's length in unscaled time (for ever when looping), until Stop or the source goes off.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend;
        public bool loop, playOnAwake = true;
        bool playing;
        double start, oneShotEnd;

        public bool isPlaying => live && ((playing && clip != null && (loop || Engine.unow - start < clip.length)) || Engine.unow < oneShotEnd);

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            start = Engine.unow;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) oneShotEnd = Math.Max(oneShotEnd, Engine.unow + clip.length);
        }

        public void Stop() { playing = false; oneShotEnd = 0; }

        internal override void Live(bool on)
        {
            if (!on) Stop();
            else if (playOnAwake) Play();
        }
    }

    /// <summary>
    /// In this stub the filters only store values, whereas Unity's filters alter the source's
    /// sound.
    /// </summary>
    public sealed class AudioLowPassFilter : Behaviour { public float cutoffFrequency = 5000f; }
    public sealed class AudioDistortionFilter : Behaviour { public float distortionLevel = 0.5f; }
}
