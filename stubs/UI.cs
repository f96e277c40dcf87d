// Stand-in for Unity's UI and TextMeshPro, not Unity itself: only the members the quiz scripts call.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Component
    {
        private float current;
        private float max = 1f;
        /// <summary>
        /// Setting minValue here does not re-clamp value, unlike Unity's Slider, whose minValue
        /// setter clamps the current value again.
        /// </summary>
        public float minValue;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get => current;
            set
            {
                float clamped = Math.Clamp(value, minValue, max);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(current);
                }
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }
}
