using UnityEngine;

namespace PRIDALIN
{
    // Input that scripts switch off to block taps while an animation runs, and on again after it:
    // while it is off, no button, key or touch is reported.
    public static class InputX
    {
        public static bool enabled = true;

        public static Vector3 mousePosition => Input.mousePosition;
        public static int touchCount => enabled ? Input.touchCount : 0;
        public static bool GetMouseButton(int button) => enabled && Input.GetMouseButton(button);
        public static bool GetMouseButtonDown(int button) => enabled && Input.GetMouseButtonDown(button);
        public static bool GetMouseButtonUp(int button) => enabled && Input.GetMouseButtonUp(button);
        public static bool GetKeyUp(KeyCode key) => enabled && Input.GetKeyUp(key);
    }
}
