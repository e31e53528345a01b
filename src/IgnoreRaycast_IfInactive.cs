/*
 * Lets canvas raycasts hit this element only while it is active in the hierarchy.
 */
using UnityEngine;

public class IgnoreRaycast_IfInactive : MonoBehaviour, ICanvasRaycastFilter {

	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
	{
		return this.gameObject.activeInHierarchy;
	}
}
