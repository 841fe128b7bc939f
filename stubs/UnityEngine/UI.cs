// Stand-in for Unity's UI components (UnityEngine.UI) and the CanvasRenderer under them: their
// state and clamps; nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        float alpha = 1;
        public float GetAlpha() => alpha;
        public void SetAlpha(float value) => alpha = value;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
    public class Graphic : MonoBehaviour
    {
        /// <summary>Not clamped: a script may push alpha below 0.</summary>
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();

        /// <summary>Tweens the renderer's alpha (not color) to alpha over duration.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) =>
            StartCoroutine(Fade(canvasRenderer.GetAlpha(), alpha, duration, ignoreTimeScale));

        IEnumerator Fade(float from, float to, float duration, bool ignoreTimeScale)
        {
            for (float elapsed = 0; elapsed < duration; elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)
            {
                canvasRenderer.SetAlpha(Mathf.Lerp(from, to, elapsed / duration));
                yield return null;
            }
            canvasRenderer.SetAlpha(to);
        }
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        /// <summary>Kept in 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Checks only interactable; Unity's Button also ignores clicks that are not made with
            // the left button, and clicks while the component is inactive or disabled.
            if (interactable) onClick.Invoke();
        }
    }

    /// <summary>
    /// Setting value raises no event in this stub, whereas Unity's Slider invokes its
    /// onValueChanged event.
    /// </summary>
    public class Slider : Selectable
    {
        float min, max = 1, current;
        /// <summary>Kept in minValue..maxValue.</summary>
        public float value { get => current; set => current = Mathf.Clamp(value, min, max); }
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
    }

    public class Toggle : Selectable
    {
        bool on;
        ToggleGroup toggleGroup;

        public ToggleGroup group
        {
            get => toggleGroup;
            set { toggleGroup?.toggles.Remove(this); toggleGroup = value; value?.toggles.Add(this); }
        }

        /// <summary>Turning one on turns the others of its group off.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                on = value;
                if (value && toggleGroup != null)
                    foreach (var other in toggleGroup.toggles.ToArray())
                        if (other != this) other.on = false;
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool AnyTogglesOn() => toggles.Exists(t => t.isOn);
    }

    public class InputField : Selectable
    {
        string value = "";
        public Text textComponent { get; set; }

        /// <summary>Setting the text shows it in textComponent.</summary>
        public string text
        {
            get => value;
            set { this.value = value ?? ""; if (textComponent != null) textComponent.text = this.value; }
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        int current;
        public DropdownEvent onValueChanged { get; } = new DropdownEvent();

        /// <summary>onValueChanged fires when the value changes.</summary>
        public int value
        {
            get => current;
            // There is no options list here, so the value is neither clamped to an option index
            // nor refused when no options exist, as Unity's Dropdown does.
            set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
        }
    }
}
