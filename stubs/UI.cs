// Stand-in for the Unity engine (not rebuilt): UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems
// and UnityEngine.SceneManagement, with the members the scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> m_listCalls = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_listCalls.Add(call);
        public void RemoveListener(UnityAction call) => m_listCalls.Remove(call);
        public void Invoke() => m_listCalls.ToList().ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class ScrollRect : Component { }
}

namespace UnityEngine.EventSystems
{
    // Unity's event system; the scripts name the namespace only.
    public class EventSystem : Component { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        // The scene opens at the end of the frame; an unknown name is an error.
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.LoadSceneAsync(sceneName);
    }
}
