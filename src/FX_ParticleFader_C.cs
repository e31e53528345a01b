/*
 * Ramps a ParticleSystem's emission rate from its Start value to zero over fadeTime seconds, then
 * halts once. It either destroys the object after destroyDelay, or restores the rate and
 * deactivates it so a later activation fades again.
 */
using UnityEngine;


[AddComponentMenu("TerraBrush/Furnishings/FX_ParticleFader")]


public class FX_ParticleFader_C : MonoBehaviour


{

	public ParticleSystem myParticle;
	float lerp;
	float startRate;
	bool halted;

	public float fadeTime = 1f;
	public bool DestroyWhenFaded = true;
	public float destroyDelay = 1f;


	void Start()
	{
		if (!myParticle)
		{
			myParticle = this.gameObject.GetComponent<ParticleSystem>();	
		}

		if (myParticle)
		{
			startRate = myParticle.emissionRate;
		}
	}

	/// <summary>
	/// OnEnable runs before Start, so on first activation myParticle is set only if it was assigned
	/// in the Inspector; later reactivations clear halted to allow a new fade.
	/// </summary>
	void OnEnable()
	{
		if (myParticle)
		{
			halted = false;
			myParticle.enableEmission = true;
		}
	}



	void Update()
	{

		if (halted)
		{
			return;
		}

		if (myParticle)
		{
			if (myParticle.enableEmission)
			{			
				lerp += Time.deltaTime/fadeTime;
				myParticle.emissionRate = Mathf.Lerp(startRate, 0f, lerp);
				
				if (lerp >= 1)
				{
					lerp = 0;
					myParticle.enableEmission = false;
					HaltEmission();
				}
			}
		}

		else
		{
			HaltEmission();
		}

	}


	void HaltEmission()
	{
		if (halted)
		{
			return;
		}

		halted = true;

		if(DestroyWhenFaded)
		{
			Destroy(this.gameObject, destroyDelay);
			return;
		}

		if(myParticle)
		{
			// Restoring startRate before deactivating means the next activation begins at full
			// emission; Update has already reset lerp.
			myParticle.emissionRate = startRate;
			this.gameObject.SetActive(false);
		}
	}

}
