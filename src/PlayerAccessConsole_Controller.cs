/*
 * Drives a console screen's tint and light. Reach messages fire the Animator's open or close
 * triggers, or call Anim_ActivateScreen and Anim_DeactivateScreen directly when there is no
 * Animator. Those methods set a target colour and intensity that Update blends toward over one
 * second. SM_ShutdownScreen is one-way: it fades to black, hands fadeLights to FX_LightFader_C and
 * disables the component once the fade ends. The instanced materials are destroyed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("TerraBrush/Furnishings/Access Point Controller")]


public class PlayerAccessConsole_Controller : MonoBehaviour
{

	#region Screen Vars
	private bool awake;
	private bool shutdown;
	public Light screenLight;
	private float initIntensity;
	private float targetIntensity;
	private float currentIntensity;
	public GameObject screen;
	private Color initColor;
	private Color targetColor;
	private Color currentColor;
	private Material matInstance;
	private bool doScreenUpdate;
	private float screenLerp;
	public Animator anim;



	public Color questColor;
	public bool isQuestPAC;


	public bool isHacked;
	public GameObject MapMarker;
	public bool DestroyMapMarkerOnShutdown;

	public List<Light> fadeLights = new List<Light>();

	public List<GameObject> alsoScreens = new List<GameObject>();
	List<Material> alsoMats = new List<Material>();

	#endregion



	
	// Use this for initialization
	void Start ()
	{
		// screen must be assigned and carry a Renderer; Renderer.material returns a per-object
		// material copy, which is why OnDestroy destroys it.
		matInstance = screen.GetComponent<Renderer>().material;

		if (matInstance)
		{
			initColor = matInstance.GetColor("_TintColor");
			currentColor = Color.black;

			matInstance.SetColor("_TintColor", currentColor);

			if (isQuestPAC)
			{
				// Quest consoles replace the authored tint with questColor as the colour the
				// screen wakes to.
				initColor = questColor;

				foreach(Light light in fadeLights)
				{
					if (light)
					{
						light.color = questColor;
					}
				}

			}
		}

		foreach(GameObject go in alsoScreens)
		{
			if (go)
			{
				Material mat = go.GetComponent<Renderer>().material;	

				if (mat)
				{
					alsoMats.Add(mat);	
					mat.SetColor("_TintColor", currentColor);

				}
			}
		}


		if (screenLight)
		{
			initIntensity = screenLight.intensity;
			screenLight.intensity = 0;
			currentIntensity = 0;
		}
			
	}
	


	// Update is called once per frame
	void Update ()
	{
	
		if (doScreenUpdate)
		{
			if (matInstance)
			{

				// Adding raw deltaTime makes every fade last one second; Lerp clamps t, so an
				// overshoot such as 1.02 already yields exactly the target.
				screenLerp += Time.deltaTime;
				// The blend starts from currentColor, which changes only when a fade completes, so
				// a fade begun midway starts from the last completed colour.
				var lerpColor = Color.Lerp(currentColor, targetColor, screenLerp);
				matInstance.SetColor("_TintColor", lerpColor);

				foreach(Material mat in alsoMats)
				{
					if (mat)
					{
						mat.SetColor("_TintColor", lerpColor);
					}
				}

				if (screenLight)
				{
					screenLight.intensity = Mathf.Lerp(currentIntensity, targetIntensity, screenLerp);
					screenLight.color = lerpColor;
				}



				if (screenLerp >= 1)
				{
					screenLerp = 0;
					doScreenUpdate = false;
						
					matInstance.SetColor("_TintColor", targetColor);
					currentColor = targetColor;

					if (screenLight)
					{
						screenLight.intensity = targetIntensity;
						screenLight.color = targetColor;
						// Like the colour, the finished intensity starts the next fade.
						currentIntensity = targetIntensity;

					}

					if (shutdown)
					{
						// Once the shutdown fade is done, disabling the component stops Update;
						// every message handler already returns early after shutdown.
						this.enabled = false;
						return;
					}

				}


			}
		}

	}



	#region Receive Message

	public void SM_PlayerWithinReach()
	{
		if (shutdown)
		{
			return;
		}

		// Without an Animator the screen wakes at once; with one, nothing brightens until
		// Anim_ActivateScreen runs.
		if (!awake)
		{
			if (anim)
			{
				anim.SetTrigger("doOpen");
			}

			else
			{
				Anim_ActivateScreen();
			}
		}
	}


	public void SM_PlayerLeftReach()
	{
		if (shutdown)
		{
			return;
		}

		if (awake)
		{
			if (anim)
			{
				anim.SetTrigger("doClose");
			}

			else
			{
				Anim_DeactivateScreen();
			}
		}
	}


	public void Anim_ActivateScreen()
	{
		if (shutdown)
		{
			return;
		}

		if (!awake)
		{
			awake = true;

			if (screen)
			{
				screenLerp = 0;
				targetColor = initColor;
				doScreenUpdate = true;

				if (screenLight)
				{
					targetIntensity = initIntensity;
				}
			}		
		}
	}


	public void Anim_DeactivateScreen()
	{
		if (shutdown)
		{
			return;
		}

		if (awake)
		{
			awake = false;

			if (screen)
			{
				screenLerp = 0;
				targetColor = Color.black;
				doScreenUpdate = true;

				if (screenLight)
				{
					targetIntensity = 0;
				}
			}		
		}
	}



	public void SM_ShutdownScreen()
	{
		if (shutdown)
		{
			return;
		}

		// Setting shutdown first makes this one-way and makes every other entry point ignore later
		// calls.
		shutdown = true;

		if (screen)
		{
			screenLerp = 0;
			targetColor = Color.black;
			doScreenUpdate = true;

			if (anim)
			{
				anim.Play("Closing");
			}

			if (screenLight)
			{
				targetIntensity = 0;
			}
		}

		foreach(Light light in fadeLights)
		{
			if (light)
			{
				// The added fader keeps its defaults: fadeOnStart true, targetIntensity 0,
				// fadeTime 1 and DoNotDestroy false. Each light therefore fades out over about a
				// second, and then its GameObject is destroyed.
				light.gameObject.AddComponent<FX_LightFader_C>();
			}
		}


		if (DestroyMapMarkerOnShutdown && MapMarker)
		{
			Destroy(MapMarker);
		}

	}
	#endregion


	void OnDestroy()
	{
		if (matInstance)
		{
			DestroyImmediate(matInstance);
		}


		foreach(Material mat in alsoMats)
		{
			if (mat)
			{
				DestroyImmediate(mat);
			}
		}

	}
}
