// Stand-in for the Tobii Unity SDK's TobiiAPI. It reads gaze from the SDK's no-tracker provider
// until a host connects the stand-in EyeTracker; the SDK's focus detection is not rebuilt.
using Tobii.Gaming.Internal;
using Tobii.Gaming.Stubs;
using UnityEngine;

namespace Tobii.Gaming
{
	public static class TobiiAPI
	{
		static IDataProvider<GazePoint> gazePointProvider = new GazePointDataProviderStub();
		static EyeTracker eyeTracker;
		static Camera userViewPointCamera;

		/// <summary>Connects the stand-in eye tracker, or goes back to no tracker with null.</summary>
		public static void ConnectEyeTracker(EyeTracker tracker)
		{
			eyeTracker = tracker;
			gazePointProvider = tracker != null ? (IDataProvider<GazePoint>)tracker : new GazePointDataProviderStub();
		}

		public static GazePoint GetGazePoint()
		{
			return gazePointProvider.GetFrameConsistentDataPoint();
		}

		public static UserPresence GetUserPresence()
		{
			return GetGazePoint().IsRecent() ? UserPresence.Present : UserPresence.NotPresent;
		}

		public static void SetCurrentUserViewPointCamera(Camera camera)
		{
			userViewPointCamera = camera;
		}

		/// <summary>The camera last set; readable by a host.</summary>
		public static Camera CurrentUserViewPointCamera { get { return userViewPointCamera; } }

		internal static bool HasFocus(GameObject gameObject)
		{
			return eyeTracker != null && eyeTracker.FocusedObject != null && eyeTracker.FocusedObject == gameObject;
		}
	}
}
