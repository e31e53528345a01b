// Stand-in for FMODAsset, an asset type of FMOD's Unity integration.
using UnityEngine;

public class FMODAsset : ScriptableObject
{
}
