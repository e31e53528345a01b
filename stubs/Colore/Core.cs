// Stand-in for Colore (Corale.Colore.Core), the library over Razer's Chroma SDK, with plain
// stand-in devices: each keeps the effect and colours it shows, readable by a run.
using System;
using System.Collections.Generic;
using Corale.Colore.Razer.Keyboard;
using Corale.Colore.Razer.Keyboard.Effects;
using Corale.Colore.Razer.Mouse;

namespace Corale.Colore.Core
{
	public struct Color
	{
		public readonly byte R, G, B;

		public Color(float red, float green, float blue)
		{
			R = ToByte(red);
			G = ToByte(green);
			B = ToByte(blue);
		}

		static byte ToByte(float value) { return (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255f); }

		public static Color Black { get { return new Color(0f, 0f, 0f); } }

		public override string ToString() { return string.Format("#{0:X2}{1:X2}{2:X2}", R, G, B); }
	}

	public class Chroma
	{
		static Chroma instance;

		/// <summary>
		/// This is always true in this stub, unlike Colore, which reports whether the Chroma SDK is
		/// installed.
		/// </summary>
		public static bool SdkAvailable { get { return true; } }
		public static Chroma Instance { get { return instance ?? (instance = new Chroma()); } }

		public bool Initialized { get; private set; }
		/// <summary>
		/// Initialize and Uninitialize only flip the flag here, whereas Colore's versions open and
		/// close the session with the Chroma SDK.
		/// </summary>
		public void Initialize() { Initialized = true; }
		public void Uninitialize() { Initialized = false; }

		public IKeyboard Keyboard { get; } = new Keyboard();
		public Mouse Mouse { get; } = new Mouse();
		public Headset Headset { get; } = new Headset();
		public Mousepad Mousepad { get; } = new Mousepad();

		/// <summary>One static colour on every device.</summary>
		public void SetAll(Color color)
		{
			Keyboard.SetStatic(new Static(color));
			Mouse.SetStatic(new Razer.Mouse.Effects.Static(Led.All, color));
			Headset.SetStatic(new Razer.Headset.Effects.Static(color));
			Mousepad.SetStatic(new Razer.Mousepad.Effects.Static(color));
		}
	}

	/// <summary>What a stand-in device shows: its effect ("none", "static", "blinking", "breathing",
	/// "wave", "custom") and that effect's colours.</summary>
	public abstract class Device
	{
		public string Effect { get; private set; } = "none";
		public Color Color1 { get; private set; }
		public Color Color2 { get; private set; }

		protected void Show(string effect, Color color1, Color color2)
		{
			Effect = effect;
			Color1 = color1;
			Color2 = color2;
		}
	}

	public interface IKeyboard
	{
		Color this[Key key] { get; }
		string Effect { get; }
		Color Color1 { get; }
		Color Color2 { get; }
		Direction WaveDirection { get; }
		void SetKey(Key key, Color color, bool clear);
		void Clear();
		void SetWave(Direction direction);
		void SetStatic(Static effect);
		void SetBreathing(Color first, Color second);
	}

	public class Keyboard : Device, IKeyboard
	{
		readonly Dictionary<Key, Color> keys = new Dictionary<Key, Color>();

		public Color this[Key key] { get { Color c; return keys.TryGetValue(key, out c) ? c : Color.Black; } }
		public Direction WaveDirection { get; private set; }

		/// <summary>The stand-in keyboard has no light for the macro keys.</summary>
		public static bool IsKeySafe(Key key) { return key < Key.Macro1; }

		void Fill(Color color)
		{
			foreach (Key key in Enum.GetValues(typeof(Key)))
				if (IsKeySafe(key)) keys[key] = color;
		}

		public void SetKey(Key key, Color color, bool clear)
		{
			if (clear) keys.Clear();
			keys[key] = color;
			Show("custom", color, color);
		}

		public void Clear()
		{
			keys.Clear();
			Show("none", Color.Black, Color.Black);
		}

		public void SetWave(Direction direction)
		{
			WaveDirection = direction;
			Show("wave", Color.Black, Color.Black);
		}

		public void SetStatic(Static effect)
		{
			Fill(effect.Color);
			Show("static", effect.Color, effect.Color);
		}

		public void SetBreathing(Color first, Color second)
		{
			Fill(first);
			Show("breathing", first, second);
		}
	}

	public class Mouse : Device
	{
		public void SetStatic(Razer.Mouse.Effects.Static effect) { Show("static", effect.Color, effect.Color); }
		public void SetBlinking(Color color, Led led) { Show("blinking", color, color); }
		public void SetBreathing(Color first, Color second, Led led) { Show("breathing", first, second); }
	}

	public class Headset : Device
	{
		public void SetStatic(Razer.Headset.Effects.Static effect) { Show("static", effect.Color, effect.Color); }
		public void SetBreathing(Color color) { Show("breathing", color, color); }
	}

	public class Mousepad : Device
	{
		public void SetStatic(Razer.Mousepad.Effects.Static effect) { Show("static", effect.Color, effect.Color); }
		public void SetBreathing(Color first, Color second) { Show("breathing", first, second); }
	}
}
