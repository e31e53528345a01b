/*
 * Rotates the object each frame by spinDirection times spinSpeed times deltaTime, in degrees per
 * second about its local axes; EnableSpin and DisableSpin toggle the rotation.
 */
using UnityEngine;

[AddComponentMenu("TerraBrush/Furnishings/Spinner")]


public class Spinner : MonoBehaviour
{
	public Vector3 spinDirection;
	public float spinSpeed = 1f;
	public bool spinEnabled = true;


	void Update()
	{
		if (spinEnabled)
		{
			transform.Rotate(spinDirection * (Time.deltaTime * spinSpeed));
		}
	}


	void EnableSpin()
	{
		spinEnabled = true;
	}

	void DisableSpin()
	{
		spinEnabled = false;
	}

}
