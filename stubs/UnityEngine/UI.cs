// Stand-in for Unity's UnityEngine.UI: the widgets keep their state; a Text writes itself as a line.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value;

        public string text
        {
            get => value;
            set
            {
                if (value == this.value) return;
                this.value = value;
                Console.WriteLine(name + ": " + value);
            }
        }
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public Sprite sprite { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}
