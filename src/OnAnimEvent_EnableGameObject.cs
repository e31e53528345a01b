/*
 * Handles an animation event by activating every non-null object in gameObjects, but only when the
 * event's string argument equals triggerPhrase.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("TerraBrush/Furnishings/Enable Game Object On Anim Event")]


public class OnAnimEvent_EnableGameObject : MonoBehaviour
{
	public string triggerPhrase;
	public List<GameObject> gameObjects = new List<GameObject>();


	void Do_OnAnimEvent_EnableGameObject(string phrase)
	{
		if (phrase == triggerPhrase)
		{
			foreach (var go in gameObjects)
			{
				if (go)
				{
					go.SetActive(true);
				}
			}
		}
	}


}
