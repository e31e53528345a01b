/*
 * Types msg into the Text component one character at a time after startDelay, waits idleDelay,
 * then erases it one character every 0.01 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


[AddComponentMenu("TerraBrush/Furnishings/GibberishWriter")]


public class GibberishWriter : MonoBehaviour
{

	private Text textComp;
	public string msg = "Replace";
	public float startDelay = 2f;
	public float typeDelay = 0.01f;
	public float idleDelay = 1f;


	void Awake()
	{
		textComp = GetComponent<Text>();
	}

	public IEnumerator TypeIn()
	{
		yield return new WaitForSeconds(startDelay);

		int i = 0;


		for (i = 0; i < msg.Length; i++)
		{
			textComp.text = msg.Substring(0, i + 1);

			// Each character's pause is drawn from Random.Range(0.01, 0.2) and overwrites the
			// field, so the Inspector value of typeDelay does not set the pace.
			typeDelay = Random.Range(0.01f, 0.2f);

			yield return new WaitForSeconds(typeDelay);
		}

		if (i >= msg.Length)
		{
			yield return new WaitForSeconds(idleDelay);

			StopCoroutine("TypeIn");
			// Starting by name lets TriggerGibberish stop TypeOff with StopCoroutine(string),
			// which only stops coroutines started by name.
			StartCoroutine("TypeOff");
		}
	}
	


	public IEnumerator TypeOff()
	{
		// Counts down to 0 inclusive, so "abc" shows "abc", "ab", "a", then an empty string.
		for (int i = msg.Length; i >= 0; i--)
		{
			textComp.text = msg.Substring(0, i);

			yield return new WaitForSeconds(0.01f);
		}
	}


	/// <summary>
	/// Stops any typing or erase in progress and starts typing again after startDelay.
	/// </summary>
	public void TriggerGibberish()
	{
		StopCoroutine("TypeIn");
		StopCoroutine("TypeOff");
		StartCoroutine("TypeIn");
	}

}
