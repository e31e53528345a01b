/*
 * Fades a Light from its intensity at Start toward targetIntensity over fadeTime seconds. If the
 * target is 0.1 or less, it then destroys the object, or deactivates it when DoNotDestroy is set;
 * otherwise it waits until SM_DoFade restarts the fade.
 */
using UnityEngine;


[AddComponentMenu("TerraBrush/Furnishings/FX_LightFader")]


public class FX_LightFader_C : MonoBehaviour


{

	public Light myLight;
	float lerp;
	float startIntensity;

	public float fadeTime = 1f;
	public bool fadeOnStart = true;

	public bool DoNotDestroy;

	public float targetIntensity;

	void Start()
	{
		if (!myLight)
		{
			myLight = this.gameObject.GetComponent<Light>();	
		}

		if (myLight)
		{
			startIntensity = myLight.intensity;
		}
	}



	#region Receive Message

	void SM_DoFade()
	{
		fadeOnStart = true;
	}
	#endregion


	void Update()
	{
	
		if (fadeOnStart)
		{
			
			if (myLight)
			{

				

				// lerp grows by deltaTime/fadeTime, so with fadeTime 2 at 60 frames per second
				// each frame adds about 0.0083 and the fade ends after 120 frames.
				lerp += Time.deltaTime/fadeTime;
				myLight.intensity = Mathf.Lerp(startIntensity, targetIntensity, lerp);
			
				if (lerp >= 1)
				{
					myLight.intensity = targetIntensity;
					lerp = 0;

					if (targetIntensity <= 0.1f)
					{
						if (!DoNotDestroy)
						{
							Destroy(this.gameObject);
						}

						else
						{
							this.gameObject.SetActive(false);
						}
					}
					else
					{
						fadeOnStart = false;
					}
				}
			}

		}

	}

}
