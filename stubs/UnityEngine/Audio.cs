// Stand-in for the Unity engine: AudioClip and AudioSource (the speaker prints `sound: CLIPNAME`).
using System;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; Console.WriteLine("sound: " + (clip != null ? clip.name : "")); }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("sound: " + (oneShot != null ? oneShot.name : "")); }
    }
}
