/*
 * Holds the static eye-tracking state that other scripts query. Update, run by an instance in the
 * scene, watches TobiiAPI user presence: a present user sets TobiiTracking and refreshes the
 * cached gaze point, and once the user has been absent longer than TobiiTrackingCutoffTime
 * seconds, tracking is switched off. UsingEyeTracking combines that flag with the in-game
 * useEyeTracking switch and the platform, and HasGaze tests a RectTransform against the latest,
 * optionally smoothed, gaze point.
 */
using Corale.Colore;
using Tobii.Gaming;
using UnityEngine;
using System.Collections.Generic;

public class EyeXCheck : MonoBehaviour
{
	public static bool useEyeTracking = true;
	public static GazePoint gp;
	public bool DEBUG_TobiiTracking;
	public static int checkCount = 0;
	public static bool TobiiTracking = false;
	public static float TobiiTrackingCutoffTime = 15f;
	public static bool eyeLock = false;
    static Vector2 filtered;

	// Update is called once per frame
	void Update()
	{
		// Tobii
		if (!TobiiAPI.GetUserPresence().IsUserPresent())
		{
			// disable tobii after a time limit
			if (TobiiTracking)
			{
				// Counts absent time only while tracking is on; at 60 fps the 15-second cutoff
				// passes after about 900 consecutive absent frames.
				TobiiEnabledTimer += Time.deltaTime;

				if (TobiiEnabledTimer > TobiiTrackingCutoffTime)
				{
					Debug.Log("Tobii timer elapsed - disabling eye tracking : " + TobiiAPI.GetUserPresence());
					TobiiTracking = false;
					DEBUG_TobiiTracking = TobiiTracking;
					TobiiEnabledTimer = 0;
				}
			}
		}
		else
		{
			gp = TobiiAPI.GetGazePoint();
			TobiiTracking = true;
			DEBUG_TobiiTracking = TobiiTracking;
			// Resetting on every present frame means only an unbroken absence reaches the cutoff.
			TobiiEnabledTimer = 0;
		}
	}

	float TobiiEnabledTimer = 0f;

	public static GazePoint GetGazePoint()
	{
		gp = TobiiAPI.GetGazePoint();
		return gp;
	}

	public static bool UsingEyeTracking()
	{
		// if the user has disabled eye tracking in game, deactivate Tobii and EyeX
		if (!useEyeTracking)
		{
			return false;
		}

		if (Application.platform == RuntimePlatform.LinuxPlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// On Linux and macOS players the switch is cleared, so every later call returns at the
			// first check.
			useEyeTracking = false;
			return false;
		}

		// Tobii
		if (!TobiiTracking)
		{
			return false;
		}

		return true;
	}

	public static void SetEyeXLock(bool b)
	{
		eyeLock = b;
	}

	public static bool GetEyeXLock()
	{
		return eyeLock;
	}

	static public List<Vector2> vectors = new List<Vector2>();
	static public float k = 0.5f;
	static public bool doFilter = true;

	public static Vector2 Filter(Vector2 newVector)
	{
		// filtered is static and shared by every HasGaze caller, so several elements queried in
		// one frame each advance the same average.
		filtered += (newVector - filtered) * k;
		return filtered;
	}

	public static bool HasGaze(RectTransform rect)
	{
		bool b = false;

		// GetGazePoint refreshes the static gp that the following lines read.
		if (GetGazePoint().IsValid)
		{
			if (doFilter)
			{
				// A null camera suits screen-space overlay canvases only.
				b = RectTransformUtility.RectangleContainsScreenPoint(rect, Filter(gp.Screen), null);
			}
			else
			{
				b = RectTransformUtility.RectangleContainsScreenPoint(rect, gp.Screen, null);
			}
		}

		return b;
	}
}
