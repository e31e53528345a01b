/*
 * Holds the game view's client area as a Rect in normalized coordinates; DefaultGameViewInfo
 * covers the whole area, starting at (0,0) with width and height 1.
 */
using UnityEngine;

namespace Tobii.Gaming.Internal
{
	internal struct GameViewInfo
	{
		private readonly Rect _normalizedClientAreaBounds;

		public GameViewInfo(Rect normalizedClientAreaBounds)
		{
			_normalizedClientAreaBounds = normalizedClientAreaBounds;
		}

		public Rect NormalizedClientAreaBounds { get { return _normalizedClientAreaBounds; } }

		public static GameViewInfo DefaultGameViewInfo { get { return new GameViewInfo(new Rect(0, 0, 1, 1)); } }
	}
}
