// Stand-in for Unity's UI: Image, Text and Slider keep what the screen would show.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    /// <summary>
    /// OnValueChanged is the method that the inspector wires to the slider.
    /// </summary>
    public class Slider : Behaviour
    {
        public float value;
        public System.Action onValueChanged;
    }
}
