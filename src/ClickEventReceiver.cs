/*
 * Turns a press-down into a Clicked message to this object's components.
 */
using UnityEngine;

public class ClickEventReceiver : MonoBehaviour {
	void OnPress( bool isDown )
	{
        if ( isDown )
        {
            gameObject.SendMessage("Clicked");
        }
	}
}
