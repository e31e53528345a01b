/*
 * Drives ChromaControl against the shared Chroma.Instance and checks what each of the four devices
 * shows after each call, as an effect name and two colours. Every test starts from Scene, which
 * switches the SDK off, blacks out every device and runs the control's first frame. Listener
 * registers the object that is told about released keys, and Lit reads the keyboard one key at a
 * time. Timed checks step the loop with Run or EngineLoop.Tick, then assert one value mid-fade and
 * one after the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Corale.Colore.Core;
using Corale.Colore.Razer.Keyboard;
using Corale.Colore.Razer.Keyboard.Effects;
using UnityEngine;
using Xunit;
using Color = UnityEngine.Color;
using CoreColor = Corale.Colore.Core.Color;

/// <summary>Records the keys a fade releases, as the object set with SetChromaEffectControl.</summary>
public class ChromaKeyListener : MonoBehaviour
{
	/// <summary>
	/// Keeps released keys in arrival order with duplicates, so a test can check both which keys
	/// were freed and how many times.
	/// </summary>
	public List<Key> released = new List<Key>();
	void SM_ReleaseKey(Key key) { released.Add(key); }
}

public class ChromaTests : SceneTest
{
	// Theme #003366, colorA #FF8000, colorB #8000FF.
	static readonly Color Theme = new Color(0f, 0.2f, 0.4f), Red = Color.red, Blue = new Color(0f, 0f, 1f);
	/// <summary>
	/// How a device looks once it shows the theme: the static effect with the theme colour in both
	/// slots.
	/// </summary>
	const string ThemeShown = "static #003366 #003366";
	static readonly string[] Targets = { "keyboard", "mouse", "headset", "mousepad" };
	static Chroma Sdk { get { return Chroma.Instance; } }
	/// <summary>
	/// Same order as Targets, so index i pairs a device with its target name in the effect theory.
	/// </summary>
	static Device[] Devices { get { return new Device[] { (Device)Sdk.Keyboard, Sdk.Mouse, Sdk.Headset, Sdk.Mousepad }; } }
	static string Shows(Device d) { return d.Effect + " " + d.Color1 + " " + d.Color2; }
	static string All { get { return string.Join(", ", Devices.Select(Shows)); } }
	static string Lit(Key key) { return Sdk.Keyboard[key].ToString(); }

	/// <summary>A scene with a ChromaControl after its first frame; the SDK starts uninitialised and every device black.</summary>
	static ChromaControl Scene(bool initOnStart = true)
	{
		// Chroma.Instance is shared by every test, so the SDK is switched off and all devices are
		// set to black before the control starts. The tests for the off state expect exactly this
		// black.
		Sdk.Uninitialize();
		Sdk.SetAll(CoreColor.Black);
		var chroma = Add<ChromaControl>(new GameObject("Chroma"), c =>
		{
			c.InitOnStart = initOnStart;
			c.Color_BaseTheme = Theme;
			c.Color_BaseColorA = new Color(1f, 0.5f, 0f);
			c.Color_BaseColorB = new Color(0.5f, 0f, 1f);
			c.testColor = Red;
			c.testColorTwo = Blue;
		});
		// A single step as long as the whole span gives the control its first frame, which is when
		// InitOnStart takes effect.
		Run(0.05f, 0.05f, chroma.gameObject);
		return chroma;
	}

	static ChromaKeyListener Listener()
	{
		var listener = new GameObject("Effects").AddComponent<ChromaKeyListener>();
		// Registers the listener so that fades report each key they release through SM_ReleaseKey.
		ChromaControl.SetChromaEffectControl(listener.gameObject);
		return listener;
	}

	[Theory]
	[InlineData(true, RuntimePlatform.WindowsEditor, true)]
	[InlineData(false, RuntimePlatform.WindowsEditor, false)]
	[InlineData(true, RuntimePlatform.LinuxPlayer, false)]
	public void StartTurnsChromaOnWithInitOnStartOnWindows(bool initOnStart, RuntimePlatform platform, bool on)
	{
		// Chroma starts only when InitOnStart is set and the platform is Windows. The Linux row
		// shows that the platform check wins over InitOnStart.
		Application.platform = platform;
		Scene(initOnStart);
		Assert.Equal(on, Sdk.Initialized);
		// The check that fails clears the flag: back on Windows, Chroma stays off.
		Application.platform = RuntimePlatform.WindowsEditor;
		Assert.Equal(on, ChromaControl.Using());
	}

	[Fact]
	public void WhileOffNoCallReachesTheDevices()
	{
		// InitOnStart is off, so the SDK stays uninitialised. Every call below must leave the
		// devices untouched, and the key fade must be refused with false.
		Scene(false);
		ChromaControl.CreateEffect(Red);
		ChromaControl.CreateWave(Direction.RightToLeft);
		ChromaControl.AllColorToBlack(Red);
		ChromaControl.Reset();
		Assert.False(ChromaControl.KeyColorToBlack(Key.A, Red, 0.5f, 0));
		// Enough time passes for any fade that had started to write something, yet all four
		// devices must still show Scene's black.
		Run(0.2f);
		Assert.Equal(string.Join(", ", Enumerable.Repeat("static #000000 #000000", 4)), All);
	}

	[Theory]
	[InlineData("keyboard", "static", "static #FF0000 #FF0000")]
	[InlineData("keyboard", "blink", "static #FF0000 #FF0000")]
	[InlineData("keyboard", "breathe", "breathing #FF0000 #0000FF")]
	[InlineData("mouse", "static", "static #FF0000 #FF0000")]
	[InlineData("mouse", "blink", "blinking #FF0000 #FF0000")]
	[InlineData("mouse", "breathe", "breathing #FF0000 #0000FF")]
	[InlineData("headset", "static", "static #FF0000 #FF0000")]
	[InlineData("headset", "blink", "static #FF0000 #FF0000")]
	[InlineData("headset", "breathe", "breathing #FF0000 #FF0000")]
	[InlineData("mousepad", "static", "static #FF0000 #FF0000")]
	[InlineData("mousepad", "blink", "static #FF0000 #FF0000")]
	[InlineData("mousepad", "breathe", "breathing #FF0000 #0000FF")]
	[InlineData("all", "static", "static #FF0000 #FF0000")]
	[InlineData("all", "breathe", "static #FF0000 #FF0000")]
	[InlineData("keyboard", "starlight", null)]
	[InlineData("lamp", "static", null)]
	public void EffectShowsOnTheMatchingDeviceOnly(string target, string effect, string shows)
	{
		var chroma = Scene();
		// DoTest where the inspector's enums name the case ("static" and "lamp" have none).
		ChromaControl.ChromaTestTarget t;
		ChromaControl.ChromaTestType e;
		if (Enum.TryParse(target, out t) && Enum.TryParse(effect, out e))
		{
			chroma.testTarget = t;
			chroma.testType = e;
			chroma.DoTest();
		}
		else
			ChromaControl.CreateEffect(target, effect, Red, Blue);
		// Only the named device, or all four for "all", shows the expected text; every other
		// device, and every row with null, must stay black. For example, mouse/blink expects
		// "blinking #FF0000 #FF0000" on Devices[1] and black on the other three.
		for (int i = 0; i < 4; i++)
			Assert.Equal(shows != null && (target == "all" || target == Targets[i]) ? shows : "static #000000 #000000", Shows(Devices[i]));
	}

	[Fact]
	public void DoTestWaveShowsTheChosenDirection()
	{
		var chroma = Scene();
		// Starts the wave in the opposite direction, so the assert proves that DoTestWave changed
		// it.
		Sdk.Keyboard.SetWave(Direction.LeftToRight);
		chroma.ChromaTestDirection = Direction.RightToLeft;
		chroma.DoTestWave();
		Assert.Equal("wave", Sdk.Keyboard.Effect);
		Assert.Equal(Direction.RightToLeft, Sdk.Keyboard.WaveDirection);
	}

	[Fact]
	public void DoTestKeyFadesTheKeyToTheThemeThenReleasesIt()
	{
		var chroma = Scene();
		var listener = Listener();
		chroma.testKey = Key.Space;
		chroma.testKeySpeed = 0.5f;
		chroma.testKeySustain = 0.25f;
		// The key turns red at once. The checks at 0.5 s and 1 s bracket the end of the fade:
		// first a mixed colour with no release, then the theme colour with exactly one release.
		chroma.DoTestKey();
		Assert.Equal("#FF0000", Lit(chroma.testKey));
		Run(0.5f);
		Assert.DoesNotContain(Lit(chroma.testKey), new[] { "#FF0000", "#003366" });
		Assert.Empty(listener.released);
		Run(0.5f);
		Assert.Equal("#003366", Lit(chroma.testKey));
		Assert.Equal(new[] { chroma.testKey }, listener.released);
		// Only the chosen key changes; the rest of the keyboard keeps Scene's black.
		Assert.Equal("#000000", Lit(Key.A));
	}

	[Fact]
	public void KeyFadeRules()
	{
		Scene();
		var listener = Listener();
		// A key the keyboard has no light for is refused.
		Assert.False(ChromaControl.KeyColorToBlack(Key.Macro1, Red, 0.5f, 0));
		// A time of zero ends the fade on the next frame.
		Assert.True(ChromaControl.KeyColorToBlack(Key.A, Red, 0, 0));
		EngineLoop.Tick(0.05f);
		// The fade ends on the theme colour, not on black, and the release is reported.
		Assert.Equal("#003366", Lit(Key.A));
		Assert.Equal(new[] { Key.A }, listener.released);
		Assert.Equal("#000000", Lit(Key.Macro1));
	}

	[Fact]
	public void AllColorToBlackFadesEveryDeviceToTheTheme()
	{
		Scene();
		// All devices show full red at once. The asserts at 0.5 s and 1 s then expect a mixed
		// colour, and after that the theme.
		ChromaControl.AllColorToBlack(Red, 0.5f, 0.25f);
		Assert.All(Devices, d => Assert.Equal("static #FF0000 #FF0000", Shows(d)));
		Run(0.5f);
		Assert.All(Devices, d => Assert.DoesNotContain(Shows(d), new[] { "static #FF0000 #FF0000", ThemeShown }));
		Run(0.5f);
		Assert.All(Devices, d => Assert.Equal(ThemeShown, Shows(d)));
	}

	[Fact]
	public void SecondAllColorToBlackStopsTheFirst()
	{
		Scene();
		ChromaControl.AllColorToBlack(Red, 1, 0);
		// While the second fade holds blue, the first must not write.
		ChromaControl.AllColorToBlack(Blue, 0.5f, 0.5f);
		// At 0.25 s the second fade still holds blue. If the first fade were still running, it
		// would write a mix of red and theme over it.
		Run(0.25f);
		Assert.All(Devices, d => Assert.Equal("static #0000FF #0000FF", Shows(d)));
	}

	[Fact]
	public void ResetShowsTheThemeOnEveryDevice()
	{
		Scene();
		ChromaControl.CreateEffect("mouse", "breathe", Red, Blue);
		ChromaControl.Reset();
		Assert.All(Devices, d => Assert.Equal(ThemeShown, Shows(d)));
	}

	[Theory]
	[InlineData("colorA", "#FF8000")]
	[InlineData("colorB", "#8000FF")]
	[InlineData("theme", "#003366")]
	[InlineData(null, "#003366")]
	public void BaseColoursByName(string name, string colour)
	{
		Scene();
		// A null name falls back to the theme colour. The Colore form and the Unity form must
		// agree, and the Unity colour is passed through CoreColor's RGB constructor so both can be
		// compared as hex.
		Assert.Equal(colour, ChromaControl.GetBaseColore(name).ToString());
		Color c = ChromaControl.GetBaseColor(name);
		Assert.Equal(colour, new CoreColor(c.r, c.g, c.b).ToString());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void QuitClearsTheKeyboardAndUninitialisesOnlyWhileOn(bool on)
	{
		Scene(on);
		// Forces the SDK on even when the control never started it. In the off row, quitting
		// leaves the keyboard "static" and the SDK initialised; in the on row it clears the
		// keyboard to "none" and shuts the SDK down.
		Sdk.Initialize();
		EngineLoop.Quit();
		Assert.Equal(on ? "none" : "static", Sdk.Keyboard.Effect);
		Assert.Equal(!on, Sdk.Initialized);
	}
}
