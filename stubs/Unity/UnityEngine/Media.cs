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
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot;   // the clip of the last PlayOneShot

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    }

    public sealed class Animation : Behaviour
    {
        public string lastPlayed;   // the name given to the last Play
        public bool Play(string animation) { lastPlayed = animation; return true; }
    }

    public sealed class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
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
        internal Texture2D() { }
    }
}
