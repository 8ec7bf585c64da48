// Engine stand-in (UnityEngine), runtime part: the components the scripts use (colliders, camera,
// renderer, sound, GUI textures and texts, light), physics queries, time, input, screen,
// application, saved settings, immediate-mode GUI and the enums the scripts name. Renderer, sound
// and light do no drawing or playing: they keep the state the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { A, D, W, Space, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum RuntimePlatform { WindowsPlayer, Android }
    public enum ScreenOrientation { Portrait, Landscape }
    public enum LightShadows { None, Hard }
    public enum ScaleMode { StretchToFill }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Visible here whenever it is enabled and its object is active, unlike Unity, where
        /// isVisible depends on whether a camera renders it.
        /// </summary>
        public bool isVisible => enabled && gameObject.active;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play and Pause only set isPlaying in this stub, unlike Unity, which plays sound.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class TextMesh : Component { public string text = ""; }
    public class GUIText : Behaviour { public string text = ""; }
    public class Light : Behaviour { public LightShadows shadows; }
    public class GUISkin : Object { }
    public class Texture : Object { }

    // Screen pixels, y from the bottom.
    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    // An axis-aligned box of the given size around its object's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        /// <summary>
        /// The box ignores rotation and scale, unlike Unity's colliders, which follow the
        /// transform.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            for (int i = 0; i < 3; i++)
                if (Mathf.Abs(a[i] - b[i]) >= (size[i] + other.size[i]) / 2) return false;
            return true;
        }

        internal bool Intersect(Vector3 origin, Vector3 direction, float length, out float distance)
        {
            Vector3 centre = transform.position;
            float near = 0, far = length;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                float low = centre[i] - size[i] / 2, high = centre[i] + size[i] / 2;
                if (Mathf.Abs(direction[i]) < 1e-9f)
                {
                    if (origin[i] < low || origin[i] > high) return false;
                    continue;
                }
                float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The mask ~0 here takes every layer, unlike Unity's default mask, which skips the Ignore
        /// Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Cast(origin, direction.normalized, float.PositiveInfinity, ~0, out hitInfo);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) => Cast(start, (end - start).normalized, Vector3.Distance(start, end), layerMask, out hitInfo);

        // The nearest active collider along the line.
        static bool Cast(Vector3 origin, Vector3 direction, float length, int layerMask, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (var collider in Host.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
                if (collider.Intersect(origin, direction, length, out float distance) && distance < hitInfo.distance)
                    hitInfo = new RaycastHit { transform = collider.transform, distance = distance };
            return hitInfo.transform != null;
        }
    }

    // Orthographic: orthographicSize is half the view's height in world units.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public Ray ScreenPointToRay(Vector3 position)
        {
            // Only an orthographic projection is handled here, unlike Unity's camera, which also
            // casts perspective rays.
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 offset = transform.rotation * new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0);
            return new Ray(transform.position + offset, transform.forward);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseDown;
        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Only button 0 can be down in this stub, unlike Unity, which also reports other mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 960;
        public static int height { get; internal set; } = 640;
        public static ScreenOrientation orientation;
    }

    public static class Application
    {
        internal static int? pendingLevel;
        public static RuntimePlatform platform { get; internal set; }
        public static int loadedLevel { get; internal set; }
        // The level loads at the end of the frame.
        public static void LoadLevel(int index) => pendingLevel = index;
    }

    // Kept in memory for the process.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    // Rects count y from the top. A button is clicked in the frame whose mouse-down point lies in
    // it; the buttons drawn this frame are kept so that the example can print and click them.
    public static class GUI
    {
        public static GUISkin skin;
        public static readonly List<(Rect rect, string text)> buttons = new List<(Rect, string)>();

        /// <summary>
        /// Draws nothing, unlike Unity.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }

        public static bool Button(Rect position, string text)
        {
            buttons.Add((position, text));
            return Input.mouseDown && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
