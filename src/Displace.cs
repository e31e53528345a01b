/*
 * Toggles water vertex displacement by setting global shader keywords, which affect all materials.
 * Enabling turns the ON keyword on and OFF off, and disabling does the reverse. Awake applies the
 * current state once.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(WaterBase))]
public class Displace : MonoBehaviour
{
	public Displace()
	{}

	public void Awake()
	{
		if(enabled)
			OnEnable();
		else
			OnDisable();
	}

	public void OnEnable()
	{
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
	}

	public void OnDisable()
	{
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
	}
}
