// Stands in for the Unity engine: Sprite, AudioClip, AudioSource, ParticleSystem and the sphere trigger
// collider. Nothing is drawn or heard: a clip that starts prints its name.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        private AudioClip m_clip;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// As in Unity, another clip stops the one playing.
        /// </summary>
        public AudioClip clip
        {
            get { return m_clip; }
            set
            {
                isPlaying = isPlaying && value == m_clip;
                m_clip = value;
            }
        }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("sound: " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("sound: " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }
}
