// Stand-in for Unity's UI package (UnityEngine.UI) and UnityEvent: buttons whose onClick the host
// invokes, sliders, images and the content size fitter, with no drawing.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        float v;
        public float value { get => v; set => v = Math.Clamp(value, 0, 1); }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class ContentSizeFitter : MonoBehaviour
    {
        public enum FitMode { Unconstrained, PreferredSize }
        public FitMode horizontalFit;
    }
}
