// Stand-in for Unity's player loop: frames, coroutines and messages. Not a Unity API; a host
// (the example, a test) drives the scene through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly RenderTexture source = new RenderTexture(), destination = new RenderTexture();

		internal static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (var t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 2);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a message method by name, passing as many of the values as it takes.</summary>
		internal static bool Send(object target, string name, params object[] values)
		{
			var m = Find(target.GetType(), name);
			if (m == null) return false;
			var args = new object[m.GetParameters().Length];
			Array.Copy(values, args, Math.Min(args.Length, values.Length));
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}

		static MonoBehaviour[] Live()
		{
			return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		/// <summary>One frame: time, Start, Update, coroutines, rendering, OnGUI, then due destructions.</summary>
		public static void Tick(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.unscaledTime += deltaTime;
			Time.frameCount++;
			foreach (var b in Live())
				if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
			foreach (var b in Live())
				if (b.live && b.started) Send(b, "Update");
			foreach (var c in coroutines.ToArray())
				if (!c.done && c.frame < Time.frameCount && Time.time >= c.resumeAt) Step(c);
			// OnRenderImage gets the same two empty textures every frame, unlike Unity, which
			// passes the rendered image.
			foreach (var cam in objects.ToArray().SelectMany(g => g.components.OfType<Camera>()).Where(c => c.isActiveAndEnabled))
				foreach (var b in cam.gameObject.components.OfType<MonoBehaviour>().ToArray())
					if (b.live) Send(b, "OnRenderImage", source, destination);
			foreach (var b in Live())
				if (b.live) Send(b, "OnGUI");
			foreach (var d in destroyQueue.ToArray())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); Object.DestroyImmediate(d.Key); }
			Input.EndFrame();
		}

		public static void Quit()
		{
			foreach (var b in Live())
				if (b.gameObject.activeInHierarchy) Send(b, "OnApplicationQuit");
		}

		/// <summary>An empty scene with default settings.</summary>
		public static void Reset()
		{
			foreach (var g in objects)
				foreach (var c in g.components) c.destroyed = true;
			foreach (var g in objects) g.destroyed = true;
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			Time.deltaTime = Time.time = Time.unscaledTime = 0;
			Time.frameCount = 0;
			Screen.width = 1920;
			Screen.height = 1080;
			Application.platform = RuntimePlatform.WindowsEditor;
			SystemInfo.supportsImageEffects = true;
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Shader.keywords.Clear();
		}

		internal static Coroutine Run(Coroutine c)
		{
			if (!c.owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + c.owner.name + "' is inactive!");
				return c;
			}
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext())
				c.done = true;
			// Only WaitForSeconds delays a coroutine here. Any other yielded value, a nested
			// coroutine too, resumes it on the next frame, whereas Unity waits for a yielded
			// coroutine to finish.
			var wait = c.routine.Current as WaitForSeconds;
			c.frame = Time.frameCount;
			c.resumeAt = wait != null ? Time.time + wait.seconds : Time.time;
			if (c.done) coroutines.Remove(c);
		}

		internal static void Stop(Predicate<Coroutine> match)
		{
			foreach (var c in coroutines.Where(c => match(c))) c.done = true;
			coroutines.RemoveAll(match);
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string name;
		internal float resumeAt;
		internal int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			this.owner = owner;
			this.routine = routine;
			this.name = name;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
