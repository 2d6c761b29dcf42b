// Stand-in for Unity's UI, events and event system (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems, and Canvas and CanvasGroup of UnityEngine). Nothing is drawn: the
// host delivers clicks to buttons and says when its pointer is over a UI object.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        // A click as the host delivers it: onClick runs when the button is active and interactable.
        public bool Click()
        {
            if (!interactable || !gameObject.activeInHierarchy)
                return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void RemoveListener(UnityAction call) => _listeners.Remove(call);
        public void RemoveAllListeners() => _listeners.Clear();

        public void Invoke()
        {
            foreach (var l in _listeners.ToList())
                l();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        // Set by the host while the pointer it delivers is over a UI object.
        public bool pointerOverUI;

        public bool IsPointerOverGameObject() => pointerOverUI;
    }
}
