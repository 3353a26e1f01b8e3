// Plain stand-in for the Unity engine (headless): UI graphics and controls that only hold their values.
namespace UnityEngine
{
    /// <summary>
    /// Only Normal and Italic exist here; Unity also has Bold (1) and BoldAndItalic (3).
    /// </summary>
    public enum FontStyle { Normal, Italic = 2 }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Color _color = Color.white;
        public virtual Color color { get => _color; set => _color = value; }

        /// <summary>The object's RectTransform; a plain Transform is swapped for one on first use.</summary>
        public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
    }

    public class Image : Graphic
    {
        Sprite _sprite;
        float _fill = 1f;
        public Sprite sprite { get => _sprite; set => _sprite = value; }
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        string _text = "";
        public virtual string text { get => _text; set => _text = value ?? ""; }
        public FontStyle fontStyle { get; set; }
        public bool resizeTextForBestFit { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        bool _interactable = true;
        public bool interactable { get => _interactable; set => _interactable = value; }
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        float _value;
        /// <summary>
        /// Always clamped to 0..1, Unity's default range; there is no minValue or maxValue here.
        /// </summary>
        public virtual float value { get => _value; set => _value = Mathf.Clamp01(value); }
    }

    public class Toggle : Selectable
    {
        bool _isOn = true;
        public bool isOn { get => _isOn; set => _isOn = value; }
    }

    public class InputField : Selectable
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public Graphic placeholder { get; set; }
    }
}
