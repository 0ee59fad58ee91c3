// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): the text, image and
// button components that the scripts set, and the button's click event. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public bool fillClockwise = true;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}
