// Stand-in for Unity's input and picking. There is no renderer, so what the finger is over is said
// by the player (Engine.Pointer); Physics.Raycast hits that object when it is active and its
// collider enabled. Mouse buttons and touches are set by the player for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        internal static readonly bool[] down = new bool[3], up = new bool[3];
        internal static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        // Buttons count for one frame; a finger stays down, still, until it has ended.
        internal static void EndFrame()
        {
            for (int b = 0; b < 3; b++) down[b] = up[b] = false;
            GUI.click = null;
            touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int t = 0; t < touches.Count; t++) touches[t] = new Touch { fingerId = touches[t].fingerId, position = touches[t].position, phase = TouchPhase.Stationary, tapCount = touches[t].tapCount };
        }
    }

    public struct Ray { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            GameObject over = Engine.Pointer;
            if (over == null || !over.activeInHierarchy) return false;
            Collider collider = over.GetComponent<Collider>();
            if (!collider.enabled) return false;
            hitInfo.collider = collider;
            return true;
        }
    }
}
