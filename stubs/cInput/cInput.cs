// Stand-in for cInput, a third-party Unity input manager: actions bound by key name to one or two
// keys, read through the engine stand-in's key state.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class cInput
{
	static readonly Dictionary<string, string[]> bindings = new Dictionary<string, string[]>();
	static readonly Dictionary<string, string[]> axes = new Dictionary<string, string[]>();
	static readonly HashSet<string> forbiddenKeys = new HashSet<string>();

	public static bool allowDuplicates;

	public static void Clear()
	{
		bindings.Clear();
		axes.Clear();
	}

	/// <summary>Marks a key that a player may not bind; the game's own defaults are not refused.</summary>
	public static void ForbidKey(string key)
	{
		forbiddenKeys.Add(key);
	}

	public static void SetKey(string action, string primary, string secondary = "")
	{
		bindings[action] = new[] { Free(action, primary), Free(action, secondary) };
	}

	// Without duplicates, a key that another action holds leaves the slot empty.
	static string Free(string action, string key)
	{
		bool taken = bindings.Any(b => b.Key != action && b.Value.Contains(key));
		return allowDuplicates || !taken ? key : "";
	}

	public static void SetAxis(string name, string negativeAction, string positiveAction, float sensitivity, float gravity, float deadzone)
	{
		axes[name] = new[] { negativeAction, positiveAction };
	}

	static string[] Keys(string action)
	{
		string[] keys;
		return bindings.TryGetValue(action, out keys) ? keys : new string[0];
	}

	public static bool GetKey(string action)
	{
		return Keys(action).Any(Input.GetKey);
	}

	public static bool GetKeyUp(string action)
	{
		return Keys(action).Any(Input.GetKeyUp);
	}

	public static string GetText(string action)
	{
		return Keys(action).FirstOrDefault() ?? "";
	}
}
