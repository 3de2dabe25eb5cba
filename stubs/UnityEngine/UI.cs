// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): the widgets keep their text,
// colour, sprite and values; events call their listeners when invoked (a test's or the host's click is onClick.Invoke()).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEventBase { }

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		/// <summary>
		/// The event system argument is dropped here, while Unity's event data keeps it.
		/// </summary>
		public PointerEventData(EventSystem eventSystem) { }
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem created;
		/// The scene's event system; one is made when the scene has none.
		public static EventSystem current
		{
			get
			{
				EventSystem e = FindObjectOfType<EventSystem>();
				// Unity answers null when no event system exists, while this getter makes one once
				// and reuses it afterwards.
				if (e == null) { if (created == null) created = new GameObject("EventSystem").AddComponent<EventSystem>(); e = created; }
				return e;
			}
		}
		public GameObject currentSelectedGameObject;
		public void SetSelectedGameObject(GameObject go) { currentSelectedGameObject = go; }
	}

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }

	public class EventTrigger : MonoBehaviour
	{
		[Serializable] public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}
		public List<Entry> triggers = new List<Entry>();
		public List<Entry> delegates { get { return triggers; } set { triggers = value; } }
		/// Not in Unity: raises the entries of one event type, as the event system does on pointer input.
		public void Raise(EventTriggerType type, BaseEventData data)
		{
			foreach (Entry e in triggers.ToArray()) if (e.eventID == type) e.callback.Invoke(data);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}
	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple }
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : Events.UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue, maxValue = 1;
		public bool wholeNumbers;
		[SerializeField] float m_Value;
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		[Serializable] public class ScrollEvent : Events.UnityEvent<float> { }
		public ScrollEvent onValueChanged = new ScrollEvent();
		[SerializeField] float m_Value;
		public float value { get { return m_Value; } set { float v = Mathf.Clamp01(value); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); } }
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public Scrollbar horizontalScrollbar;
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : Events.UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : Events.UnityEvent<string> { }
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public Text textComponent;
		public Graphic placeholder;
		public int characterLimit;
		[SerializeField] string m_Text = "";
		/// <summary>
		/// Unlike Unity's InputField, which cuts the text to characterLimit when it is above zero,
		/// this setter keeps the whole string.
		/// </summary>
		public string text { get { return m_Text; } set { string v = value ?? ""; if (v == m_Text) return; m_Text = v; if (textComponent != null) textComponent.text = v; onValueChanged.Invoke(v); } }
		public bool isFocused;
		public void ActivateInputField() { isFocused = true; }
		public void DeactivateInputField() { isFocused = false; }
	}

	public class RectOffset
	{
		public int top, bottom;
		public RectOffset() { }
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding = new RectOffset();
	}
	public class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
	}
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}

namespace UnityEngine
{
}
