// Stand-in for Unity's UI module (UnityEngine.UI) and UnityEngine.Events: not the engine, only the
// state the game's scripts set and read. Nothing is drawn; clicks are the host's calls.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        private float _fillAmount = 1;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Slider : Behaviour
    {
        private float _value;

        public float value { get { return _value; } set { _value = Mathf.Clamp01(value); } }
    }
}

namespace UnityEngine.Events
{
    /// <summary>Only named by a using in the scripts.</summary>
    public class UnityEvent { }
}
