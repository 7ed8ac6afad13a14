// Stands in for the ControlFreak2 input plug-in, which can't be had here: the game reads an input
// state that a host sets. Buttons, keys (by KeyCode name) and mouse buttons ("Mouse0", "Mouse1")
// share one set of names; a "Down" is true only in the frame the press came.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, int> pressFrame = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Host: the input goes down before the next frame and stays held until Release.</summary>
        public static void Hold(string name)
        {
            if (held.Add(name))
            {
                pressFrame[name] = Time.frameCount + 1;
            }
        }

        public static void Release(string name) => held.Remove(name);

        public static void SetAxis(string name, float value) => axes[name] = value;

        public static bool GetButton(string name) => held.Contains(name);

        public static bool GetButtonDown(string name) => held.Contains(name) && pressFrame[name] == Time.frameCount;

        public static float GetAxis(string name) => axes.GetValueOrDefault(name);

        public static bool GetMouseButtonDown(int button) => GetButtonDown("Mouse" + button);

        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    }

    public static class CFCursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }
}
