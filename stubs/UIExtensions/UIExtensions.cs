// Stand-in for the Unity UI Extensions add-on, as far as the game's examples and hyperlink text use
// it: scroll views built from a cell prefab, menus, page snapping, cooldowns, soft masks, linked text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    /// <summary>Text with &lt;a href=name&gt;…&lt;/a&gt; links. No renderer here: characters are laid
    /// out one unit wide on one line from the rect's left edge, and a click on a link's characters
    /// fires onHrefClick with its name.</summary>
    public class TextPic : Text, IPointerClickHandler
    {
        [Serializable] public class HrefClickEvent : UnityEvent<string> { }
        public HrefClickEvent onHrefClick = new HrefClickEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            var rect = (RectTransform)transform;
            int clicked = Mathf.FloorToInt(eventData.position.x - (transform.position.x + rect.rect.min.x)), visible = 0, last = 0;
            foreach (Match link in Regex.Matches(text, @"<a href=([^>\n\s]+)>(.*?)</a>", RegexOptions.Singleline))
            {
                visible += Regex.Replace(text.Substring(last, link.Index - last), "<.*?>", "").Length;
                int length = Regex.Replace(link.Groups[2].Value, "<.*?>", "").Length;
                if (clicked >= visible && clicked < visible + length) { onHrefClick.Invoke(link.Groups[1].Value); return; }
                visible += length;
                last = link.Index + link.Length;
            }
        }
    }

    public sealed class FancyScrollViewNullContext { }

    public class FancyScrollViewCell<TData, TContext> : MonoBehaviour where TContext : class
    {
        public int DataIndex { get; set; }
        public virtual void SetContext(TContext context) { }
        public virtual void UpdateContent(TData itemData) { }
        /// <summary>position runs 0..1 across the view.</summary>
        public virtual void UpdatePosition(float position) { }
        public virtual void SetVisible(bool visible) => gameObject.SetActive(visible);
    }

    public class FancyScrollViewCell<TData> : FancyScrollViewCell<TData, FancyScrollViewNullContext> { }

    /// <summary>Shows the data around the scroll position in cells made from cellBase, one every
    /// cellInterval of the view, the position's item at cellOffset.</summary>
    public class FancyScrollView<TData, TContext> : MonoBehaviour where TContext : class
    {
        [SerializeField] protected float cellInterval = 0.2f;
        [SerializeField] protected float cellOffset = 0.5f;
        [SerializeField] protected GameObject cellBase;
        [SerializeField] protected Transform cellContainer;

        protected List<TData> cellData = new List<TData>();
        protected TContext context;
        readonly List<FancyScrollViewCell<TData, TContext>> cells = new List<FancyScrollViewCell<TData, TContext>>();
        float currentPosition;

        protected virtual void Awake() { }

        protected void SetContext(TContext context) => this.context = context;

        protected void UpdateContents() => UpdatePosition(currentPosition);

        protected void UpdatePosition(float position)
        {
            currentPosition = position;
            float first = position - cellOffset / cellInterval;
            int count = Mathf.CeilToInt(1f / cellInterval);
            while (cells.Count < count)
            {
                var cell = Instantiate(cellBase);
                cell.transform.SetParent(cellContainer ?? transform, false);
                cell.SetActive(true);
                var script = cell.GetComponent<FancyScrollViewCell<TData, TContext>>();
                script.SetContext(context);
                cells.Add(script);
            }
            for (int i = 0; i < count; i++)
            {
                int index = Mathf.CeilToInt(first) + i;
                bool shown = index >= 0 && index < cellData.Count;
                cells[i].SetVisible(shown);
                if (!shown) continue;
                cells[i].DataIndex = index;
                cells[i].UpdateContent(cellData[index]);
                cells[i].UpdatePosition((index - first) * cellInterval);
            }
        }
    }

    public class FancyScrollView<TData> : FancyScrollView<TData, FancyScrollViewNullContext> { }

    /// <summary>Holds the scroll position of a view of DataCount items and reports each change.</summary>
    public class ScrollPositionController : MonoBehaviour
    {
        [Serializable] public class UpdatePositionEvent : UnityEvent<float> { }
        [SerializeField] UpdatePositionEvent onUpdatePosition = new UpdatePositionEvent();

        float position, from, to, duration, elapsed = -1;

        public UpdatePositionEvent OnUpdatePosition => onUpdatePosition;
        public int DataCount { get; private set; }
        public void SetDataCount(int dataCount) => DataCount = dataCount;

        /// <summary>Moves to the item over the duration.</summary>
        public void ScrollTo(int index, float duration)
        {
            from = position;
            to = index;
            this.duration = duration;
            elapsed = 0;
        }

        void Update()
        {
            if (elapsed < 0) return;
            elapsed += Time.deltaTime;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            if (t >= 1) elapsed = -1;
            position = Mathf.Lerp(from, to, t);
            onUpdatePosition.Invoke(position);
        }
    }

    public abstract class Menu : MonoBehaviour { }

    /// <summary>The menu's object in the scene; Open shows it, Close hides it.</summary>
    public abstract class Menu<T> : Menu where T : Menu<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake() => Instance = (T)this;

        protected static void Open()
        {
            if (Instance == null)
                Instance = Engine.objects.SelectMany(go => go.components).OfType<T>().FirstOrDefault(m => !m.destroyed);
            Instance.gameObject.SetActive(true);
        }

        protected static void Close() => Instance.gameObject.SetActive(false);
    }

    public abstract class SimpleMenu<T> : Menu<T> where T : SimpleMenu<T>
    {
        public static void Show() => Open();
        public static void Hide() => Close();
    }

    public class HorizontalScrollSnap : MonoBehaviour
    {
        public int CurrentPage { get; private set; }
        public void GoToScreen(int screenIndex) => CurrentPage = screenIndex;
    }

    /// <summary>A press starts the cooldown; the elapsed time counts up to the timeout.</summary>
    public class CooldownButton : MonoBehaviour, IPointerDownHandler
    {
        [SerializeField] float cooldownTimeout;
        bool coolingDown;

        public float CooldownTimeout { get => cooldownTimeout; set => cooldownTimeout = value; }
        public float CooldownTimeElapsed { get; private set; }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (coolingDown) return;
            coolingDown = true;
            CooldownTimeElapsed = 0;
        }

        void Update()
        {
            if (!coolingDown) return;
            CooldownTimeElapsed = Mathf.Clamp(CooldownTimeElapsed + Time.deltaTime, 0, cooldownTimeout);
            coolingDown = CooldownTimeElapsed < cooldownTimeout;
        }
    }

    public class SoftMaskScript : MonoBehaviour
    {
        public float CutOff;
    }
}
