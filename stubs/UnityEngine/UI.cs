// Stands in for the Unity engine's UnityEngine.UI: Text, Image and Slider, whose onValueChanged calls its
// listeners when another value is set.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        public class SliderEvent
        {
            private readonly List<Action<float>> listeners = new List<Action<float>>();

            public void AddListener(Action<float> call)
            {
                listeners.Add(call);
            }

            internal void Invoke(float value)
            {
                listeners.ForEach(l => l(value));
            }
        }

        private float m_value;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return m_value; }
            // Unity's Slider clamps the value to minValue..maxValue, 0 to 1 by default; this stub
            // stores any value unclamped.
            set
            {
                if (value != m_value)
                {
                    m_value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
