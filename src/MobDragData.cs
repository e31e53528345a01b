using UnityEngine;

// Mob Data that can be used by other scripts right before drag event.
public class MobDragData : MonoBehaviour {
	/// <summary>
	/// Fields only; any value checks fall to the scripts that read them.
	/// </summary>
	public GameObject mobPrefab;
	public GameObject encounterPrefab;
	public string mobName;
}
