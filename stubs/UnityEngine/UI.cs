// The engine's stand-in (not Unity): the UI components the scripts use, and CanvasScaler's per-frame
// scaling that AdaptiveCanvasScaler overrides.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        /// <summary>The listeners the scene binds to the button, called when it is pressed.</summary>
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke()
            {
                foreach (var call in listeners.ToArray()) call();
            }
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>What the event system does when a person presses the button.</summary>
        public void Press() => onClick.Invoke();
    }

    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : MonoBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }

        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }

        protected ScaleMode m_UiScaleMode = ScaleMode.ScaleWithScreenSize;
        protected Vector2 m_ReferenceResolution = new Vector2(800, 600);
        protected ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
        protected float m_MatchWidthOrHeight;
        protected float m_ReferencePixelsPerUnit = 100;

        public ScaleMode uiScaleMode { get => m_UiScaleMode; set => m_UiScaleMode = value; }
        public Vector2 referenceResolution { get => m_ReferenceResolution; set => m_ReferenceResolution = value; }
        public ScreenMatchMode screenMatchMode { get => m_ScreenMatchMode; set => m_ScreenMatchMode = value; }
        public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = value; }

        Canvas Canvas => GetComponent<Canvas>();

        /// <summary>Every frame the canvas takes the screen's size in its own units, then the scale is worked out again.</summary>
        protected virtual void Update() => Handle();

        protected virtual void Handle()
        {
            var scale = Canvas.scaleFactor > 0 ? Canvas.scaleFactor : 1f;
            if (transform is RectTransform rect) rect.sizeDelta = new Vector2(Screen.width / scale, Screen.height / scale);
            // Any mode other than ScaleWithScreenSize gives a factor of 1. So ConstantPhysicalSize
            // ignores screen DPI and ConstantPixelSize ignores a set scale factor, unlike Unity.
            if (m_UiScaleMode == ScaleMode.ScaleWithScreenSize) HandleScaleWithScreenSize();
            else SetScaleFactor(1f);
        }

        protected virtual void HandleScaleWithScreenSize()
        {
            // m_ScreenMatchMode is ignored, so Expand and Shrink blend like MatchWidthOrHeight.
            // Unity takes the smaller or the larger ratio for those two modes.
            var log = Mathf.Lerp(Mathf.Log(Screen.width / m_ReferenceResolution.x, 2), Mathf.Log(Screen.height / m_ReferenceResolution.y, 2), m_MatchWidthOrHeight);
            SetScaleFactor(Mathf.Pow(2, log));
        }

        protected void SetScaleFactor(float scaleFactor) => Canvas.scaleFactor = scaleFactor;
        protected void SetReferencePixelsPerUnit(float referencePixelsPerUnit) => Canvas.referencePixelsPerUnit = referencePixelsPerUnit;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public RaycastResult pointerPressRaycast { get; set; }
    }
}
