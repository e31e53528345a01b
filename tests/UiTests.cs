/*
 * Drives UI components through simulated frames and SendMessage calls, then checks their visible
 * results. Covered are click and choice receivers, the FPS label and its kept-on-load flag, and
 * the typing and erasing of gibberish text. Also covered are the health widget's screen tracking,
 * mouse-follow placement, hover flags and behaviour swapping, animation-event activation, player
 * event status and raycast filtering.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : SceneTest
{
	/// <summary>
	/// Records the messages the components under test send, so each test can count clicks and
	/// collect choice ids.
	/// </summary>
	class Recorder : MonoBehaviour
	{
		public int clicks;
		public List<int> choices = new List<int>();
		void Clicked() { clicks++; }
		void SM_Choice(int id) { choices.Add(id); }
	}

	static void Send(GameObject go, string message, object value)
	{
		go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	[Fact]
	public void ChoicePressSendsIdToParentOnce()
	{
		var menu = new GameObject("Menu");
		var parent = menu.AddComponent<Recorder>();
		var choice = new GameObject("Choice");
		choice.transform.SetParent(menu.transform);
		var self = choice.AddComponent<Recorder>();
		Add<ClickChoiceEvent>(choice, c => c.id = 3).gameObject.SetActive(true);
		// Only the press (true) sends a choice; the release (false) adds nothing. The id goes to
		// the parent's recorder, never to the choice's own.
		Send(choice, "OnPress", true);
		Send(choice, "OnPress", false);
		Assert.Equal(new[] { 3 }, parent.choices);
		Assert.Empty(self.choices);
	}

	[Theory]
	[InlineData(typeof(ClickEventReceiver), "OnPress", true, 1)]
	[InlineData(typeof(ClickEventReceiver), "OnPress", false, 0)]
	[InlineData(typeof(ClickEventReceiver_Ability), "OnDrop", null, 1)]
	public void ReceiverSendsClicked(Type receiver, string message, object value, int clicks)
	{
		var button = new GameObject("Button");
		var recorder = button.AddComponent<Recorder>();
		button.AddComponent(receiver);
		// OnPress sends Clicked only for a true value, while OnDrop on the ability receiver sends
		// it even with a null value.
		Send(button, message, value);
		Assert.Equal(clicks, recorder.clicks);
	}

	[Fact]
	public void FpsDisplayShowsSmoothedFrameTimeAndIsKeptOnLoad()
	{
		var text = new GameObject("Label").AddComponent<Text>();
		var fps = Add<FPSDisplay>(new GameObject("FPS"), f => f.t = text);
		Run(4f, 0.016f, fps.gameObject);
		// After 4 s of 16 ms frames, a single 26 ms frame moves the shown value only to 17.0 ms.
		// The label therefore shows a smoothed time, not the last frame.
		EngineLoop.Tick(0.026f);
		Assert.Equal("17.0 ms (59 fps)", text.text);
		Assert.True(fps.gameObject.keptOnLoad);
	}

	static GibberishWriter Writer(string msg)
	{
		var go = new GameObject("Sign");
		go.AddComponent<Text>();
		var writer = go.AddComponent<GibberishWriter>();
		writer.msg = msg;
		writer.startDelay = 0.5f;
		writer.TriggerGibberish();
		return writer;
	}

	[Fact]
	public void GibberishTypesInAfterStartDelayWaitsThenErases()
	{
		var text = Writer("Hi!").GetComponent<Text>();
		// Stops 0.01 s before the 0.5 s start delay, so the first recorded text is the empty
		// string.
		Run(0.49f, 0.01f);
		var seen = new List<string> { text.text };
		float full = 0f, erased = 0f;
		for (int i = 0; i < 300; i++)
		{
			EngineLoop.Tick(0.01f);
			if (text.text == seen[seen.Count - 1]) continue;
			seen.Add(text.text);
			// The fourth distinct text is the full "Hi!" and the fifth is the first erased step
			// "Hi". The gap between them measures the pause before erasing begins.
			if (seen.Count == 4) full = Time.time;
			if (seen.Count == 5) erased = Time.time;
		}
		Assert.Equal(new[] { "", "H", "Hi", "Hi!", "Hi", "H", "" }, seen);
		Assert.True(erased - full >= 0.99f);
	}

	[Fact]
	public void GibberishRetriggerStopsEraseAndTypesAgain()
	{
		var writer = Writer("Gibberish");
		var text = writer.GetComponent<Text>();
		Until(() => text.text == "Gibberish");
		Until(() => text.text != "Gibberish");
		// Re-triggering during the erase must freeze the partly erased text for the start delay.
		// The next change is then "G", so typing restarts from the first letter.
		writer.TriggerGibberish();
		string partial = text.text;
		Run(0.45f, 0.01f);
		Assert.Equal(partial, text.text);
		Until(() => text.text != partial);
		Assert.Equal("G", text.text);
	}

	static void Until(Func<bool> done)
	{
		// Caps the wait at 500 ticks of 0.01 s, so a condition that is never met ends the loop
		// instead of hanging the test.
		for (int i = 0; i < 500 && !done(); i++) EngineLoop.Tick(0.01f);
	}

	[Fact]
	public void HealthWidgetFollowsTargetAboveItAndShowsHealthAndName()
	{
		var cam = new GameObject("Camera", typeof(Camera)).GetComponent<Camera>();
		var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
		((RectTransform)canvas.transform).sizeDelta = new Vector2(1920, 1080);
		var mob = new GameObject("Mob");
		mob.transform.position = new Vector3(0, 0, 10);
		var bar = new GameObject("Bar").AddComponent<Image>();
		var label = new GameObject("Name").AddComponent<Text>();
		var widget = Add<MobHealthWidget>(new GameObject("Widget", typeof(RectTransform)), w =>
		{
			w.followTransform = mob.transform;
			w.canvas = canvas.GetComponent<Canvas>();
			w.canvasRect = (RectTransform)canvas.transform;
			w.camera = cam;
			w.yOffset = 1;
			w.healthBar = bar;
			w.nameBar = label;
		});
		Run(0.05f, 0.05f, widget.gameObject);
		// 60 degree view: 1 unit at depth 10 is 93.5 of 1080 canvas pixels.
		Assert.Equal("(0.0, 93.5)", ((Vector2)widget.transform.localPosition).ToString());
		mob.transform.position = new Vector3(4, -1, 20);
		EngineLoop.Tick(0.05f);
		// At depth 20 one unit spans half of 93.5, so 4 units give about 187.1 pixels. The y value
		// of -1 plus yOffset 1 puts the widget at 0.
		Assert.Equal("(187.1, 0.0)", ((Vector2)widget.transform.localPosition).ToString());
		widget.UpdateHealthBar(0.25f);
		widget.SetName("Rat");
		Assert.Equal(0.25f, bar.fillAmount);
		Assert.Equal("Rat", label.text);
	}

	[Fact]
	public void MouseFollowPutsObjectAtMouseDepthBeforeMainCamera()
	{
		new GameObject("Camera", typeof(Camera)).transform.position = new Vector3(1, 2, -5);
		var cursor = Add<MouseFollow>(new GameObject("Cursor"), m => m.Depth = 8);
		Input.mousePosition = new Vector3(960, 540, 0);
		Run(0.05f, 0.05f, cursor.gameObject);
		// The camera sits at z -5 and the depth is 8, so the object lands at z 3. The screen
		// centre maps straight onto the camera's x 1 and y 2.
		Assert.Equal("(1.0, 2.0, 3.0)", cursor.transform.position.ToString());
		Input.mousePosition = new Vector3(1920, 1080, 0);
		EngineLoop.Tick(0.05f);
		// The top-right corner at depth 8 lies 4.6 units up and 8.2 across for a 60 degree view at
		// 16:9. Adding these to the camera's x 1 and y 2 gives 9.2 and 6.6.
		Assert.Equal("(9.2, 6.6, 3.0)", cursor.transform.position.ToString());
	}

	[Fact]
	public void HoverSetsFlagsAndSwapsBehavioursAndDisablingResets()
	{
		var menu = new GameObject("Menu");
		var hovered = menu.AddComponent<Text>();
		var idle = menu.AddComponent<Image>();
		var go = new GameObject("Panel");
		var over = Add<MouseIsOver>(go);
		var swap = Add<OnMouseEnterExit_SetEnable>(go, s => { s.behaviour = hovered; s.altBehaviour = idle; });
		go.SetActive(true);
		over.OnPointerEnter(null);
		swap.OnPointerEnter(null);
		Assert.True(over.pointerInMenu && swap.pointerInMenu && hovered.enabled && !idle.enabled);
		over.OnPointerExit(null);
		swap.OnPointerExit(null);
		Assert.False(over.pointerInMenu || swap.pointerInMenu || hovered.enabled || !idle.enabled);
		over.OnPointerEnter(null);
		swap.OnPointerEnter(null);
		// Deactivating while hovered must clear both flags and restore the idle state, just as a
		// pointer exit would.
		go.SetActive(false);
		Assert.False(over.pointerInMenu || swap.pointerInMenu || hovered.enabled || !idle.enabled);
	}

	[Theory]
	[InlineData("Open", true)]
	[InlineData("open", false)]
	public void AnimEventPhraseActivatesItsObjects(string phrase, bool active)
	{
		var door = new GameObject("Door");
		door.SetActive(false);
		var go = new GameObject("Anim");
		var e = go.AddComponent<OnAnimEvent_EnableGameObject>();
		e.triggerPhrase = "Open";
		// The null entry must be skipped without stopping the door from activating. The phrase
		// match is case-sensitive, so "open" leaves the door inactive.
		e.gameObjects.Add(null);
		e.gameObjects.Add(door);
		Send(go, "Do_OnAnimEvent_EnableGameObject", phrase);
		Assert.Equal(active, door.activeSelf);
	}

	[Fact]
	public void PlayerEventStatusSetsIsInEvent()
	{
		var player = new GameObject("Player");
		player.AddComponent<PlayerStatus>();
		Send(player, "SM_PlayerEventStatus", true);
		Assert.True(PlayerStatus.IsInEvent());
		Send(player, "SM_PlayerEventStatus", false);
		Assert.False(PlayerStatus.IsInEvent());
	}

	[Fact]
	public void RaycastValidOnlyWhileActiveInHierarchy()
	{
		var panel = new GameObject("Panel");
		var icon = new GameObject("Icon");
		icon.transform.SetParent(panel.transform);
		ICanvasRaycastFilter filter = icon.AddComponent<IgnoreRaycast_IfInactive>();
		Assert.True(filter.IsRaycastLocationValid(new Vector2(), null));
		// Deactivating only the parent makes the icon inactive in the hierarchy while it stays
		// active itself, and that is enough to reject raycasts.
		panel.SetActive(false);
		Assert.False(filter.IsRaycastLocationValid(new Vector2(), null));
	}
}
