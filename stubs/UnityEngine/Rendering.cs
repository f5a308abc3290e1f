// Stand-in for the Unity engine's rendering and audio: placeholders that draw and play nothing.
// A renderer's bounds are a box one unit square at the object's position, times its lossyScale; a
// text's box is as wide as its characters, a fixed width each.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_material;
        const float k_characterWidth = 0.5f;

        public Material material
        {
            get { return m_material ?? (m_material = new Material()); }
            set { m_material = value; }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                TextMesh text = GetComponent<TextMesh>();
                float width = text == null ? 1f : (text.text ?? string.Empty).Length * k_characterWidth;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x) * width, Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override Component CloneComponent()
        {
            var copy = (Renderer)base.CloneComponent();
            copy.m_material = m_material == null ? null : new Material { color = m_material.color };
            return copy;
        }
    }

    public class MeshRenderer : Renderer { }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = Enumerable.Repeat(Color.white, 5).ToArray();

        internal override Component CloneComponent()
        {
            var copy = (ParticleAnimator)base.CloneComponent();
            copy.colorAnimation = (Color[])colorAnimation.Clone();
            return copy;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;

        // Nothing is ever heard, so nothing is playing.
        public bool isPlaying { get { return false; } }

        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000f;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 480 here, unlike Unity, which reports the actual window or display size
        /// in pixels.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    // An orthographic camera looking along +z; its rotation is ignored.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Takes the first enabled camera on any active object, with no regard to tags, whereas
        /// Unity's main is the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                return Host.LiveObjects().Where(go => go.activeInHierarchy)
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public static Camera mainCamera { get { return main; } }
        /// <summary>
        /// Always main here; in Unity, current is the camera rendering at that moment and is null
        /// outside rendering.
        /// </summary>
        public static Camera current { get { return main; } }

        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }
        public static float GetScreenWidth() { return Screen.width; }
        public static float GetScreenHeight() { return Screen.height; }

        Vector3 HalfView { get { return new Vector3(orthographicSize * pixelWidth / pixelHeight, orthographicSize, 1f); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position, h = HalfView;
            return new Vector3(c.x + (position.x / pixelWidth * 2f - 1f) * h.x, c.y + (position.y / pixelHeight * 2f - 1f) * h.y, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position, h = HalfView;
            return new Vector3(((position.x - c.x) / h.x + 1f) / 2f * pixelWidth, ((position.y - c.y) / h.y + 1f) / 2f * pixelHeight, position.z - c.z);
        }

        // A ray from the screen point, on the camera's plane, straight into the scene.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), new Vector3(0f, 0f, 1f));
        }
    }
}
