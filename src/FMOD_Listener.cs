/*
 * A component hidden from the Add Component menu, holding only plugin paths.
 */
using UnityEngine;

[AddComponentMenu("")]
public class FMOD_Listener : MonoBehaviour
{
    public string[] pluginPaths = new string[0];
}
