// Stand-in for the Unity engine (not Unity): scene loading and the input field.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static int? requested;

        /// <summary>The host's scene builder, called with the index once the frame that asked for a load ends.</summary>
        public static Action<int> loader;

        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class InputField : Component
    {
        internal static InputField focused;

        public string text = "";
        /// <summary>0: no limit.</summary>
        public int characterLimit;

        public void ActivateInputField() => focused = this;
    }
}
