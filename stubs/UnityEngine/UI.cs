// Stand-in for Unity's UI (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems and
// UnityEngine.Events): canvases, widgets, pointer events and UnityEvent. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2,
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (var call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (var call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData { }

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public enum EventTriggerType
	{
		PointerEnter = 0,
		PointerExit = 1,
		PointerClick = 4,
	}

	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (var entry in triggers.ToArray())
				if (entry.eventID == id) entry.callback.Invoke(eventData);
		}

		public void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
		public void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
		public void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
	}
}

namespace UnityEngine.UI
{
	public class CanvasScaler : MonoBehaviour
	{
		public Vector2 referenceResolution = new Vector2(800f, 600f);
	}

	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class Image : MonoBehaviour
	{
		float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	/// <summary>
	/// Nothing here turns a click into onClick, unlike Unity's Button, which invokes it on a
	/// pointer click or submit when interactable. In this stub only a direct onClick.Invoke fires
	/// it, and interactable is never read.
	/// </summary>
	public class Button : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		public UnityEvent onClick = new UnityEvent();
		public bool interactable = true;
		/// <summary>The hover state that the pointer events keep.</summary>
		public bool isPointerInside { get; private set; }
		public void OnPointerEnter(PointerEventData eventData) { isPointerInside = true; }
		public void OnPointerExit(PointerEventData eventData) { isPointerInside = false; }
	}

	public abstract class BaseMeshEffect : MonoBehaviour
	{
		public bool IsActive() { return isActiveAndEnabled; }
		public abstract void ModifyMesh(VertexHelper vh);
	}

	/// <summary>Holds its mesh as a triangle stream: every three vertices make a triangle.</summary>
	public class VertexHelper
	{
		readonly List<UIVertex> stream = new List<UIVertex>();
		public int currentVertCount { get { return stream.Count; } }
		public void GetUIVertexStream(List<UIVertex> vertices) { vertices.Clear(); vertices.AddRange(stream); }
		public void Clear() { stream.Clear(); }
		public void AddUIVertexTriangleStream(List<UIVertex> verts) { stream.AddRange(verts); }
	}
}
