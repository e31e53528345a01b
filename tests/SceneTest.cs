using System;
using System.Reflection;
using Tobii.Gaming;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, a connected eye tracker and the game's statics as at launch.</summary>
public abstract class SceneTest
{
	protected readonly EyeTracker eyes = new EyeTracker();

	protected SceneTest()
	{
		EngineLoop.Reset();
		cInput.Clear();
		TobiiAPI.ConnectEyeTracker(eyes);
		TobiiAPI.SetCurrentUserViewPointCamera(null);
		EyeXCheck.useEyeTracking = true;
		EyeXCheck.TobiiTracking = false;
		EyeXCheck.eyeLock = false;
		SetStatic(typeof(EyeXCheck), "filtered", new Vector2());
		SetStatic(typeof(ChromaControl), "UsingChroma", false);
		SetStatic(typeof(PlayerStatus), "isInEvent", false);
	}

	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	/// <summary>Adds a component to an inactive object and sets its fields, as a scene loads
	/// serialized values; the object stays inactive until the test activates it.</summary>
	protected static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		go.SetActive(false);
		var c = go.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	/// <summary>Activates the objects, then runs frames of dt seconds for the given time.</summary>
	protected static void Run(float seconds, float dt = 0.05f, params GameObject[] activate)
	{
		foreach (var go in activate) go.SetActive(true);
		for (int i = 0; i < Math.Round(seconds / dt); i++)
			EngineLoop.Tick(dt);
	}
}
