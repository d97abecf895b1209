// Stand-in for Unity's UI, events and TextMesh Pro text: the state only, drawn by nobody.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        event Action itsCalls;
        public void AddListener(Action theCall)
        {
            itsCalls+=theCall;
        }
        public void Invoke()
        {
            itsCalls?.Invoke();
        }
    }

    public class UnityEvent<T0>
    {
        event Action<T0> itsCalls;
        public void AddListener(Action<T0> theCall)
        {
            itsCalls+=theCall;
        }
        public void Invoke(T0 theValue)
        {
            itsCalls?.Invoke(theValue);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color=new Color(1,1,1,1);
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite, disabledSprite;
    }

    public class Selectable : Behaviour
    {
        public enum Transition
        {
            None, SpriteSwap
        }
        public bool interactable=true;
        /// <summary>
        /// Defaults to None here, whereas Unity's Selectable starts at ColorTint, a value this enum
        /// lacks.
        /// </summary>
        public Transition transition;
        public SpriteState spriteState;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick=new UnityEvent();
    }

    public class Slider : Selectable
    {
        float itsValue;
        public float minValue, maxValue=1;
        public UnityEvent<float> onValueChanged=new UnityEvent<float>();
        public float value
        {
            get { return itsValue; }
            set
            {
                float theOld=itsValue;
                SetValueWithoutNotify(value);
                if (itsValue!=theOld) onValueChanged.Invoke(itsValue);
            }
        }
        public void SetValueWithoutNotify(float theValue)
        {
            itsValue=Math.Clamp(theValue,minValue,maxValue);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
