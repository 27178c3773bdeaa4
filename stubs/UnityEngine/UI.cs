// Stand-in for the Unity engine's UI, events and scene manager (UnityEngine.UI, .Events, .EventSystems, .SceneManagement).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke() { listeners.ToList().ForEach(l => l()); }
    }

    /// <summary>
    /// Unlike Unity, where UnityEvent&lt;T0&gt; is abstract and must be subclassed, this one can be
    /// created directly, and it has no RemoveAllListeners.
    /// </summary>
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0) { listeners.ToList().ForEach(l => l(arg0)); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field: setting it neither clamps to a range nor raises onValueChanged, which
        /// Unity's Slider.value does.
        /// </summary>
        public float value;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : Behaviour
    {
        public float alpha = 1f;

        /// <summary>Nothing is drawn: the image takes the target alpha at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { this.alpha = alpha; }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }

    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public enum EventTriggerType { PointerClick }

    /// <summary>A click invokes the PointerClick entries.</summary>
    public class EventTrigger : Behaviour, IPointerClickHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerClick(PointerEventData eventData)
        {
            foreach (Entry entry in triggers.Where(e => e.eventID == EventTriggerType.PointerClick).ToList())
                entry.callback.Invoke(eventData);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }

        public Scene(string name) { this.name = name; }
    }

    /// <summary>Loads take effect at the end of the frame; sceneLoaded lets the host build the new scene's objects.</summary>
    public static class SceneManager
    {
        public static event Action<Scene> sceneLoaded;

        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        public static Scene GetActiveScene() { return new Scene(Engine.sceneName); }

        internal static void Fire(Scene scene) { sceneLoaded?.Invoke(scene); }

        internal static void Clear() { sceneLoaded = null; }
    }
}
