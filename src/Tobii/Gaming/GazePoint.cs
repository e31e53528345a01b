using Tobii.Gaming.Internal;
using UnityEngine;

namespace Tobii.Gaming
{
	/// <summary>   Encapsulates information about a gaze point. Also see <see cref="TobiiAPI.GetGazePoint"/>. </summary>
	public struct GazePoint : ITimestamped
	{
		/// <summary>   The max age after which a gaze point is no more recent. </summary>
		private const float MaxAge = 0.5f;

		/// <summary>   Constructor. </summary>
		///
		/// <param name="viewportCoordinates">          The viewport coordinates. </param>
		/// <param name="timestamp">                    The unscaled system time (in seconds) at which the
		///                                             gaze point was delivered by the eye trackers. </param>
		/// <param name="preciseTimestamp">             The eye tracker system time (in microseconds) at which the
		///                                             gaze point was delivered by the eye trackers. </param>

		public GazePoint(Vector2 viewportCoordinates, float timestamp, long preciseTimestamp) : this()
		{
			// The this() initializer lets the auto-properties be assigned inside the struct
			// constructor.
			Viewport = viewportCoordinates;
			Timestamp = timestamp;
			PreciseTimestamp = preciseTimestamp;
		}

		/// <summary>   Gets a GazePoint instance referencing an invalid gaze point. </summary>
		///
		/// <value> The invalid gaze point. </value>

		public static GazePoint Invalid
		{
			get
			{
				// NaN coordinates are what make IsValid false. The -1 timestamps mark that no
				// sample was delivered.
				return new GazePoint(new Vector2(float.NaN, float.NaN), -1.0f, -1);
			}
		}

		/// <summary>   Gets the viewport coordinates. </summary>
		///
		/// <remarks>   The Unity camera normalized viewport coordinates associated with current screen
		///             coordinates. Please see the Unity manual for more details on viewport coordinates.
		///             </remarks>
		///
		/// <value> The viewport coordinates. </value>

		public Vector2 Viewport
		{
			get;
			private set;
		}

		/// <summary>   Gets the screen coordinates of this gaze point. </summary>
		///
		/// <remarks>
		///     The screen coordinates (x=0/y=0 is at bottom left) associated with these 
		///     normalized coordinates; <see cref="UnityEngine.Screen.width"/> and <see cref="UnityEngine.Screen.height"/> added for convenience.
		/// </remarks>
		///
		/// <value> The screen coordinates (x=0/y=0 is at bottom left). </value>

		public Vector2 Screen
		{
			get
			{
				// Scales by the current screen size. Viewport (0.5, 0.25) on 1920x1080 gives (960,
				// 270).
				var coords = Viewport;

				coords.x *= UnityEngine.Screen.width;
				coords.y *= UnityEngine.Screen.height;

				return coords;
			}
		}

		/// <summary>   Gets the GUI coordinates of this gaze point. </summary>
		///
		/// <value> The GUI coordinates with x=0/y=0 is at top left. </value>

		public Vector2 GUI
		{
			get
			{
				var coords = Screen;
				// Flips to a top-left origin. Screen y 270 on a 1080-high screen becomes 1080 - 1
				// - 270 = 809.
				coords.y = UnityEngine.Screen.height - 1 - coords.y;

				return coords;
			}
		}

		/// <summary>   Gets a value indicating whether this gaze point is valid. </summary>
		///
		/// <remarks>
		///     A gaze point is valid if both screen X and Y coordinates are valid numbers (i.e. not
		///     <see cref="float.NaN"/>), valid being defined by full or partial tracking.
		/// </remarks>
		///
		/// <value> True if this gaze point is valid, false if not. </value>

		public bool IsValid
		{
			get
			{
				// NaN never compares equal to anything, so it has to be detected with IsNaN. NaN
				// on either axis makes the point invalid.
				return !(float.IsNaN(Viewport.x) || float.IsNaN(Viewport.y));
			}
		}

		/// <summary>   Gets time (in seconds) at which the values in this gaze point were received. Use this to find the oldest/newest gaze point. </summary>
		///
		/// <value> The unscaled system time (in seconds) at which the gaze point was delivered by the
		/// eye trackers. </value>

		public float Timestamp
		{
			get;
			private set;
		}

		/// <summary>   Gets the timestamp value with microsecond precision. </summary>
		///
		/// <value> The eye tracker system time (in microseconds) at which the gaze point was delivered by the eye
		/// trackers. </value>

		public long PreciseTimestamp
		{
			get;
			private set;
		}

		/// <summary>   Query if this gaze point contains recent values. </summary>
		///
		/// <returns>   True if recent, false if not. </returns>

		public bool IsRecent()
		{
			return IsRecent(MaxAge);
		}

		/// <summary>   Query if this gaze point contains recent values. </summary>
		///
		/// <param name="maxAge">   The maximum age. </param>
		///
		/// <returns>   True if recent, false if not. </returns>

		public bool IsRecent(float maxAge)
		{
			// Measured against unscaled time, so pausing through Time.timeScale does not age
			// points. An invalid point is never recent. With MaxAge 0.5, a point stamped 10.0 is
			// recent until unscaled time reaches 10.5.
			return IsValid && Time.unscaledTime - Timestamp < maxAge;
		}

		public override string ToString()
		{
			// The screen part depends on the screen size at the time of the call.
			return string.Format("{0} {1} {2}", Screen, Timestamp, PreciseTimestamp);
		}
	}
}
