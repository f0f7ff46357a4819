// Stand-in for Unity's UI (Canvas, Image, RawImage, Text, Slider), TextMeshPro, UnityEvent, the
// EventSystem types and the PostProcessing package: plain holders of the values the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }
    public class RawImage : MaskableGraphic { }
    public class Text : MaskableGraphic
    {
        public string text = "";
    }
    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float v;
        public float value { get => v; set => v = Mathf.Clamp(value, minValue, maxValue); }
    }
}

namespace TMPro
{
    public class TMP_FontAsset : UnityEngine.Object
    {
        public TMP_FontAsset() { }
        public TMP_FontAsset(string name) { this.name = name; }
    }
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text = "";
        public TMP_FontAsset font;
        public bool enableKerning = true;
    }
    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }
    }
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject { }
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
}
