using UnityEngine;


// Holds the prefab for a prop used for drag and drop operations.
public class PropDragData : MonoBehaviour {
	/// <summary>
	/// Like MobDragData, but with no encounter prefab.
	/// </summary>
	public GameObject propPrefab;
	public string propName;
}
