/*
 * Supports gaze interaction on a combat UI through the Tobii API. Activate and Deactivate switch
 * which camera TobiiAPI uses as the user's viewpoint, with Activate honouring the PREF_EYEX_combat
 * preference. Update moves an optional testObject marker to the gaze position on the canvas, and
 * HasGaze tests whether the gaze lies inside a given RectTransform. Both can pass the point
 * through Filter, which keeps one smoothed value, so calls from either path advance the same
 * running average.
 */
using Tobii.Gaming;
using UnityEngine;
using UnityEngine.UI;

public class EyeTracking_Combat : MonoBehaviour
{
	public GazePoint gp;
	public Camera camera;
	public Camera battleBgcam;
	public RectTransform testObject;
	public static bool eyeLock = false;
	Vector2 filtered;
	public Canvas canvas;
	public RectTransform cRect;
	public CanvasScaler canvasScaler;
	public float filterAmount = 0.5f;
	public bool doFilter = true;

	public static void SetEyeXLock(bool b)
	{
		eyeLock = b;
	}

	public static bool GetEyeXLock()
	{
		return eyeLock;
	}

	Vector2 Filter(Vector2 newVector)
	{
		// Exponential smoothing: with filtered at (0,0), a new point (100,0) and filterAmount 0.5,
		// the result is (50,0), then (75,0) on the next identical input. A value of 1 follows the
		// gaze exactly; 0 never moves.
		filtered += (newVector - filtered) * filterAmount;
		return filtered;
	}

	public void Activate()
	{
		// A missing preference is written as 1, so combat gaze defaults to on and the next check
		// finds the key.
		if (!PlayerPrefs.HasKey("PREF_EYEX_combat"))
		{
			PlayerPrefs.SetInt("PREF_EYEX_combat", 1);
		}

		if (PlayerPrefs.HasKey("PREF_EYEX_combat") &&
			PlayerPrefs.GetInt("PREF_EYEX_combat") != 1)
		{
			return;
		}

		TobiiAPI.SetCurrentUserViewPointCamera(camera);
	}

	public void Deactivate()
	{
		TobiiAPI.SetCurrentUserViewPointCamera(battleBgcam);
	}

	Vector2 GetCanvasCoords(Vector2 pos)
	{
		if (canvasScaler)
		{
			// Converts screen pixels into the scaler's reference units: reference 1920x1080 on a
			// 960x540 screen gives ratio (2,2), so gaze (480,270) becomes (960,540).
			Vector2 ratio = new Vector2(canvasScaler.referenceResolution.x / Screen.width, canvasScaler.referenceResolution.y / Screen.height);
			pos.Scale(ratio);
		}
		else
		{
			// Without a scaler, the point is shifted by half the canvas size, measuring it from
			// the canvas centre instead of the bottom-left corner.
			pos -= cRect.sizeDelta / 2f;
		}

		return pos;
	}

	// Update is called once per frame
	void Update()
	{
		if (testObject)
		{
			gp = TobiiAPI.GetGazePoint();

			if (gp.IsValid &&
				testObject)
			{
				if (doFilter)
				{
					testObject.anchoredPosition = GetCanvasCoords(Filter(gp.Screen));
				}
				else
				{
					testObject.anchoredPosition = GetCanvasCoords(gp.Screen);
				}
			}
		}
	}

	public bool HasGaze(RectTransform rect)
	{
		bool b = false;

		gp = TobiiAPI.GetGazePoint();

		if (gp.IsValid)
		{
			if (doFilter)
			{
				// Passing the combat camera lets the hit test work on a Screen Space - Camera
				// canvas, unlike EyeXCheck.HasGaze, which passes null.
				b = RectTransformUtility.RectangleContainsScreenPoint(rect, Filter(gp.Screen), camera);
			}
			else
			{
				b = RectTransformUtility.RectangleContainsScreenPoint(rect, gp.Screen, camera);
			}
		}

		return b;
	}
}
