using UnityEngine;

public class MouseFollow : MonoBehaviour {
	public float Depth = 10;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// z is the distance in front of Camera.main where the object is placed.
		Vector3 pos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Depth);
		pos = Camera.main.ScreenToWorldPoint (pos);
		this.gameObject.transform.position = pos;
	}
}
