// Stand-in for Unity's UI components: plain images, texts and buttons. A click is what the host or
// a test does to a button on the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public bool raycastTarget = true;
        public float alpha { get; private set; } = 1f;
        // Plain: the alpha is taken at once, whatever the duration.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A disabled or inactive button ignores the click.
        public bool click()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return false;
            }
            onClick.Invoke();
            return true;
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(l => l());
        }
    }
}
