// Stand-in for the Unity engine, written for running the game's scripts outside Unity: audio components that keep their state (no sound is played).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Keeps its state: isPlaying turns true on Play and stays true until Stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float m_Volume = 1f;
        bool m_Playing;

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying { get { return m_Playing; } }

        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
    }

    public class AudioListener : Behaviour { }
}
