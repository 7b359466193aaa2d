// Stands in for the Unity engine: sprites, canvases, UI widgets, TextMeshPro texts, events and pointer handlers.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The rect and pivot arguments are dropped, so the sprite keeps only its texture, while a
        /// Unity sprite records both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = "" };
    }

    public class Renderer : Component { public bool enabled = true; }
    public sealed class SpriteRenderer : Renderer { public Sprite sprite; }

    public sealed class Canvas : Behaviour
    {
        /// <summary>
        /// Does nothing here; in Unity it brings every canvas's layout and geometry up to date.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public static class RectTransformUtility
    {
        /// <summary>The box around child's rect and its active descendants' rects, in root's local space.</summary>
        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            var rts = child.GetComponentsInChildren<RectTransform>();
            if (rts.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            Vector3 o = root.position, rs = root.lossyScale;
            foreach (var rt in rts)
            {
                Rect r = rt.rect;
                Vector3 p = rt.position, s = rt.lossyScale;
                float ax = (p.x + r.x * s.x - o.x) / rs.x, bx = (p.x + (r.x + r.width) * s.x - o.x) / rs.x;
                float ay = (p.y + r.y * s.y - o.y) / rs.y, by = (p.y + (r.y + r.height) * s.y - o.y) / rs.y;
                x0 = Math.Min(x0, Math.Min(ax, bx)); x1 = Math.Max(x1, Math.Max(ax, bx));
                y0 = Math.Min(y0, Math.Min(ay, by)); y1 = Math.Max(y1, Math.Max(ay, by));
            }
            return new Bounds(new Vector3((x0 + x1) / 2f, (y0 + y1) / 2f, 0f), new Vector3(x1 - x0, y1 - y0, 0f));
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic { public Sprite sprite; }
    public class Text : Graphic { public string text = ""; }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : Behaviour { public bool interactable = true; }

    /// <summary>A click invokes onClick while the button is active, enabled and interactable.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            // CanvasGroups above the button are not consulted here; in Unity, a group with
            // interactable set to false also blocks the click.
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    /// <summary>Only the stored position: no content is moved.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : Behaviour { public float verticalNormalizedPosition = 1f; }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Empty here; Unity recalculates the layout under layoutRoot at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}

namespace TMPro
{
    public abstract class TMP_Text : UnityEngine.UI.Graphic { public string text = ""; }
    public class TextMeshProUGUI : TMP_Text { }
}
