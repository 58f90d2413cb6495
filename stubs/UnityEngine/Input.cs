// Stand-in for Unity's Input: the game reads it; the example (the player's side) sets it before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Escape,
        LeftArrow,
        RightArrow,
        UpArrow,
        DownArrow
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static HashSet<KeyCode> up = new HashSet<KeyCode>();
        static HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static List<Touch> touches = new List<Touch>();
        static bool mouseDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis that was never set reads 0 here, unlike Unity, which throws an
            // ArgumentException for an axis not defined in its input settings.
            axes.TryGetValue(axisName, out value);
            return value;
        }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        // The player's side: what the example feeds in for the next frame.
        public static void Press(KeyCode key)
        {
            Hold(key);
            releaseNext.Add(key);
        }

        public static void Hold(KeyCode key)
        {
            down.Add(key);
            held.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void Click()
        {
            mouseDown = true;
        }

        public static void AddTouch(TouchPhase phase, float x, float y)
        {
            touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            touches.Clear();
            mouseDown = false;
            foreach (KeyCode key in releaseNext)
            {
                Release(key);
            }
            releaseNext.Clear();
        }
    }
}
