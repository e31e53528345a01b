/*
 * Drives the material's "_ChannelFactor" vector with three sine waves offset by a third of a loop,
 * so the weight cycles through red, green and blue every loopduration seconds.
 */
using UnityEngine;

public class FX_VolExplosion : MonoBehaviour {

	public float loopduration = 1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
		float r = Mathf.Sin(Time.time/loopduration*(Mathf.PI*2f))*0.5f+0.25f;
		float g = Mathf.Sin((Time.time/loopduration+1f/3f)*2f*Mathf.PI)*0.5f+0.25f;
		float b = Mathf.Sin((Time.time/loopduration+2f/3f)*2f*Mathf.PI)*0.5f+0.25f;

		// The three offset sines always sum to zero, so r+g+b is 0.75 and each channel is scaled
		// by 4/3.
		float normalizer = 1f / (r+g+b);
		r *= normalizer;
		g *= normalizer;
		b *= normalizer;

		this.GetComponent<Renderer>().material.SetVector("_ChannelFactor", new Vector4(r,g,b,0f));
	}
}
