/*
 * Checks the eye-tracking scripts while the tests move the gaze with eyes.LookAt and eyes.LookAway
 * and press and release the EyeX key through Input. EyeXCheck decides whether tracking is in use,
 * and the other scripts ask it. ActivatableButton focuses a button after gaze is held for its
 * delay and clicks it when EyeX is released. ActivatableButtonControl groups buttons and keeps one
 * focused. EyeTracking_GazeAware, GazeTrigger, EyeTrackingSetter, EyeTrackingTip and
 * EyeTrackingText react to gaze or to tracking state, and the preferences PREF_EYEX_combat and
 * PREF_EYEX_tips gate combat controls and tips.
 */
using System;
using System.Collections.Generic;
using Tobii.Gaming;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Eye-tracking scripts on the stand-in tracker: an EyeXCheck ticks first, the EyeX key is Space.</summary>
public class EyeTrackingTests : SceneTest
{
	/// <summary>
	/// centre is the middle of the 1920 by 1080 screen that the gaze-point test implies. corner
	/// lies well away from the 400 by 400 buttons placed at centre.
	/// </summary>
	static readonly Vector2 centre = new Vector2(960, 540), corner = new Vector2(100, 100);
	/// <summary>
	/// xUnit builds a new instance for each test, so log starts empty every time; it collects click
	/// and trigger events in order.
	/// </summary>
	readonly List<string> log = new List<string>();

	public EyeTrackingTests()
	{
		// Binds EyeX to Space before EyeXCheck starts, then runs one frame so the check is already
		// ticking when a test adds its own objects.
		cInput.SetKey("EyeX", "Space");
		Run(0.05f, 0.05f, Add<EyeXCheck>(new GameObject("EyeX")).gameObject);
	}

	static RectTransform Rect(string name, Vector2 at, Vector2 size)
	{
		RectTransform rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
		rect.anchoredPosition = at;
		rect.sizeDelta = size;
		return rect;
	}

	static void ReleaseEyeX()
	{
		// Press and release fall on separate ticks, so the release is seen in a frame of its own;
		// the buttons act on release.
		Input.PressKey("Space");
		EngineLoop.Tick(0.05f);
		Input.ReleaseKey("Space");
		EngineLoop.Tick(0.05f);
	}

	/// <summary>
	/// Counts only Button.onClick entries; the PointerClick trigger logs under its own name and is
	/// not counted here.
	/// </summary>
	int Clicks { get { return log.FindAll(s => s == "click").Count; } }

	/// <summary>An active button at the centre with a Button and an EventTrigger that log, and the
	/// gaze source "etgw" (EyeTracking_GazeAware), "gazeAware" or "cleanUi".</summary>
	ActivatableButton GazeButton(string source, Action<ActivatableButton> set = null)
	{
		GameObject go = Rect("Button", centre, new Vector2(400, 400)).gameObject;
		Button button = Add<Button>(go, b => b.onClick.AddListener(() => log.Add("click")));
		EventTrigger trigger = Add<EventTrigger>(go);
		foreach (EventTriggerType id in new[] { EventTriggerType.PointerEnter, EventTriggerType.PointerClick, EventTriggerType.PointerExit })
		{
			EventTrigger.Entry entry = new EventTrigger.Entry { eventID = id };
			entry.callback.AddListener(e => log.Add(id.ToString()));
			trigger.triggers.Add(entry);
		}
		ActivatableButton ab = Add<ActivatableButton>(go, b => { b.button = button; b.trigger = trigger; });
		if (source == "gazeAware") ab.gazeAware = Add<GazeAware>(go);
		else if (source == "cleanUi") ab.cleanUi = Add<CleanUI>(go);
		else Add<EyeTracking_GazeAware>(go);
		if (set != null) set(ab);
		// The object is activated last, after set has run, so the components start with the test's
		// settings.
		go.SetActive(true);
		return ab;
	}

