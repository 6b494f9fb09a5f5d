/*
 * Plays the loaded song from a second AudioSource added beside a given one. It copies that
 * source's mixer routing, volume and 3D falloff, so the song is heard from the same spot and
 * range. Initialize must run before SetPlaying, which only calls Play or Stop when the requested
 * state differs from the last one.
 */
using UnityEngine;

namespace JesterSong
{
    public sealed class JesterMusic : MonoBehaviour
    {
        AudioSource music;
        bool playing;

        internal void Initialize(AudioSource original)
        {
            music = original.gameObject.AddComponent<AudioSource>();
            music.playOnAwake = false;
            music.clip = Plugin.Song;
            music.loop = true;
            music.outputAudioMixerGroup = original.outputAudioMixerGroup;
            music.volume = original.volume;
            music.priority = original.priority;
            music.spatialBlend = original.spatialBlend;
            music.spatialize = original.spatialize;
            music.dopplerLevel = original.dopplerLevel;
            music.spread = original.spread;
            music.minDistance = original.minDistance;
            music.maxDistance = original.maxDistance;
            music.rolloffMode = original.rolloffMode;

            // A custom rolloff needs its curve copied separately, because copying rolloffMode
            // alone does not carry the curve.
            if (original.rolloffMode == AudioRolloffMode.Custom)
                music.SetCustomCurve(AudioSourceCurveType.CustomRolloff, original.GetCustomCurve(AudioSourceCurveType.CustomRolloff));
        }

        internal void SetPlaying(bool shouldPlay)
        {
            if (playing == shouldPlay)
                return;

            playing = shouldPlay;

            if (playing)
                music.Play();
            else
                music.Stop();
        }

        /// <summary>
        /// Disabling the component or its object stops the looping song and resets the flag.
        /// </summary>
        void OnDisable()
        {
            SetPlaying(false);
        }
    }
}
