// Stand-in for the Unity engine (not Unity's code): the UI components the scripts use. They draw nothing;
// they hold their state (public fields, so Instantiate copies them).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        public void Select() { }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
