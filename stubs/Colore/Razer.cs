// Stand-in for Colore's Razer device types (Corale.Colore.Razer): keys, LEDs and effects.
using Corale.Colore.Core;

namespace Corale.Colore.Razer.Keyboard
{
	/// <summary>
	/// Only a small part of Colore's Key enum is defined here.
	/// </summary>
	public enum Key
	{
		Escape, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space,
		Macro1, Macro2, Macro3, Macro4, Macro5,
	}
}

namespace Corale.Colore.Razer.Keyboard.Effects
{
	public enum Direction
	{
		LeftToRight,
		RightToLeft,
	}

	public struct Static
	{
		public readonly Color Color;
		public Static(Color color) { Color = color; }
	}
}

namespace Corale.Colore.Razer.Mouse
{
	public enum Led
	{
		All,
	}
}

namespace Corale.Colore.Razer.Mouse.Effects
{
	public struct Static
	{
		public readonly Led Led;
		public readonly Color Color;
		public Static(Led led, Color color) { Led = led; Color = color; }
	}
}

namespace Corale.Colore.Razer.Headset.Effects
{
	public struct Static
	{
		public readonly Color Color;
		public Static(Color color) { Color = color; }
	}
}

namespace Corale.Colore.Razer.Mousepad.Effects
{
	public struct Static
	{
		public readonly Color Color;
		public Static(Color color) { Color = color; }
	}
}
