// A stand-in for Unity's UI (not the real package): texts, images, buttons, toggles and canvas
// groups as plain data; a Toggle that can be used flips on a tap and tells its listeners.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
    }

    public class Text : Graphic
    {
        string value = "";

        public string text
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                if (isActiveAndEnabled) EngineHost.Print($"text: {name} = {value}");
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable, IPointerClickHandler
    {
        bool on;

        // What the scene wires to the toggle's value.
        public readonly List<Action<bool>> onValueChanged = new List<Action<bool>>();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                foreach (var listener in onValueChanged.ToArray()) listener(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable) isOn = !isOn;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }
}
