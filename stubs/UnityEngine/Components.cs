// Stand-in for the Unity engine: the built-in components, UI, events, scenes and services the
// scripts call. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // Contacts are tested on circles of this radius around the object's position.
    public class Collider2D : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    public class Animator : Component
    {
        // No animation is played here, so a trigger has nothing to start.
        public void SetTrigger(string name) { }
    }

    public struct LayerMask { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Pixels of a fixed screen map to world units by the camera's position and half height.
    public class Camera : Component
    {
        /// <summary>
        /// The screen is fixed at 800 by 600 pixels here, whatever the display, unlike Unity's
        /// Camera, which uses the actual screen size.
        /// </summary>
        const float ScreenWidth = 800f, ScreenHeight = 600f;

        public float orthographicSize = 5f;

        public static Camera main
            => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 pixels)
        {
            float unit = 2f * orthographicSize / ScreenHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (pixels.x - ScreenWidth / 2f) * unit, centre.y + (pixels.y - ScreenHeight / 2f) * unit, centre.z + pixels.z);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float time { get; internal set; }

        /// <summary>
        /// deltaTime is always 0.02 s times timeScale here; in Unity it is the measured length of
        /// the last frame.
        /// </summary>
        public static float deltaTime => Engine.frameLength * timeScale;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, int> pressedInFrame = new Dictionary<string, int>();

        /// <summary>
        /// Unity's mousePosition is read-only and Unity has no SetAxis or SetButton; the host feeds
        /// input through these.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static bool GetButton(string buttonName) => pressedInFrame.ContainsKey(buttonName);

        public static bool GetButtonDown(string buttonName)
            => pressedInFrame.TryGetValue(buttonName, out int frame) && frame == Engine.frameCount;

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void SetButton(string buttonName, bool held)
        {
            if (!held)
            {
                pressedInFrame.Remove(buttonName);
            }
            else if (!pressedInFrame.ContainsKey(buttonName))
            {
                pressedInFrame[buttonName] = Engine.frameCount;
            }
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
    }
}
