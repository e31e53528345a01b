using Tobii.Gaming.Internal;
using UnityEngine;

namespace Tobii.Gaming
{
	/// <summary>   Encapsulates information about a head pose. Also see <see cref="TobiiAPI.GetHeadPose"/>. </summary>
	public struct HeadPose : ITimestamped
	{
		/// <summary>   The max age after which a head pose is no more recent. </summary>
		private const float MaxAge = 0.5f;

		/// <summary>   Constructor. </summary>
		///
		/// <param name="position">         The head position. </param>
		/// <param name="rotation">         The head rotation. </param>
		/// <param name="timestamp">        The unscaled system time (in seconds) at which the head pose was
		///                                 delivered by the eye trackers. </param>
		/// <param name="preciseTimestamp"> The eye tracker system time (in microseconds) at which the head
		///                                 pose was delivered by the eye trackers. </param>

		public HeadPose(Vector3 position, Quaternion rotation, float timestamp, long preciseTimestamp) : this()
		{
			// The this() initializer lets the auto-properties be assigned inside the struct
			// constructor.
			Position = position;
			Rotation = rotation;
			Timestamp = timestamp;
			PreciseTimestamp = preciseTimestamp;
		}

		/// <summary>   Gets a HeadPose instance referring to an invalid head pose. </summary>
		///
		/// <value> The invalid head pose. </value>

		public static HeadPose Invalid
		{
			get
			{
				// Only the NaN position matters for validity. The identity rotation is just a
				// filler value.
				return new HeadPose(new Vector3(float.NaN, float.NaN, float.NaN), Quaternion.identity, -1.0f, -1);
			}
		}

		/// <summary>   Gets the head position. <see cref="TobiiVR.WorldToHeadSpace"/> and <see cref="TobiiVR.HeadToWorldSpace"/> on how to set up your scene to use this.</summary>
		///
		/// <value> The head position. </value>

		public Vector3 Position
		{
			get;
			private set;
		}

		/// <summary>   Gets the head rotation.  <see cref="TobiiVR.WorldToHeadSpace"/> and <see cref="TobiiVR.HeadToWorldSpace"/> on how to set up your scene to use this.</summary>
		///
		/// <value> The head rotation. </value>

		public Quaternion Rotation
		{
			get;
			private set;
		}

		/// <summary>   Gets a value indicating whether this head pose is valid. </summary>
		///
		/// <remarks>   A head pose is considered valid if the Position.x property is not <see cref="float.NaN"/>. </remarks>
		///
		/// <value> True if this head pose is valid, false if not. </value>

		public bool IsValid
		{
			get
			{
				// Only Position.x is checked. A NaN in y or z alone still counts as valid.
				return !float.IsNaN(Position.x);
			}
		}

		/// <summary>   Gets time (in seconds) at which the values in this head pose were received. Use this to find the oldest/newest head pose. </summary>
		///
		/// <value> The unscaled system time (in seconds) at which the head pose was delivered by the eye trackers. </value>

		public float Timestamp
		{
			get;
			private set;
		}

		/// <summary>   Gets the precise timestamp value in microsecond precision. </summary>
		///
		/// <value> The eye tracker system time (in microseconds) at which the head pose was delivered by the eye trackers. </value>

		public long PreciseTimestamp
		{
			get;
			private set;
		}

		/// <summary>   Query if this head pose contains recent values. </summary>
		///
		/// <returns>   True if recent, false if not. </returns>

		public bool IsRecent()
		{
			return IsRecent(MaxAge);
		}

		/// <summary>   Query if this head pose contains recent values. </summary>
		///
		/// <param name="maxAge">   The maximum age. </param>
		///
		/// <returns>   True if recent, false if not. </returns>

		public bool IsRecent(float maxAge)
		{
			// Uses unscaled time, so time-scale changes do not age poses. With MaxAge 0.5, a pose
			// stamped 3.0 is recent until 3.5, and an invalid pose never is.
			return IsValid && Time.unscaledTime - Timestamp < maxAge;
		}
	}
}
