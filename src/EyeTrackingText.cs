/*
 * Once, at Awake and only if eye tracking is in use at that moment, appends appendText to a UI
 * Text after substituting the {BRK} and {EYEX_KEY} placeholders, renaming EyeX and swapping one
 * colour tag, then optionally forwards the string by SendMessage and activates enableThis.
 */
using UnityEngine;
using UnityEngine.UI;

public class EyeTrackingText : MonoBehaviour
{
	public Text text;
	public string appendText = string.Empty;
	public bool addEventText;
	bool triggered;
	public GameObject enableThis;

	void Awake()
	{
		if (!triggered)
		{
			triggered = true;

			if (EyeXCheck.UsingEyeTracking())
			{
				if (!text)
				{
					text = gameObject.GetComponent<Text>();
				}

				if (text)
				{
					string s = appendText;
					s = s.Replace("{BRK}", "\n");
					s = s.Replace("{EYEX_KEY}", cInput.GetText("EyeX"));
					s = s.Replace("EyeX", "Eye Tracking");
                    s = s.Replace("<color=#EC0089FF>", "<color=#72caee>");
                    // Appends rather than assigns, so the Text's authored content stays in front
                    // of the added string.
                    text.text += s;

					if (addEventText)
					{
						gameObject.SendMessage("AddTempText", s, SendMessageOptions.DontRequireReceiver);
					}
				}

				if (enableThis)
				{
					enableThis.SetActive(true);
				}
			}
		}
	}
}
