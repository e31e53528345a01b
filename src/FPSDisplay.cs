/*
 * Shows a smoothed frame time and frame rate as a label in the top-left corner, and mirrors the
 * same text into an optional UI Text. The object is kept across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	public Text t;

	private void Awake()
	{
		NoCleaning(transform.gameObject);
	}

	void NoCleaning(GameObject Obj)
	{
		Obj.hideFlags = HideFlags.DontUnloadUnusedAsset;
		DontDestroyOnLoad(Obj);
	}

	void Update()
	{
		// Exponential moving average: each frame moves the value 10% toward the latest frame time,
		// so 0.02 followed by a 0.01 frame gives 0.019.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;
		GUIStyle style = new GUIStyle ();

		// Label height and font size are 2% of screen height in integer pixels, so a
		// 1000-pixel-high screen gives 20.
		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);

		float ms = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", ms, fps);
		if (t)
		{
			t.text = text;
		}
			GUI.Label(rect, text, style);
		
	}
}
