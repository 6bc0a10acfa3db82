// Stand-in for the Unity engine: camera, drawing, animation and sound. Nothing is drawn, animated
// or heard; each keeps the values it was given so that a run can read them back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;
        public float orthographicSize = 5f;
        /// <summary>
        /// Fixed at 16:9 here; Unity derives the aspect from the screen or render target.
        /// </summary>
        public float aspect = 16f / 9f;

        public static Camera main
        {
            get
            {
                GameObject go = Engine.objects.Find(o => o.activeInHierarchy && o.CompareTag("MainCamera") && o.GetComponent<Camera>() != null);
                return go?.GetComponent<Camera>();
            }
        }

        public static Camera current { get; internal set; }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x - 0.5f) * 2f * orthographicSize * aspect, center.y + (position.y - 0.5f) * 2f * orthographicSize, center.z + position.z);
        }

        internal bool Sees(Vector3 point)
        {
            Vector3 center = transform.position;
            return Math.Abs(point.x - center.x) < orthographicSize * aspect && Math.Abs(point.y - center.y) < orthographicSize;
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Behaviour
    {
        private Material ownMaterial;
        internal bool visible;

        public Material material => ownMaterial ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetTrigger(string name) => parameters[name] = true;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && value is true;

        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) && value is float f ? f : 0f;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Draws nothing, unlike Unity, which draws these in the editor's scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
