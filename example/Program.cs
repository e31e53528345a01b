// The host's part: builds a small scene as a scene file would, runs frames, feeds the stand-in
// user's gaze and keys, and prints what the components did.
using System;
using Corale.Colore.Core;
using Corale.Colore.Razer.Keyboard;
using Tobii.Gaming;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

static class Program
{
	// Each object is built inactive with its fields set, then activated, as a scene loads.
	static T Add<T>(GameObject go, Action<T> set) where T : Component
	{
		// AddComponent on an active object sends Awake and OnEnable at once. The object is
		// switched off first so that those messages wait until the caller activates it, when its
		// fields are already set.
		go.SetActive(false);
		var c = go.AddComponent<T>();
		set(c);
		return c;
	}

	static void Run(float seconds)
	{
		// The steps are fixed at 0.05 seconds, so Run(0.5f) gives about ten frames and Run(1.5f)
		// about thirty; float rounding can add one more.
		for (float t = 0; t < seconds; t += 0.05f)
			EngineLoop.Tick(0.05f);
	}

	static void Main()
	{
		var eyes = new EyeTracker();
		TobiiAPI.ConnectEyeTracker(eyes);

		var scene = new[] { new GameObject("EyeX"), new GameObject("Input"), new GameObject("Chroma"), new GameObject("Canvas", typeof(RectTransform)) };
		Add<EyeXCheck>(scene[0], c => { });
		Add<cInputStart>(scene[1], c => { });
		Add<ChromaControl>(scene[2], c =>
		{
			c.InitOnStart = true;
			c.Color_BaseTheme = new Color(0f, 0.5f, 1f);
			c.Color_BaseColorA = new Color(1f, 0.5f, 0f);
			c.Color_BaseColorB = new Color(0.5f, 0f, 1f);
		});
		Add<Canvas>(scene[3], c => c.renderMode = RenderMode.ScreenSpaceOverlay);

		var buttonObject = new GameObject("Button", typeof(RectTransform));
		buttonObject.transform.SetParent(scene[3].transform);
		var rect = (RectTransform)buttonObject.transform;
		rect.anchoredPosition = new Vector2(960, 540);
		rect.sizeDelta = new Vector2(200, 80);
		var button = Add<Button>(buttonObject, b => b.onClick.AddListener(() => ChromaControl.AllColorToBlack(Color.red)));
		var gazeButton = Add<ActivatableButton>(buttonObject, b => b.button = button);
		Add<EyeTracking_GazeAware>(buttonObject, g => { });
		// The button is a child of the canvas and is activated last, so its Button,
		// ActivatableButton and EyeTracking_GazeAware wake in the order they were added.
		foreach (var go in scene)
			go.SetActive(true);
		buttonObject.SetActive(true);

		// This first frame runs every Start before any gaze is set.
		EngineLoop.Tick(0.05f);
		// (970, 530) lies within the 200 by 80 rect centred at (960, 540): the offsets of 10 and
		// 10 are inside the half-sizes of 100 and 40.
		eyes.LookAt(new Vector2(970, 530), buttonObject);
		Run(0.5f);
		Console.WriteLine("Eye tracking on: " + EyeXCheck.UsingEyeTracking());
		Console.WriteLine("Button focused: " + (gazeButton.isBeingLookedAt && button.isPointerInside));

		// The key is down for one frame and up for the next, so the press and the release are seen
		// in separate frames.
		Input.PressKey(cInput.GetText("EyeX"));
		EngineLoop.Tick(0.05f);
		Input.ReleaseKey(cInput.GetText("EyeX"));
		EngineLoop.Tick(0.05f);
		Console.WriteLine("Clicked with " + cInput.GetText("EyeX") + ": Chroma keyboard A is " + Chroma.Instance.Keyboard[Key.A]);

		Run(1.5f);
		Console.WriteLine("After the fade: Chroma keyboard A is " + Chroma.Instance.Keyboard[Key.A] + ", the theme colour " + ChromaControl.GetBaseTheme());
		EngineLoop.Quit();
	}
}
