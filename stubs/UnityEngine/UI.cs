// Stand-in for Unity's UI, events and event-system types (not Unity itself): the components keep
// their state; a tap on a Button reaches onClick only through the host, and only when enabled.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	public abstract class UnityEventBase
	{
		// Calls wired in the scene or prefab stay through RemoveAllListeners, as in Unity.
		internal readonly List<Delegate> persistent = new List<Delegate> ();
		protected readonly List<Delegate> runtime = new List<Delegate> ();

		public void RemoveAllListeners () { runtime.Clear (); }
		protected IEnumerable<Delegate> Calls () { return persistent.Concat (runtime).ToList (); }

		internal UnityEventBase CopyFor (Dictionary<Object, Object> map)
		{
			var copy = (UnityEventBase)Activator.CreateInstance (GetType ());
			foreach (Delegate d in persistent) {
				Object target;
				copy.persistent.Add (d.Target is Object o && map.TryGetValue (o, out target)
					? Delegate.CreateDelegate (d.GetType (), target, d.Method) : d);
			}
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener (UnityAction call) { runtime.Add (call); }
		public void Invoke () { foreach (UnityAction a in Calls ()) a (); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener (UnityAction<T0> call) { runtime.Add (call); }
		public void Invoke (T0 arg0) { foreach (UnityAction<T0> a in Calls ()) a (arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag (PointerEventData eventData); }

	public class PointerEventData
	{
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public bool preserveAspect;
	}

	public class Outline : MonoBehaviour
	{
		public Color effectColor = new Color (0f, 0f, 0f, 0.5f);
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class InputField : MonoBehaviour
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		string value = "";
		public OnChangeEvent onValueChange = new OnChangeEvent ();
		public SubmitEvent onEndEdit = new SubmitEvent ();

		public string text {
			get { return value; }
			set {
				if (this.value == (value ?? "")) return;
				this.value = value ?? "";
				onValueChange.Invoke (this.value);
			}
		}

		public void Select () { }
		public void ActivateInputField () { }
	}

	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition;
	}

	public static class LayoutUtility
	{
		// A Text is as wide as its characters (half a font height each for ASCII, a whole one for
		// the rest, a 14-point font); anything else is as wide as its rect.
		public static float GetPreferredWidth (RectTransform rect)
		{
			Text t = rect.GetComponent<Text> ();
			if (t == null) return rect.rect.width;
			return t.text.Sum (ch => ch < 128 ? 7f : 14f);
		}
	}
}
