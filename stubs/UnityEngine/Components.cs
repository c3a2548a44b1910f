// Stand-in for the Unity engine, written for running the game's scripts outside Unity: Animator, ParticleSystem, Renderer, Canvas, Camera and NavMeshAgent.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps parameters; no animation is played.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public bool GetBool(string name) { bool value; return m_Bools.TryGetValue(name, out value) && value; }
    }

    /// <summary>Keeps its play state and simulated time; no particles.</summary>
    public class ParticleSystem : Component
    {
        bool m_Playing;
        bool m_Paused;
        float m_Time;
        public float startDelay;

        public bool isPlaying { get { return m_Playing; } }
        public bool isPaused { get { return m_Paused; } }
        public float time { get { return m_Time; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { m_Playing = true; m_Paused = false; }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { m_Playing = false; m_Paused = true; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { m_Playing = false; m_Paused = false; m_Time = 0; }

        /// <summary>Advances (or restarts then advances) the simulation by t seconds and leaves the system paused, as Unity does.</summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            if (restart) m_Time = 0;
            m_Time += t;
            m_Playing = false;
            m_Paused = true;
        }
    }

    /// <summary>Every active, enabled renderer counts as visible: its object gets OnBecameVisible on the first frame it is so (OnBecameInvisible when it stops being so).</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        [NoCopy] internal bool m_Visible;
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active, enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindAll(typeof(Camera), false))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Moves its transform in a straight line toward the destination at speed (units per scaled
    /// second) each frame while not stopped, halting within stoppingDistance, and turns it to face
    /// the way it moves.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public float radius = 0.5f;
        public float height = 2f;
        public bool isStopped;
        Vector3 m_Destination;
        bool m_HasPath;

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }

        internal void Advance()
        {
            if (!m_HasPath || isStopped) return;
            Transform t = transform;
            Vector3 pos = t.position;
            Vector3 to = m_Destination - pos;
            float dist = to.magnitude;
            if (dist <= stoppingDistance || dist < 1e-5f) return;
            float step = speed * Time.deltaTime;
            if (step <= 0) return;
            float move = Mathf.Min(step, dist - stoppingDistance);
            t.position = pos + to / dist * move;
            Vector3 flat = new Vector3(to.x, 0, to.z);
            if (flat.sqrMagnitude > 1e-8f) t.rotation = Quaternion.LookRotation(flat);
        }
    }
}
