// Stand-in for UnityEngine's Input, KeyCode, Event and EventType (Unity is not available here).
// Host hooks (not Unity API): Input.SetAxis, Input.SetKeyDown, the
// Input.acceleration setter, the Event.current setter and Engine.QueueEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), downKeys = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; set; }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        /// <summary>Host hook: the axis keeps this value until set again.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>Host hook: a tap of the key; GetKeyDown is true during the next frame.</summary>
        public static void SetKeyDown(KeyCode key) { pendingKeys.Add(key); }

        public static bool GetKeyDown(KeyCode key) { return downKeys.Contains(key); }

        internal static void NewFrame()
        {
            downKeys = pendingKeys; pendingKeys = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            axes.Clear();
            pendingKeys.Clear(); downKeys.Clear();
            acceleration = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    /// <summary>A GUI event handed to OnGUI; the host sets current (or queues it with Engine.QueueEvent).</summary>
    public class Event
    {
        public static Event current { get; set; }

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }

        public Event() { }
    }

    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseDrag = 3,
        [Obsolete("Use MouseDown instead (UnityUpgradable) -> MouseDown")] mouseDown = 0,
        [Obsolete("Use MouseUp instead (UnityUpgradable) -> MouseUp")] mouseUp = 1,
        [Obsolete("Use MouseDrag instead (UnityUpgradable) -> MouseDrag")] mouseDrag = 3,
    }
}
