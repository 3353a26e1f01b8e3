// Plain stand-in for the Unity engine (headless): UI graphics and controls that only hold their values.
namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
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

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        Sprite _sprite;
        float _fill = 1f;
        public Sprite sprite { get => _sprite; set => _sprite = value; }
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
        public Type type { get; set; }
    }

    public class Text : MaskableGraphic
    {
        string _text = "";
        int _fontSize = 14;
        public virtual string text { get => _text; set => _text = value ?? ""; }
        public FontStyle fontStyle { get; set; }
        public int fontSize { get => _fontSize; set => _fontSize = value; }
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
        float _value, _min, _max = 1f;
        public float minValue { get => _min; set { _min = value; _value = Clamp(_value); } }
        public float maxValue { get => _max; set { _max = value; _value = Clamp(_value); } }
        public virtual float value { get => _value; set => _value = Clamp(value); }
        float Clamp(float v) => _min <= _max ? Mathf.Clamp(v, _min, _max) : Mathf.Clamp(v, _max, _min);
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
