// Stand-in for Unity's UI components (UnityEngine.UI): the fields the game's scripts read and write.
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

    public class Toggle : Behaviour { public bool isOn; }

    public class Slider : Behaviour { public float value; }

    public class InputField : Behaviour { public string text = ""; }
}
