/*
 * Stand-in for the Unity engine's built-in components (UnityEngine): Camera, Animator, Animation,
 * AudioSource, SpriteRenderer, colliders, ParticleSystem and RectTransformUtility. They keep the
 * state the game sets and reads back; nothing is drawn, heard or simulated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera; screen points map the view onto Screen.width x Screen.height.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The enabled camera tagged "MainCamera", else the one named "Main Camera", else the first.</summary>
        public static Camera main
        {
            get
            {
                List<Camera> cameras = EngineLoop.s_Components.OfType<Camera>().Where(c => !c.m_Destroyed && c.isActiveAndEnabled).ToList();
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera"))
                    ?? cameras.FirstOrDefault(c => c.name == "Main Camera")
                    ?? cameras.FirstOrDefault();
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = position - transform.position;
            float halfHeight = orthographicSize, halfWidth = orthographicSize * aspect;
            return new Vector3((local.x / halfWidth * 0.5f + 0.5f) * Screen.width, (local.y / halfHeight * 0.5f + 0.5f) * Screen.height, local.z);
        }
    }

    public struct AnimatorStateInfo
    {
    }

    /// <summary>Keeps its controller. No state machine runs, so triggers and played states change nothing.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetTrigger(string name) { }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { }

        public void Update(float deltaTime) { }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>One clip's playback state in a legacy Animation.</summary>
    public class AnimationState
    {
        public string name { get; internal set; }
        public float time { get; set; }
        public bool enabled { get; set; }
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!m_States.TryGetValue(name, out AnimationState state))
                    m_States[name] = state = new AnimationState { name = name };
                return state;
            }
        }

        public bool Play(string animation)
        {
            foreach (AnimationState other in m_States.Values)
                other.enabled = false;
            AnimationState state = this[animation];
            state.enabled = true;
            state.time = 0f;
            return true;
        }

        public void Sample() { }
    }

    /// <summary>
    /// Plays nothing aloud: a played clip counts as playing for its length (for ever when looped)
    /// while the source is active and enabled.
    /// </summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] private bool m_Playing;
        [NonSerialized] private double m_Started;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                return isActiveAndEnabled && m_Playing && clip != null && (loop || Time.s_Time - m_Started < clip.length);
            }
        }

        public void Play()
        {
            m_Playing = clip != null;
            m_Started = Time.s_Time;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }

    public class Renderer : Component
    {
        [NonSerialized] private Material m_Material;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get; set; }

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (m_Material == null)
                    m_Material = sharedMaterial != null ? new Material(sharedMaterial) : new Material { name = name };
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 point) { return false; }
    }

    /// <summary>A polygon of points around the object's position (scale and rotation not applied).</summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];

        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 p = point - (Vector2)transform.position;
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = points[i], b = points[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
                    inside = !inside;
            }
            return inside;
        }
    }

    public class ParticleSystem : Component
    {
    }

    /// <summary>Only named (nameof); nothing in it is used.</summary>
    public class CharacterController : Collider
    {
    }

    public static class RectTransformUtility
    {
        /// <summary>Whether the point lies in the rect placed at the transform's world position.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect == null)
                return false;
            Vector2 p = screenPoint - (Vector2)rect.position;
            return rect.rect.Contains(p);
        }
    }
}
