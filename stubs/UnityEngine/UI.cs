// Stand-in for Unity's UI components (UnityEngine.UI): the fields the game's scripts read and write.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Toggle : Behaviour
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
    }

    public class Slider : Behaviour
    {
        float v;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        /// <summary>
        /// The value is not clamped here, unlike Unity's Slider, which keeps it between minValue
        /// and maxValue.
        /// </summary>
        public float value { get => v; set { if (v == value) return; v = value; onValueChanged.Invoke(value); } }
    }

    public class InputField : Behaviour { public string text = ""; }
}
