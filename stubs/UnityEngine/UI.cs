// Stand-in for the Unity engine, written from this project's calls (not Unity's code): the UI
// components and the scene manager.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public float fillAmount = 1; }
    public class Slider : Behaviour { public float value; }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new();
        internal override void Cloned() => onClick = new ButtonClickedEvent { listeners = new(onClick.listeners) };

        public class ButtonClickedEvent
        {
            internal List<Action> listeners = new();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public GameObject[] GetRootGameObjects() => Host.roots.ToArray();
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new() { buildIndex = Host.scene };
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.pending = sceneBuildIndex;

        /// <summary>progress rises over frames (0, 0.3, 0.6, 0.9), then the scene loads and isDone is true.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation { scene = sceneBuildIndex };
            Host.loads.Add(op);
            return op;
        }
    }
}