	// Job 1
	[Fact]
	public void PresenceTurnsTrackingOnAndFifteenSecondsOfAbsenceOff()
	{
		// Tracking is off until a user is seen; one 0.05 s frame with gaze at the centre turns it
		// on.
		Assert.False(EyeXCheck.UsingEyeTracking());
		eyes.LookAt(centre, null);
		Run(0.05f);
		Assert.True(EyeXCheck.UsingEyeTracking());
		RectTransform rect = Rect("Target", centre, new Vector2(100, 100));
		// After ten calls, HasGaze must report the rect at the centre as looked at and the one at
		// corner as not.
		for (int i = 0; i < 10; i++) EyeXCheck.HasGaze(rect);
		Assert.True(EyeXCheck.HasGaze(rect));
		Assert.False(EyeXCheck.HasGaze(Rect("Aside", corner, new Vector2(100, 100))));
		// A user seen again restarts the absence count.
		eyes.LookAway();
		Run(10f, 0.1f);
		eyes.LookAt(centre, null);
		Run(0.1f, 0.1f);
		eyes.LookAway();
		// Worked timing: 10 s away, then 0.1 s seen, which restarts the count. After 14.9 s away
		// tracking is still on; 0.2 s more, 15.1 s in all, turns it off.
		Run(14.9f, 0.1f);
		Assert.True(EyeXCheck.UsingEyeTracking());
		Run(0.2f, 0.1f);
		Assert.False(EyeXCheck.UsingEyeTracking());
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer, true)]
	[InlineData(RuntimePlatform.OSXPlayer, true)]
	[InlineData(RuntimePlatform.WindowsPlayer, false)]
	public void TrackingStaysOffOnLinuxAndMacOrWhenSwitchedOff(RuntimePlatform platform, bool useEyeTracking)
	{
		// Linux and macOS keep tracking off even with useEyeTracking set. On Windows, clearing
		// useEyeTracking has the same effect, and the button is never reported as looked at.
		Application.platform = platform;
		EyeXCheck.useEyeTracking = useEyeTracking;
		ActivatableButton b = GazeButton("gazeAware");
		eyes.LookAt(centre, b.gameObject);
		Run(0.5f);
		Assert.False(EyeXCheck.UsingEyeTracking());
		Assert.False(b.isBeingLookedAt);
	}

	// Job 2
	[Theory]
	[InlineData("etgw")]
	[InlineData("gazeAware")]
	[InlineData("cleanUi")]
	public void HeldGazeFocusesButtonAndEyeXReleaseClicksIt(string source)
	{
		// With delay 0.5 there is no focus at 0.3 s and there is focus by 0.9 s. After the gaze
		// moves, deactivateDelay 0.5 keeps focus at 0.3 s and drops it by 0.9 s. The log shows
		// that onClick runs before the trigger's PointerClick.
		ActivatableButton b = GazeButton(source, c => { c.delay = 0.5f; c.deactivateDelay = 0.5f; });
		eyes.LookAt(centre, b.gameObject);
		Run(0.3f);
		Assert.False(b.button.isPointerInside);
		Run(0.6f);
		Assert.True(b.button.isPointerInside);
		ReleaseEyeX();
		eyes.LookAt(corner, null);
		Run(0.3f);
		Assert.True(b.button.isPointerInside);
		Run(0.6f);
		Assert.False(b.button.isPointerInside);
		Assert.Equal(new[] { "PointerEnter", "click", "PointerClick", "PointerExit" }, log);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PlayerEventSwallowsTheClickUnlessNotIgnored(bool ignoreDuringEvent)
	{
		ActivatableButton b = GazeButton("gazeAware", c => c.ignoreDuringEvent = ignoreDuringEvent);
		eyes.LookAt(centre, b.gameObject);
		Run(0.5f);
		PlayerStatus status = new GameObject("Player").AddComponent<PlayerStatus>();
		// During a player event, a button with ignoreDuringEvent swallows the EyeX release. Once
		// the event ends the next release clicks either way, so the counts are 0 then 1 with the
		// flag, and 1 then 2 without it.
		status.SM_PlayerEventStatus(true);
		ReleaseEyeX();
		Assert.Equal(ignoreDuringEvent ? 0 : 1, Clicks);
		status.SM_PlayerEventStatus(false);
		Run(0.1f);
		ReleaseEyeX();
		Assert.Equal(ignoreDuringEvent ? 1 : 2, Clicks);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EyeLockUnfocusesButtonsNotAllowedDuringIt(bool allowDuringEyeLock)
	{
		ActivatableButton b = GazeButton("cleanUi", c => c.allowDuringEyeLock = allowDuringEyeLock);
		eyes.LookAt(centre, b.gameObject);
		Run(0.5f);
		// The lock removes focus within a frame unless allowDuringEyeLock is set, and a button
		// without focus does not click on release.
		EyeXCheck.SetEyeXLock(true);
		Run(0.1f);
		Assert.Equal(allowDuringEyeLock, b.button.isPointerInside);
		ReleaseEyeX();
		Assert.Equal(allowDuringEyeLock ? 1 : 0, Clicks);
	}

	[Theory]
	[InlineData("etgw", true, 0, false)]
	[InlineData("gazeAware", true, 0, false)]
	[InlineData("cleanUi", true, 0, false)]
	[InlineData("gazeAware", true, 1, true)]
	[InlineData("gazeAware", true, -1, true)]
	[InlineData("gazeAware", false, 0, true)]
	public void CombatPreferenceZeroBlocksCombatButtonFocusAndClick(string source, bool combatButton, int pref, bool usable)
	{
		// A pref of -1 leaves PREF_EYEX_combat unset, which behaves like 1. Only the value 0 on a
		// combat button blocks both focus and the click, for all three gaze sources; a non-combat
		// button is not affected.
		if (pref >= 0) PlayerPrefs.SetInt("PREF_EYEX_combat", pref);
		ActivatableButton b = GazeButton(source, c => c.combatButton = combatButton);
		eyes.LookAt(centre, b.gameObject);
		Run(0.5f);
		Assert.Equal(usable, b.button.isPointerInside);
		ReleaseEyeX();
		Assert.Equal(usable ? 1 : 0, Clicks);
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void CombatPreferenceZeroBlocksOnlyCombatControls(bool isCombat, bool usable)
	{
		PlayerPrefs.SetInt("PREF_EYEX_combat", 0);
		ActivatableButtonControl menu = Add<ActivatableButtonControl>(new GameObject("Menu"), c => c.isCombat = isCombat);
		ActivatableButton b = GazeButton("gazeAware");
		// isCombat on the parent ActivatableButtonControl applies to the buttons under it. The
		// control is activated after the button has been parented to it.
		b.transform.SetParent(menu.transform);
		Run(0.05f, 0.05f, menu.gameObject);
		eyes.LookAt(centre, b.gameObject);
		Run(0.5f);
		Assert.Equal(usable, b.button.isPointerInside);
	}

	[Fact]
	public void NonInteractableButtonIsNotClicked()
	{
		// interactable is false before activation, and releasing EyeX must not click the button.
		ActivatableButton b = GazeButton("etgw", c => c.button.interactable = false);
		eyes.LookAt(centre, b.gameObject);
		Run(0.5f);
		ReleaseEyeX();
		Assert.Equal(0, Clicks);
	}

	[Fact]
	public void KeyHeldButtonFocusesOnlyWhileEyeXIsHeldAndAgainAfterItsControlIsReEnabled()
	{
		ActivatableButtonControl menu = Add<ActivatableButtonControl>(new GameObject("Menu"));
		// With onlyShowWhenKeyIsDown, gaze alone does not focus. Holding Space focuses, and
		// releasing it removes focus within 0.1 s. Turning the parent control off and on again
		// while Space is held must focus again.
		ActivatableButton b = GazeButton("gazeAware", c => c.onlyShowWhenKeyIsDown = true);
		b.transform.SetParent(menu.transform);
		Run(0.05f, 0.05f, menu.gameObject);
		eyes.LookAt(centre, b.gameObject);
		Run(0.5f);
		Assert.False(b.button.isPointerInside);
		Input.PressKey("Space");
		Run(0.5f);
		Assert.True(b.button.isPointerInside);
		Input.ReleaseKey("Space");
		Run(0.1f);
		Assert.False(b.button.isPointerInside);
		Input.PressKey("Space");
		Run(0.5f);
		menu.gameObject.SetActive(false);
		menu.gameObject.SetActive(true);
		Run(0.5f);
		Assert.True(b.button.isPointerInside);
	}

	[Fact]
	public void ControlKeepsOneTargetAndStealsFocusFromOthers()
	{
		ActivatableButtonControl menu = Add<ActivatableButtonControl>(new GameObject("Menu"));
		ActivatableButtonControl other = Add<ActivatableButtonControl>(new GameObject("Other"), c => c.stealFocusFrom = new[] { menu });
		ActivatableButton a = GazeButton("gazeAware"), b = GazeButton("gazeAware"), c2 = GazeButton("gazeAware");
		a.transform.SetParent(menu.transform);
		b.transform.SetParent(menu.transform);
		c2.transform.SetParent(other.transform);
		Run(0.05f, 0.05f, menu.gameObject, other.gameObject);
		// Once both are active, each button holds the ActivatableButtonControl above it in abc.
		Assert.Same(menu, a.abc);
		Assert.Same(other, c2.abc);
		eyes.LookAt(centre, a.gameObject);
		Run(0.5f);
		Assert.True(a.button.isPointerInside);
		// Only one button in a control keeps focus, so looking at b takes it from a. other lists
		// menu in stealFocusFrom, so focusing c2 also takes focus from b.
		eyes.LookAt(centre, b.gameObject);
		Run(0.5f);
		Assert.False(a.button.isPointerInside);
		Assert.True(b.button.isPointerInside);
		eyes.LookAt(centre, c2.gameObject);
		Run(0.5f);
		Assert.False(b.button.isPointerInside);
		Assert.True(c2.button.isPointerInside);
	}

	// Job 3
	[Fact]
	public void GazeAwareFollowsGazeAndFadesAlongTheCurve()
	{
		EyeTracking_GazeAware g = Add<EyeTracking_GazeAware>(Rect("Panel", centre, new Vector2(1000, 600)).gameObject,
			c => { c.FadesOnGaze = true; c.FadeInTimeSecs = 1f; c.FadeOutTimeSecs = 0.5f; });
		eyes.LookAt(centre, null);
		// Fade-in lasts 1 s and fade-out 0.5 s. Both are halfway at their check times, yet both
		// give alpha 0.6, not 0.5, so the fade follows a curve rather than a straight line.
		Run(0.5f, 0.05f, g.gameObject);
		CanvasGroup group = g.GetComponent<CanvasGroup>();
		Assert.True(g.hasGaze);
		Assert.Equal(0.6f, group.alpha, 3);
		Run(0.5f);
		Assert.Equal(1f, group.alpha, 3);
		eyes.LookAway();
		Run(0.25f);
		Assert.False(g.hasGaze);
		Assert.Equal(0.6f, group.alpha, 3);
	}

	// Job 4
	[Fact]
	public void CombatSetsViewCameraAndTracksGazeOnCanvas()
	{
		Camera cam = new GameObject("Camera").AddComponent<Camera>(), bg = new GameObject("Bg").AddComponent<Camera>();
		CanvasScaler scaler = new GameObject("Canvas").AddComponent<CanvasScaler>();
		scaler.referenceResolution = new Vector2(960, 540);
		RectTransform marker = Rect("Marker", new Vector2(), new Vector2(10, 10));
		EyeTracking_Combat combat = Add<EyeTracking_Combat>(new GameObject("Combat"),
			c => { c.camera = cam; c.battleBgcam = bg; c.testObject = marker; c.canvasScaler = scaler; });
		combat.gameObject.SetActive(true);
		combat.Activate();
		// With PREF_EYEX_combat unset, Activate makes cam the viewpoint and the preference reads 1
		// afterwards. With the preference set to 0, the battle background camera is used instead.
		Assert.Same(cam, TobiiAPI.CurrentUserViewPointCamera);
		Assert.Equal(1, PlayerPrefs.GetInt("PREF_EYEX_combat"));
		combat.Deactivate();
		PlayerPrefs.SetInt("PREF_EYEX_combat", 0);
		combat.Activate();
		Assert.Same(bg, TobiiAPI.CurrentUserViewPointCamera);
		eyes.LookAt(centre, null);
		Run(0.1f);
		Assert.Equal(360f, marker.anchoredPosition.x, 3);
		Assert.Equal(202.5f, marker.anchoredPosition.y, 3);
		// Hit-tested through the camera: 10 ahead of it is the screen's centre.
		RectTransform ahead = Rect("Ahead", new Vector2(), new Vector2(100, 100)), aside = Rect("Aside", new Vector2(5, 0), new Vector2(100, 100));
		ahead.localPosition = new Vector3(0, 0, 10);
		aside.localPosition = new Vector3(5, 0, 10);
		Run(0.5f);
		Assert.True(combat.HasGaze(ahead));
		Assert.False(combat.HasGaze(aside));
	}

	// Job 5
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void GazeTriggerEmitsWhileLookedAtOnlyIfTrackingAtEnable(bool tracking)
	{
		if (tracking)
		{
			eyes.LookAt(corner, null);
			Run(0.05f);
		}
		GameObject orb = new GameObject("Orb");
		ParticleSystem particles = orb.AddComponent<ParticleSystem>();
		particles.enableEmission = false;
		GazeTrigger trigger = Add<GazeTrigger>(orb, t => t.onTrigger_particle = particles);
		Add<GazeAware>(orb);
		Run(0.1f, 0.05f, orb);
		eyes.LookAt(centre, orb);
		Run(0.1f);
		// What counts is whether tracking was on when GazeTrigger started. In the false row
		// tracking begins only with the later LookAt, but the trigger is already disabled and
		// never emits. Emission lasts only while the orb is looked at.
		Assert.Equal(tracking, trigger.enabled);
		Assert.Equal(tracking, particles.emission.enabled);
		eyes.LookAt(centre, null);
		Run(0.1f);
		Assert.False(particles.emission.enabled);
	}

	// Job 6
	[Fact]
	public void TrackingSwitchesListsTextsAndTips()
	{
		GameObject shown = new GameObject("Shown"), hidden = new GameObject("Hidden"), content = new GameObject("Content");
		shown.SetActive(false);
		// shown starts inactive and hidden active; the setter flips both once tracking comes on.
		EyeTrackingSetter setter = Add<EyeTrackingSetter>(new GameObject("Setter"), s => { s.enableList.Add(shown); s.disableList.Add(hidden); });
		Text tipBox = new GameObject("TipBox").AddComponent<Text>();
		EyeTrackingTip tip = Add<EyeTrackingTip>(new GameObject("Tip"),
			t => { t.textBox = tipBox; t.content = content; t.text = "Hold {EYEX_KEY}{BRK}EyeX"; t.includeOptText = false; });
		Run(0.1f, 0.05f, setter.gameObject, tip.gameObject);
		Assert.False(shown.activeSelf || content.activeSelf);
		eyes.LookAt(centre, null);
		Run(0.05f);
		Assert.True(shown.activeSelf && content.activeSelf);
		// The tip replaces {EYEX_KEY} with the bound key Space and {BRK} with a newline, renames
		// EyeX, and wraps the whole text in a single colour tag.
		Assert.Equal("<color=#72caee>Hold Space\nEyetracking</color>", tipBox.text);
		Text label = Add<Text>(new GameObject("Label"), t => t.text = "Jump. ");
		// EyeTrackingText appends to the label's existing text and replaces its own colour tag
		// around EyeX, so the word shows as Eye Tracking.
		Add<EyeTrackingText>(label.gameObject, t => t.appendText = "{EYEX_KEY}{BRK}<color=#EC0089FF>EyeX</color>");
		label.gameObject.SetActive(true);
		Assert.Equal("Jump. Space\n<color=#72caee>Eye Tracking</color>", label.text);
		eyes.LookAway();
		// 16 s away passes the 15 s limit. The tip content hides again, but the setter's changes
		// stay: shown is still active and hidden still inactive.
		Run(16f, 0.5f);
		Assert.False(hidden.activeSelf || content.activeSelf);
		Assert.True(shown.activeSelf);
	}

	[Fact]
	public void TipsPreferenceZeroKeepsTheTipHidden()
	{
		PlayerPrefs.SetInt("PREF_EYEX_tips", 0);
		GameObject content = new GameObject("Content");
		EyeTrackingTip tip = Add<EyeTrackingTip>(new GameObject("Tip"), t => t.content = content);
		eyes.LookAt(centre, null);
		Run(0.1f, 0.05f, tip.gameObject);
		// Tracking is on, yet PREF_EYEX_tips set to 0 keeps the content inactive.
		Assert.True(EyeXCheck.UsingEyeTracking());
		Assert.False(content.activeSelf);
	}

	// Job 7
	[Fact]
	public void GazePointAndHeadPoseCoordinatesValidityAndRecency()
	{
		eyes.LookAt(new Vector2(480, 270), null);
		Run(1f);
		GazePoint gaze = TobiiAPI.GetGazePoint();
		// Stamped with the current unscaled time, so its recency can be compared with the gaze
		// point's.
		HeadPose pose = new HeadPose(new Vector3(1, 2, 3), Quaternion.identity, Time.unscaledTime, 0);
		// The gaze at (480, 270) is a quarter of the way along each axis: viewport x is 0.25,
		// screen coordinates stay the same, and GUI y counts from the top, giving 809.
		Assert.Equal(0.25f, gaze.Viewport.x, 4);
		Assert.Equal(480f, gaze.Screen.x, 3);
		Assert.Equal(270f, gaze.Screen.y, 3);
		Assert.Equal(809f, gaze.GUI.y, 3);
		Assert.True(gaze.IsValid && gaze.IsRecent() && pose.IsValid && pose.IsRecent());
		Run(0.6f);
		// 0.6 s later neither value is recent under the default window, but both are within 1 s.
		// The Invalid values fail even with a 100 s window.
		Assert.False(gaze.IsRecent() || pose.IsRecent());
		Assert.True(gaze.IsRecent(1f) && pose.IsRecent(1f));
		Assert.False(GazePoint.Invalid.IsValid || GazePoint.Invalid.IsRecent(100f));
		Assert.False(HeadPose.Invalid.IsValid || HeadPose.Invalid.IsRecent(100f));
	}
}
