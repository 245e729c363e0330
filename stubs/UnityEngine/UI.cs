// Stand-in for Unity's UnityEngine.UI, .SceneManagement and .EventSystems: the members the game's scripts call.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        /// <summary>
        /// Not clamped to 0..1, unlike Unity's Slider.
        /// </summary>
        public float value;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary> Loads the scene once the running frame ends, as Unity does. </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pending = sceneName;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
