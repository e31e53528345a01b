// Stand-in for the Tobii CleanUI component: focused while the stand-in eye tracker says the user
// looks at this GameObject.
using Tobii.Gaming;
using UnityEngine;

public class CleanUI : MonoBehaviour
{
	public bool HasFocus { get { return TobiiAPI.HasFocus(gameObject); } }
}
