/*
 * Shows a tip panel while eye tracking is in use and hides it otherwise. Awake hides content
 * first, then Update calls Enable or Disable only when EyeXCheck.UsingEyeTracking differs from the
 * enabled flag. Enable honours the PREF_EYEX_tips preference, builds coloured tip text with its
 * placeholders replaced, and activates content.
 */
using UnityEngine;
using UnityEngine.UI;

public class EyeTrackingTip : MonoBehaviour
{
	public Text textBox;
	public GameObject content;
	public bool enabled;
	public string text = string.Empty;
	public bool includeOptText = true;

	void Awake()
	{
		if (content)
		{
			content.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (!EyeXCheck.UsingEyeTracking())
		{
			if (enabled)
			{
				Disable();
			}
		}
		else if (!enabled)
		{
			Enable();
		}
	}

	void Enable()
	{
		enabled = true;

		if (content)
		{
			// A stored value of 0 turns tips off; a missing key counts as on. enabled is already
			// true here, so the panel stays hidden until tracking drops and returns.
			if (PlayerPrefs.HasKey("PREF_EYEX_tips") &&
				PlayerPrefs.GetInt("PREF_EYEX_tips") == 0)
			{
				content.SetActive(false);
				return;
			}

			if (textBox)
			{
				string s = text;
				s = s.Replace("{BRK}", "\n");
				s = s.Replace("{EYEX_KEY}", cInput.GetText("EyeX"));
				s = s.Replace("EyeX", "Eyetracking");

                // The whole tip is wrapped in one colour; the options hint is appended after the
                // closing tag so it keeps its own grey styling.
                s = "<color=#72caee>" + s + "</color>";

                if (includeOptText)
				{
					s += "\n<size=12><color=grey>( Hide Eyetracking Tips in Options menu )</color></size>";
				}

				textBox.text = s;
			}

			content.SetActive(true);
		}
	}

	void Disable()
	{
		enabled = false;

		if (content)
		{
			content.SetActive(false);
		}
	}
}
