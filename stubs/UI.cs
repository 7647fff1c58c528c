// Stand-in for the engine's UI components (UnityEngine.UI): they hold what a screen would show.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Slider : Component
    {
        float current;
        public Action<float> onValueChanged;

        public float value
        {
            get => current;
            // There is no clamping here, while Unity's Slider clamps value to its range, 0 to 1 by
            // default.
            set
            {
                if (value != current)
                {
                    current = value;
                    onValueChanged?.Invoke(value);
                }
            }
        }
    }
}
