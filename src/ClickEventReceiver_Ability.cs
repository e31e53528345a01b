/*
 * Turns a drop onto this object into a Clicked message to its components.
 */
using UnityEngine;


public class ClickEventReceiver_Ability : MonoBehaviour
{
	private void OnDrop()
	{
		gameObject.SendMessage("Clicked");
	}
}
