// Stand-in for Jin, the maker's core and audio library, which no registry serves: only the members
// the game's code calls. AudioManager stands in for the sound device: it plays nothing, it keeps which
// looping clips are playing and logs each play and stop.
using System.Collections.Generic;
using UnityEngine;

namespace Jin.Core
{
    /// <summary>
    /// One instance for the whole program, made on first use.
    /// </summary>
    public class SingletonGlobal<T> : MonoBehaviour where T : SingletonGlobal<T>, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }
    }
}

namespace Jin.Audio
{
    public class AudioManager : Jin.Core.SingletonGlobal<AudioManager>
    {
        public enum TypesAudioSource { Music, Sfx }

        private readonly HashSet<AudioClip> playing = new HashSet<AudioClip>();

        public void PlaySound(AudioClip clip, TypesAudioSource type, bool loop)
        {
            if (loop)
                playing.Add(clip);
            Debug.Log(string.Format("{0} {1} plays", type, clip.name));
        }

        public bool IsPlaying(AudioClip clip)
        {
            return playing.Contains(clip);
        }

        public void StopSound(AudioClip clip, float fade)
        {
            playing.Remove(clip);
            Debug.Log(string.Format("{0} stops", clip.name));
        }
    }
}
