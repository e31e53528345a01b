/*
 * Holds one shared event flag in a static field, so any caller can read it without an instance.
 */
using UnityEngine;

public class PlayerStatus : MonoBehaviour {
	static bool isInEvent = false;

	public void SM_PlayerEventStatus(bool f){
		isInEvent = f;
	}

	public static bool IsInEvent(){
		return isInEvent;
	}


}
