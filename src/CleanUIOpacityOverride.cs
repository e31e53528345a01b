/*
 * Abstract component base exposing one public read-write float property, OpacityOverride, which
 * starts at 0.
 */
using UnityEngine;

public abstract class CleanUIOpacityOverride : MonoBehaviour
{
	public float OpacityOverride { get; set; }
}
