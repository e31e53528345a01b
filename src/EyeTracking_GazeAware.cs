/*
 * Tracks whether the gaze rests on this UI element and, when FadesOnGaze is set, fades a
 * CanvasGroup to match. OnEnable fills in missing references from the hierarchy: the parent
 * Canvas, its scaler and RectTransform, the camera for Screen Space - Camera canvases, this
 * element's RectTransform, and a CanvasGroup that is added if none exists. Update does nothing
 * while eye tracking is off; otherwise it asks etc.HasGaze when an EyeTracking_Combat is assigned,
 * else EyeXCheck.HasGaze, and drives the fade from the result.
 */
using Tobii.Gaming;
using UnityEngine;
using UnityEngine.UI;

public class EyeTracking_GazeAware : MonoBehaviour
{
    public Canvas canvas;
    public RectTransform cRect;
    public RectTransform thisRect;
    public GazePoint gp;
    public Camera camera;
    public bool hasGaze;
	CanvasScaler canvasScaler;
	Vector2 filtered;
	public bool filter = true;
	public float k = 0.5f;
	public EyeTracking_Combat etc;
    public AnimationCurve OpacityCurve = AnimationCurve.EaseInOut(0, 0.2f, 1, 1);
    public bool FadesOnGaze;
    public float FadeInTimeSecs = 0.2f;
    public float FadeOutTimeSecs = 1f;
    float _currentOpacityInput;
    CanvasGroup CG;

    void OnEnable()
    {
        if (!canvas)
        {
            canvas = gameObject.GetComponentInParent<Canvas>();
        }

        if (canvas)
        {
			canvasScaler = canvas.gameObject.GetComponent<CanvasScaler>();

			if (!cRect)
			{
				cRect = canvas.gameObject.GetComponent<RectTransform>();
			}

			if (canvas.renderMode == RenderMode.ScreenSpaceCamera)
            {
                camera = canvas.worldCamera;
            }
            else
            {
                // Overlay canvases are hit-tested with a null camera, which RectTransformUtility
                // expects for screen-space overlay.
                camera = null;
            }
        }

        if (!thisRect)
        {
            thisRect = gameObject.GetComponent<RectTransform>();
        }

        // CG is fetched or added only when FadesOnGaze is already set at enable time; Update uses
        // it whenever FadesOnGaze is set.
        if (FadesOnGaze
            && CG == null)
        {
            CG = gameObject.GetComponent<CanvasGroup>();

            if (CG == null)
            {
                CG = gameObject.AddComponent<CanvasGroup>();
            }
        }
    }

	Vector2 Filter(Vector2 newVector)
	{
		filtered += (newVector - filtered) * k;
		return filtered;
	}

    // Update is called once per frame
    void Update()
    {
        if (!EyeXCheck.UsingEyeTracking())
        {
            return;
        }

        if (thisRect != null)
        {
			// The combat route hit-tests with that component's camera and filter; the EyeXCheck
			// route uses a null camera and the shared static filter.
			if (etc)
			{
				hasGaze = etc.HasGaze(thisRect);
			}
			else
			{
				hasGaze = EyeXCheck.HasGaze(thisRect);
			}
        }

        if (FadesOnGaze)
        {
            if (hasGaze)
            {
                // With FadeInTimeSecs 0.2 and deltaTime 0.02 the input rises by 0.1 per frame,
                // reaching 1 after 10 frames; fading out over 1 second takes 50 such frames.
                // Clamp01 keeps the input inside the curve's 0 to 1 range.
                _currentOpacityInput = Mathf.Clamp01(_currentOpacityInput + (Time.deltaTime * (1f / FadeInTimeSecs)));
            }
            else
            {
                _currentOpacityInput = Mathf.Clamp01(_currentOpacityInput - (Time.deltaTime * (1f / FadeOutTimeSecs)));
            }

            // The default curve maps 0 to 0.2 and 1 to 1, so an element nobody looks at stays
            // faintly visible.
            CG.alpha = OpacityCurve.Evaluate(_currentOpacityInput);
        }
    }

    Vector2 GetCanvasCoords(Vector2 pos)
    {
		if (canvasScaler)
		{
			Vector2 ratio = new Vector2(canvasScaler.referenceResolution.x / Screen.width, canvasScaler.referenceResolution.y / Screen.height);
			pos.Scale(ratio);
		}
		else
		{
			pos -= cRect.sizeDelta / 2f;
		}

        return pos;
    }
}
