// Stand-in for Unity (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with the engine's lifecycle, messages and destruction as the scripts rely on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;
		public string name;
		public HideFlags hideFlags;
		/// <summary>Set by DontDestroyOnLoad; readable by a host.</summary>
		public bool keptOnLoad { get; private set; }

		public int GetInstanceID() { return id; }

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (!a && !b) || ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) EngineLoop.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) { if (obj) obj.DestroyNow(); }
		internal virtual void DestroyNow() { destroyed = true; }

		/// <summary>
		/// This stub only sets the flag, whereas Unity also moves the object out of its scene so
		/// that a scene load leaves it alive.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { target.keptOnLoad = true; }

		public static Object FindObjectOfType(Type type)
		{
			return EngineLoop.objects.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			EngineLoop.objects.Add(this);
			transform = (Transform)AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (var t in types.Where(t => t != typeof(RectTransform)))
				AddComponent(t);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Refresh();
		}

		// Brings each behaviour of this object and its children in line with activeInHierarchy.
		internal void Refresh()
		{
			bool on = activeInHierarchy;
			foreach (var b in components.OfType<Behaviour>().ToArray())
				b.Sync(on);
			foreach (var child in transform.children.ToArray())
				child.gameObject.Refresh();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (c is Behaviour) ((Behaviour)c).Sync(activeInHierarchy);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		/// <summary>
		/// Inactive objects are searched too in this stub, whereas Unity's GetComponentInParent
		/// without includeInactive returns only components on active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			if (includeInactive || activeInHierarchy)
				found.AddRange(components.Where(c => c).OfType<T>());
			foreach (var child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			return found.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		/// <summary>Calls the method of that name, public or private, on each MonoBehaviour here.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			int received = 0;
			// Messages go out even when this object is inactive in this stub, whereas Unity sends
			// none to inactive objects.
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				if (b && EngineLoop.Send(b, methodName, value)) received++;
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (var child in transform.children.ToArray())
				child.gameObject.DestroyNow();
			foreach (var c in components.ToArray())
				c.DestroyNow();
			destroyed = true;
			transform.SetParent(null);
			EngineLoop.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			var b = this as Behaviour;
			if (b != null) b.Sync(false);
			if (this is MonoBehaviour && b.awoken) EngineLoop.Send(this, "OnDestroy");
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, live, started;

		public bool enabled
		{
			get { return on; }
			set { on = value; if (gameObject) Sync(gameObject.activeInHierarchy); }
		}

		public bool isActiveAndEnabled { get { return live; } }

		// Awake once the object is first active, then OnEnable or OnDisable as the state changes.
		internal void Sync(bool objectActive)
		{
			if (destroyed) return;
			bool message = this is MonoBehaviour;
			if (objectActive && !awoken)
			{
				awoken = true;
				if (message) EngineLoop.Send(this, "Awake");
				if (destroyed || !gameObject.activeInHierarchy) return;
			}
			if (!objectActive) EngineLoop.Stop(c => c.owner == this);
			bool want = objectActive && on;
			if (want == live) return;
			live = want;
			if (message) EngineLoop.Send(this, want ? "OnEnable" : "OnDisable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.Run(new Coroutine(this, routine, null)); }

		public Coroutine StartCoroutine(string methodName)
		{
			var m = EngineLoop.Find(GetType(), methodName);
			return EngineLoop.Run(new Coroutine(this, (IEnumerator)m.Invoke(this, null), methodName));
		}

		public void StopCoroutine(IEnumerator routine) { EngineLoop.Stop(c => c.owner == this && c.routine == routine); }
		public void StopCoroutine(string methodName) { EngineLoop.Stop(c => c.owner == this && c.name == methodName); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		/// <summary>
		/// localPosition is kept, so the world position moves with the new parent, whereas Unity's
		/// SetParent and parent setter keep the world position.
		/// </summary>
		public void SetParent(Transform p)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (!gameObject.destroyed) gameObject.Refresh();
		}

		/// <summary>
		/// Only the parents' positions are added here, and their rotation and scale are ignored,
		/// which Unity applies.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// This adds to the Euler angles, whereas Unity composes the rotation in local space.
		/// </summary>
		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		// The anchors sit at the parent's centre, so the anchored position is the local one.
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>The rect centred on its position: screen pixels without a camera, projected with one.</summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 centre = cam == null ? (Vector2)rect.position : (Vector2)cam.WorldToScreenPoint(rect.position);
			return Math.Abs(screenPoint.x - centre.x) <= rect.sizeDelta.x / 2f && Math.Abs(screenPoint.y - centre.y) <= rect.sizeDelta.y / 2f;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}
}
