/*
 * Checks two start-up behaviours. The first is that cInputStart installs default key bindings and
 * that its Debug_Clear flag decides whether bindings made earlier survive. The second is that
 * Displace keeps the pair of water vertex displacement shader keywords in step with its enabled
 * state.
 */
using UnityEngine;
using Xunit;

public class KeyBindingTests : SceneTest
{
	[Fact]
	public void cInputStartBindsTheDefaults()
	{
		// Once cInputStart has run, UpArrow drives MoveForward and Q drives StrafeLeft, so
		// StrafeLeft stays false until Q is pressed.
		Run(0.05f, 0.05f, Add<cInputStart>(new GameObject("Input")).gameObject);
		Assert.Equal("Space", cInput.GetText("EyeX"));
		Input.PressKey("UpArrow");
		Assert.True(cInput.GetKey("MoveForward"));
		Assert.False(cInput.GetKey("StrafeLeft"));
		Input.PressKey("Q");
		Assert.True(cInput.GetKey("StrafeLeft"));
	}

	[Theory]
	[InlineData(true, "")]
	[InlineData(false, "W")]
	public void DebugClearDropsEarlierBindings(bool clear, string earlier)
	{
		// Binds Jump to W before start-up. With Debug_Clear true, Jump ends up empty; with it
		// false, Jump keeps W.
		cInput.SetKey("Jump", "W");
		Run(0.05f, 0.05f, Add<cInputStart>(new GameObject("Input"), c => c.Debug_Clear = clear).gameObject);
		Assert.Equal(earlier, cInput.GetText("Jump"));
		// A key still held by the earlier binding is not given to MoveForward.
		Assert.Equal(clear ? "W" : "", cInput.GetText("MoveForward"));
	}
}

public class DisplaceTests : SceneTest
{
	/// <summary>
	/// Each property holds only when exactly one keyword of the pair is enabled, so a state with
	/// both or neither keyword fails both checks.
	/// </summary>
	static bool On { get { return Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON") && !Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"); } }
	static bool Off { get { return Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF") && !Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"); } }

	[Fact]
	public void KeywordsFollowEnabledAsAPair()
	{
		var displace = new GameObject("Water").AddComponent<Displace>();
		Assert.True(On);
		displace.enabled = false;
		Assert.True(Off);
		displace.enabled = true;
		Assert.True(On);
	}

	[Fact]
	public void AwakeWhileDisabledSwitchesDisplacementOff()
	{
		var displace = Add<Displace>(new GameObject("Water"), d => d.enabled = false);
		// Forcing the ON keyword before activation shows that activating a disabled Displace
		// actively switches the keyword to OFF, not just leaves it alone.
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
		displace.gameObject.SetActive(true);
		Assert.True(Off);
	}
}
