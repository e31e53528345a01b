/*
 * Tests the visual-effect components one at a time: a camera brightness pass, light and particle
 * faders, the volumetric explosion's channel cycle, a per-line UI gradient, particle sort layers,
 * a spinner and the player access console. Each helper builds a GameObject, sets the component's
 * fields in Add's callback, then runs frames of dt so values can be checked at known times. The
 * screen, glow, lamp and marker fields hold the parts that Console builds, so its tests can read
 * tint and light levels afterwards.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : SceneTest
{
	/// <summary>
	/// Every Run here steps by a quarter second, so the check times fall on whole ticks; 0.5 s is
	/// two frames.
	/// </summary>
	const float dt = 0.25f;

	static Material MaterialOf(Brightness b)
	{
		// The material is private, so it is read by reflection from m_Material, and this string
		// must match the field name in Brightness.
		return (Material)typeof(Brightness).GetField("m_Material", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(b);
	}

	static Brightness CameraBrightness(Shader shader)
	{
		var go = new GameObject("camera", typeof(Camera));
		var b = Add<Brightness>(go, c => c.shaderDerp = shader);
		Run(dt, dt, go);
		return b;
	}

	[Fact]
	public void BrightnessPushesGammaEachFrame()
	{
		// Brightness takes its starting gamma from PREF_gamma, so 1.5 is on the material before
		// any SetBrightness call.
		PlayerPrefs.SetFloat("PREF_gamma", 1.5f);
		var b = CameraBrightness(new Shader());
		Material m = MaterialOf(b);
		Assert.Equal(1.5f, m.GetFloat("_Brightness"));
		b.SetBrightness(0.8f);
		Run(dt, dt);
		Assert.Equal(0.8f, m.GetFloat("_Brightness"));
		// Disabling the component destroys the material, and Unity's overloaded == reports a
		// destroyed object as null.
		b.enabled = false;
		Assert.True(m == null);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BrightnessWithoutUsableShaderDisablesItself(bool hasShader)
	{
		// Both a missing shader and one with isSupported false must leave the component disabled
		// after its first frame.
		var b = CameraBrightness(hasShader ? new Shader { isSupported = false } : null);
		Assert.False(b.enabled);
	}

	static Light FadingLight(float target, bool keep = false)
	{
		var go = new GameObject("light");
		var l = Add<Light>(go, c => c.intensity = 2f);
		Add<FX_LightFader_C>(go, c => { c.targetIntensity = target; c.DoNotDestroy = keep; });
		Run(0.5f, dt, go);
		return l;
	}

	[Fact]
	public void LightFaderStopsAtTargetAndRefadesOnDoFade()
	{
		var l = FadingLight(0.5f);
		// The light starts at 2, so the gap to 0.5 is 1.5. The expected values fit a fade that
		// crosses the whole gap in one second: half of it, 1.25, after 0.5 s. After a further 1.25
		// s the fade must stop at 0.5 rather than go past it.
		Assert.Equal(1.25f, l.intensity);
		Run(1.25f, dt);
		Assert.Equal(0.5f, l.intensity);
		l.GetComponent<FX_LightFader_C>().targetIntensity = 0f;
		// SM_DoFade restarts the fade toward the new target of 0. Reaching it with DoNotDestroy
		// false removes the object.
		l.gameObject.SendMessage("SM_DoFade");
		Run(1f, dt);
		Assert.True(l.gameObject == null);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LightFaderOffDestroysOrDeactivates(bool keep)
	{
		var l = FadingLight(0.1f, keep);
		// One second has now passed, by which time the light reaches 0.1. With DoNotDestroy the
		// object survives but is deactivated; without it the object is destroyed.
		Run(0.5f, dt);
		Assert.Equal(keep, (bool)l.gameObject);
		Assert.False(l.gameObject && l.gameObject.activeSelf);
	}

	static ParticleSystem FadingParticles(bool destroy)
	{
		var go = new GameObject("sparks");
		var p = Add<ParticleSystem>(go);
		Add<FX_ParticleFader_C>(go, c => c.DestroyWhenFaded = destroy);
		Run(0.5f, dt, go);
		// Emission starts at 10 (as the reset test shows), halves by 0.5 s and is switched off by
		// 1 s.
		Assert.Equal(5f, p.emissionRate);
		Run(0.5f, dt);
		Assert.False(p.enableEmission);
		return p;
	}

	[Fact]
	public void ParticleFaderDestroysAfterDelay()
	{
		var p = FadingParticles(true);
		// With DestroyWhenFaded the object is still there 0.75 s after emission stops, and gone
		// one tick later, at 1 s.
		Run(0.75f, dt);
		Assert.True(p.gameObject);
		Run(dt, dt);
		Assert.True(p.gameObject == null);
	}

	[Fact]
	public void ParticleFaderResetsDeactivatesAndReEmits()
	{
		var p = FadingParticles(false);
		// Without destruction the fader restores the rate to 10 and deactivates the object.
		// Reactivating it replays the same fade from the start.
		Assert.Equal(10f, p.emissionRate);
		Assert.False(p.gameObject.activeSelf);
		Run(0.5f, dt, p.gameObject);
		Assert.Equal(5f, p.emissionRate);
	}

	[Fact]
	public void VolExplosionChannelsCycleAndSumToOne()
	{
		var go = new GameObject("blast");
		var r = Add<Renderer>(go, c => c.sharedMaterial = new Material(new Shader()));
		Add<FX_VolExplosion>(go, c => c.loopduration = 2f);
		var y = new float[16];
		go.SetActive(true);
		// Sixteen ticks of 0.25 s cover 4 s, which is two loops of loopduration 2. The three
		// channel weights must always sum to 1. y[3] and y[11] are 2 s apart, exactly one loop, so
		// they match, while neighbouring ticks differ.
		for (int i = 0; i < 16; i++)
		{
			EngineLoop.Tick(dt);
			Vector4 v = r.sharedMaterial.GetVector("_ChannelFactor");
			Assert.Equal(1f, v.x + v.y + v.z, 4);
			y[i] = v.y;
		}
		Assert.NotEqual(y[0], y[1], 2);
		Assert.Equal(y[3], y[11], 4);
	}

	static VertexHelper Quad(List<UIVertex> list)
	{
		// Six vertices make the two triangles of a 100 by 100 quad: (0,0),(0,100),(100,100) and
		// (100,100),(100,0),(0,0). Index 0 is the bottom-left corner and index 2 the top-right,
		// the two that the gradient test reads.
		float[] xy = { 0, 0, 0, 100, 100, 100, 100, 100, 100, 0, 0, 0 };
		for (int i = 0; i < 12; i += 2)
			list.Add(new UIVertex { position = new Vector3(xy[i], xy[i + 1], 0) });
		var vh = new VertexHelper();
		vh.AddUIVertexTriangleStream(list);
		return vh;
	}

	[Theory]
	[InlineData(GradientPerLine.Type.Vertical, 0f, 0, 255)]
	[InlineData(GradientPerLine.Type.Vertical, 0.5f, 0, 127)]
	[InlineData(GradientPerLine.Type.Horizontal, -0.5f, 127, 0)]
	public void GradientColoursVerticesAlongItsAxis(GradientPerLine.Type type, float offset, int bottomLeft, int topRight)
	{
		var g = Add<GradientPerLine>(new GameObject("text"), c => { c.GradientType = type; c.Offset = offset; });
		g.gameObject.SetActive(true);
		var list = new List<UIVertex>();
		var vh = Quad(list);
		g.ModifyMesh(vh);
		// Refills list from the modified helper, and only green is compared. Vertical with offset
		// 0 runs from 0 at the bottom to 255 at the top, and offset 0.5 cuts the top to 127.
		// Horizontal with -0.5 gives 127 on the left and 0 on the right.
		vh.GetUIVertexStream(list);
		Assert.Equal(bottomLeft, list[0].color.g);
		Assert.Equal(topRight, list[2].color.g);
	}

	[Fact]
	public void GradientLeavesEmptyMeshAlone()
	{
		var g = Add<GradientPerLine>(new GameObject("text"));
		g.gameObject.SetActive(true);
		var empty = new VertexHelper();
		g.ModifyMesh(empty);
		Assert.Equal(0, empty.currentVertCount);
	}

	[Fact]
	public void SortLayerSetOnParticleRendererAtStart()
	{
		var go = new GameObject("sparks", typeof(ParticleSystem), typeof(Renderer));
		Add<ParticleSortLayerScript>(go, c => c.layerName = "Effects");
		Run(dt, dt, go);
		Assert.Equal("Effects", go.GetComponent<Renderer>().sortingLayerName);
	}

	[Fact]
	public void SpinnerTurnsAndObeysDisableAndEnableSpin()
	{
		var go = new GameObject("fan");
		// spinDirection times spinSpeed is 180 degrees per second. The first 0.5 s turns 90, the
		// second spent disabled adds nothing, and 0.5 s after EnableSpin adds 90, ending at 180.
		Add<Spinner>(go, c => { c.spinDirection = new Vector3(0, 90, 0); c.spinSpeed = 2f; });
		Run(0.5f, dt, go);
		go.SendMessage("DisableSpin");
		Run(1f, dt);
		go.SendMessage("EnableSpin");
		Run(0.5f, dt);
		Assert.Equal(180f, go.transform.eulerAngles.y, 3);
	}

	static readonly Color Tint = new Color(0f, 1f, 0.5f);
	Renderer screen;
	Light glow, lamp;
	GameObject marker;

	Color TintNow { get { return screen.sharedMaterial.GetColor("_TintColor"); } }

	PlayerAccessConsole_Controller Console(bool animated = false, bool quest = false, bool dropMarker = false)
	{
		var go = new GameObject("console");
		screen = new GameObject("screen", typeof(Renderer)).GetComponent<Renderer>();
		screen.sharedMaterial = new Material(new Shader());
		// Tint is the full colour the screen fades toward. Console's own asserts show it blacked
		// out after the first frame.
		screen.sharedMaterial.SetColor("_TintColor", Tint);
		glow = new GameObject("glow", typeof(Light)).GetComponent<Light>();
		lamp = new GameObject("lamp", typeof(Light)).GetComponent<Light>();
		marker = new GameObject("marker");
		var pac = Add<PlayerAccessConsole_Controller>(go, c =>
		{
			c.screen = screen.gameObject;
			c.screenLight = glow;
			c.fadeLights.Add(lamp);
			c.MapMarker = marker;
			c.DestroyMapMarkerOnShutdown = dropMarker;
			c.isQuestPAC = quest;
			c.questColor = Color.red;
			if (animated) c.anim = go.AddComponent<Animator>();
		});
		Run(dt, dt, go);
		Assert.Equal(Color.black, TintNow);
		Assert.Equal(0f, glow.intensity);
		return pac;
	}

	[Fact]
	public void ConsoleFadesUpWithinReachAndDownWhenLeft()
	{
		var go = Console().gameObject;
		go.SendMessage("SM_PlayerWithinReach");
		// The fade up takes one second. At 0.5 s the tint's green is half of Tint's 1, and the
		// glow is half of 1.
		Run(0.5f, dt);
		Assert.Equal(0.5f, TintNow.g, 3);
		Assert.Equal(0.5f, glow.intensity, 3);
		Run(0.5f, dt);
		Assert.Equal(Tint, TintNow);
		Assert.Equal(1f, glow.intensity);
		go.SendMessage("SM_PlayerLeftReach");
		Run(1f, dt);
		Assert.Equal(Color.black, TintNow);
		Assert.Equal(0f, glow.intensity);
	}

	[Theory]
	[InlineData("SM_PlayerLeftReach")]
	[InlineData("SM_ShutdownScreen")]
	public void ConsoleFadesDownOverASecond(string message)
	{
		var pac = Console();
		// Anim_ActivateScreen brings the screen fully up within 1 s. Both messages are then tested
		// from full brightness and must halve it in 0.5 s.
		pac.Anim_ActivateScreen();
		Run(1f, dt);
		pac.gameObject.SendMessage(message);
		Run(0.5f, dt);
		Assert.Equal(0.5f, TintNow.g, 3);
		Assert.Equal(0.5f, glow.intensity, 3);
	}

	[Fact]
	public void AnimatedConsoleWakesOnActivateScreen()
	{
		var pac = Console(animated: true);
		pac.gameObject.SendMessage("SM_PlayerWithinReach");
		Run(1f, dt);
		// With an Animator, coming within reach only sets doOpen, and the screen stays black until
		// Anim_ActivateScreen. Leaving sets doClose at once, without a frame.
		Assert.Equal(new[] { "doOpen" }, pac.anim.triggers);
		Assert.Equal(Color.black, TintNow);
		pac.Anim_ActivateScreen();
		Run(1f, dt);
		Assert.Equal(Tint, TintNow);
		pac.gameObject.SendMessage("SM_PlayerLeftReach");
		Assert.Equal("doClose", pac.anim.triggers[1]);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ConsoleShutdownFadesOutForGood(bool dropMarker)
	{
		var pac = Console(animated: true, dropMarker: dropMarker);
		pac.Anim_ActivateScreen();
		Run(1f, dt);
		// Shutdown plays Closing, disables the controller and destroys the fade lights. It removes
		// the map marker only when DestroyMapMarkerOnShutdown is set, and afterwards leaving reach
		// sets no trigger.
		pac.gameObject.SendMessage("SM_ShutdownScreen");
		Run(1f, dt);
		Assert.Equal(Color.black, TintNow);
		Assert.Equal("Closing", pac.anim.playing);
		Assert.False(pac.enabled);
		Assert.True(lamp.gameObject == null);
		Assert.Equal(!dropMarker, (bool)marker);
		pac.gameObject.SendMessage("SM_PlayerLeftReach");
		Assert.Empty(pac.anim.triggers);
	}

	[Fact]
	public void QuestConsoleUsesQuestColor()
	{
		var pac = Console(quest: true);
		// A quest console gives its fade lights questColor from the start, and uses it for the
		// screen tint in place of the material's own colour.
		Assert.Equal(Color.red, lamp.color);
		pac.gameObject.SendMessage("SM_PlayerWithinReach");
		Run(1f, dt);
		Assert.Equal(Color.red, TintNow);
	}
}
