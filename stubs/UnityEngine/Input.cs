// Stand-in for the Unity engine (not Unity): mouse and keys, as the player delivers them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
    }

    public static class Input
    {
        static bool button;
        static bool buttonLastFrame;
        static bool buttonDown;
        static bool buttonUp;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int b) => b == 0 && button;
        public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;
        public static bool GetMouseButtonUp(int b) => b == 0 && buttonUp;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        /// <summary>The player's side: the mouse in screen pixels, the left button, a key down for the next frame.</summary>
        public static void SetMouse(Vector3 position) { mousePosition = position; }
        public static void SetButton(bool down) { button = down; }
        public static void PressKey(KeyCode key) { keys.Add(key); }

        internal static void BeginFrame()
        {
            buttonDown = button && !buttonLastFrame;
            buttonUp = !button && buttonLastFrame;
        }
        internal static void EndFrame()
        {
            buttonLastFrame = button;
            buttonDown = buttonUp = false;
            keys.Clear();
        }
    }
}
