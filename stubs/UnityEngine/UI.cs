// Stand-in for the Unity engine: UI components and events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A listener as the Inspector stores it: a target object, its method, an optional argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
    }

    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized] protected readonly List<Delegate> runtimeCalls = new List<Delegate>();

        /// <summary>What the Inspector sets up; copied by Instantiate, unlike AddListener.</summary>
        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        protected void Invoke(object[] args)
        {
            foreach (PersistentCall call in persistentCalls.ToList())
            {
                if (call.target == null) continue;
                // The first public method with that name is taken, whatever its parameters, while
                // Unity matches the stored method together with its argument type.
                MethodInfo m = call.target.GetType().GetMethods().First(x => x.Name == call.method);
                Engine.Guard(() => m.Invoke(call.target, m.GetParameters().Length == 0 ? null : new[] { call.argument ?? Type.Missing }));
            }
            foreach (Delegate d in runtimeCalls.ToList()) Engine.Guard(() => d.DynamicInvoke(args));
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { runtimeCalls.Add(call); }
        public void Invoke() { Invoke(new object[0]); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { runtimeCalls.Add(call); }
        public void Invoke(T0 arg0) { Invoke(new object[] { arg0 }); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = string.Empty;
        public Font font;
        public FontStyle fontStyle;
        public int fontSize = 14;
        public float lineSpacing = 1;
        public bool supportRichText = true;
        public TextAnchor alignment;
        public bool alignByGeometry;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize = 40;
        public int resizeTextMinSize = 10;

        /// <summary>Null is kept as an empty string, as in Unity.</summary>
        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// A plain field, so values outside 0 to 1 are kept, whereas Unity clamps fillAmount to
        /// that range.
        /// </summary>
        public float fillAmount = 1;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        [SerializeField] bool m_IsOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary>A change calls onValueChanged, as in Unity.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = string.Empty;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get { return m_Text; }
            set { value = value ?? string.Empty; if (m_Text == value) return; m_Text = value; onValueChanged.Invoke(value); }
        }
    }

    public class Scrollbar : Selectable { }

    public class ScrollRect : MonoBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public float elasticity = 0.1f;
        public bool inertia = true;
        public float decelerationRate = 0.135f;
        public float scrollSensitivity = 1;
        public RectTransform viewport;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        /// <summary>
        /// A plain field here: setting it moves no content, whereas Unity's setter scrolls content
        /// to that position.
        /// </summary>
        public Vector2 normalizedPosition;
    }
}
