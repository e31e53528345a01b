// Stand-in for an eye tracker device: a host tells it where the user looks, and it streams that
// point while the user looks.
using Tobii.Gaming.Internal;
using UnityEngine;

namespace Tobii.Gaming
{
	public class EyeTracker : IDataProvider<GazePoint>
	{
		bool looking;
		Vector2 screenPoint;

		public GameObject FocusedObject { get; private set; }

		/// <summary>The user looks at a screen point, and at the GameObject there if any.</summary>
		public void LookAt(Vector2 point, GameObject target)
		{
			looking = true;
			screenPoint = point;
			FocusedObject = target;
		}

		/// <summary>The user looks away or leaves: no more gaze points.</summary>
		public void LookAway()
		{
			looking = false;
			FocusedObject = null;
		}

		public GazePoint GetFrameConsistentDataPoint()
		{
			if (!looking)
			{
				return GazePoint.Invalid;
			}
			var viewport = new Vector2(screenPoint.x / Screen.width, screenPoint.y / Screen.height);
			return new GazePoint(viewport, Time.unscaledTime, (long)(Time.unscaledTime * 1000000));
		}
	}
}
