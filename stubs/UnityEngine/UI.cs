// Stand-in for Unity's UI (UnityEngine.UI) and EventSystems: each visible change prints a line.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string textValue = "";
        Color colorValue = new Color(0, 0, 0, 1);

        public string text
        {
            get { return textValue; }
            set
            {
                if (value != textValue)
                {
                    textValue = value;
                    Engine.Print(name + " text \"" + value + "\"");
                }
            }
        }

        public Color color
        {
            get { return colorValue; }
            set
            {
                colorValue = value;
                Engine.Print(name + " color " + value);
            }
        }
    }

    public class Image : Component
    {
        Sprite spriteValue;

        public Sprite sprite
        {
            get { return spriteValue; }
            set
            {
                if (value != spriteValue)
                {
                    spriteValue = value;
                    Engine.Print(name + " sprite " + (value == null ? "none" : value.name));
                }
            }
        }
    }

    public class Slider : Component
    {
        float sliderValue;

        public float value
        {
            get { return sliderValue; }
            set
            {
                // Stores any value unclamped, whereas Unity's Slider clamps it to minValue and
                // maxValue (0 to 1 by default).
                if (value != sliderValue)
                {
                    sliderValue = value;
                    Engine.Print(name + " value " + value.ToString("F2"));
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
