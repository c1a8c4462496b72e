// Stand-in for Unity's UI, TextMeshPro, scene manager and events, not Unity itself: only the members that src/
// and the example call.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// The value is never clamped to min and max here, unlike Unity's Slider.
        /// </summary>
        public float minValue, maxValue = 1, value;
    }

    public class RawImage : MonoBehaviour
    {
        public Color color;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        // A click runs onClick only while the button is interactable and active in the hierarchy.
        public void OnPointerClick()
        {
            if (interactable && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loaded at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}
