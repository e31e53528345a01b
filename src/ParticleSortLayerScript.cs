/*
 * At start, moves this object's particle renderer onto the named sorting layer.
 */
using UnityEngine;

public class ParticleSortLayerScript : MonoBehaviour
{
	public string layerName;
	// Use this for initialization
	void Start()
	{
		transform.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = layerName;
	}
}
