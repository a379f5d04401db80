// Stand-in for Unity's UI (UnityEngine.UI), its pointer events (UnityEngine.EventSystems) and
// UnityEvent (UnityEngine.Events). The components keep their state; the host sends the input.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
    }

    // Persistent calls name a target and a method, so Instantiate points them at the copies.
    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> calls = new List<PersistentCall>();

        // The editor's way of wiring a scene: the delegate's target must be a UnityEngine.Object.
        public void AddPersistentListener(UnityAction call) => Persist(call, null);
        public void AddPersistentListener<T>(UnityAction<T> call, T argument) => Persist(call, argument);

        void Persist(Delegate call, object argument) =>
            calls.Add(new PersistentCall { target = (Object)call.Target, methodName = call.Method.Name, argument = argument });

        public void Invoke()
        {
            foreach (PersistentCall c in calls.ToArray())
            {
                if (c.target == null) continue;
                MethodInfo m = c.target.GetType().GetMethod(c.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, c.argument == null ? Type.EmptyTypes : new[] { c.argument.GetType() }, null);
                try { m.Invoke(c.target, c.argument == null ? null : new[] { c.argument }); }
                catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// fillAmount stores any value in this stub, unlike Unity, whose setter clamps it to 0..1.
        /// </summary>
        public float fillAmount = 1;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Image image;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// value is a plain field in this stub. Unity's Slider clamps value to its minValue and
        /// maxValue and raises onValueChanged when it changes; this stub does neither.
        /// </summary>
        public float value;
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
