// A plain stand-in for the Unity engine's UI, events and scene manager, not the engine: only the
// members that src/ and the example call.

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Image : Component
    {
        public Color color = new Color(1.0f, 1.0f, 1.0f);
    }

    public class Text : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static int activeIndex;

        public static void LoadScene(int sceneBuildIndex)
        {
            activeIndex = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeIndex };
        }
    }
}
