// Stand-in for the Unity engine: the UI (graphics, buttons, sliders, toggles), UnityEvent and the
// event system's raycast over the active UI.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T value);

    [Serializable]
    public class UnityEvent
    {
        List<Delegate> listeners = new List<Delegate>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(l => ((UnityAction)l)());
    }

    [Serializable]
    public class UnityEvent<T>
    {
        List<Delegate> listeners = new List<Delegate>();
        public void AddListener(UnityAction<T> call) => listeners.Add(call);
        public void Invoke(T value) => listeners.ToList().ForEach(l => ((UnityAction<T>)l)(value));
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem
    {
        /// <summary>
        /// Always present in this stub; Unity's EventSystem.current is null until an EventSystem
        /// component is enabled in the scene.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>The active UI graphics under the point, topmost (drawn last) first.</summary>
        public void RaycastAll(PointerEventData pointer, List<RaycastResult> results)
        {
            var roots = Engine.objects.Where(g => g.transform.parent == null && g.activeInHierarchy);
            results.AddRange(roots.SelectMany(g => g.transform.Hierarchy())
                .Where(t => t is RectTransform r && t.gameObject.activeInHierarchy && r.Contains(pointer.position)
                    && t.gameObject.GetComponents<UI.Graphic>().Any(gr => gr.enabled && gr.raycastTarget))
                .Reverse()
                .Select(t => new RaycastResult { gameObject = t.gameObject }));
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    /// <summary>Stacks its active children downward from its top edge, spacing apart.</summary>
    public class VerticalLayoutGroup : Behaviour
    {
        public float spacing;

        /// <summary>
        /// This stub centres each child on the group's x and ignores padding, alignment and child
        /// size control, all of which Unity's VerticalLayoutGroup applies.
        /// </summary>
        void LateUpdate()
        {
            var box = (RectTransform)transform;
            float top = box.position.y + box.sizeDelta.y / 2;
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf && child is RectTransform item)
                {
                    item.position = new Vector3(box.position.x, top - item.sizeDelta.y / 2);
                    top -= item.sizeDelta.y + spacing;
                }
            }
        }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        float current;
        /// <summary>
        /// Changing these limits here leaves the current value as it is; Unity's Slider clamps its
        /// value again to the new range.
        /// </summary>
        public float minValue = 0, maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    public class Toggle : Selectable
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set
            {
                if (value != on)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
