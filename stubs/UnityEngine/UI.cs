// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: the widgets hold
// their values (Slider keeps its value in range); nothing is drawn and input comes from the host.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction l in listeners.ToArray())
                l();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        /// <summary>
        /// Unity clamps fillAmount to 0..1; here it is a plain field.
        /// </summary>
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        private float m_value;
        public float minValue;
        /// <summary>
        /// Changing minValue or maxValue here leaves the held value as it is, whereas Unity's
        /// Slider clamps it again to the new range.
        /// </summary>
        public float maxValue = 1f;

        public float value
        {
            get { return m_value; }
            set { m_value = System.Math.Max(minValue, System.Math.Min(maxValue, value)); }
        }
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;

        /// <summary>Set by the host while the player types.</summary>
        public bool isFocused { get; set; }
    }

    public class ScrollRect : MonoBehaviour
    {
        public float horizontalNormalizedPosition;
    }
}
