// Stand-in for the Unity engine (UnityEngine): audio, animation, particles, camera and textures (state only, nothing is played or drawn), written from the game's calls, not Unity's source.
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
    }

    public sealed class AudioSource : Behaviour
    {
        bool paused;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot;   // the clip of the last PlayOneShot

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
        public void PlayOneShot(AudioClip clip, float volumeScale) => lastOneShot = clip;
    }

    public sealed class Animation : Behaviour
    {
        public string lastPlayed;   // the name given to the last Play
        public bool isPlaying { get; private set; }
        public bool Play(string animation) { lastPlayed = animation; isPlaying = true; return true; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class Camera : Behaviour
    {
        // The first enabled camera on a live active object.
        public static Camera main => Engine.LiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy);

        public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(position.x + Screen.width / 2f, position.y + Screen.height / 2f, position.z);
    }

    public class Texture : Object
    {
        internal Texture() { }
    }

    public sealed class Texture2D : Texture
    {
        // Size from a PNG header; 0 for an empty placeholder file.
        internal Texture2D(byte[] file)
        {
            if (file.Length >= 24 && file[1] == 'P' && file[2] == 'N' && file[3] == 'G')
            {
                width = file[16] << 24 | file[17] << 16 | file[18] << 8 | file[19];
                height = file[20] << 24 | file[21] << 16 | file[22] << 8 | file[23];
            }
        }
        public int width { get; }
        public int height { get; }
    }
}
