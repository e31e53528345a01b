/*
 * A hidden, data-only component holding an asset, a path and an awake flag.
 */
using UnityEngine;


[AddComponentMenu("")]
public class FMOD_StudioEventEmitter : MonoBehaviour
{
    public FMODAsset asset;
    public string path = string.Empty;

    public bool startEventOnAwake = true;
}
