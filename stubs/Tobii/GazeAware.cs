// Stand-in for the Tobii Unity SDK's GazeAware component: focused while the stand-in eye tracker
// says the user looks at this GameObject.
using UnityEngine;

namespace Tobii.Gaming
{
	public class GazeAware : MonoBehaviour
	{
		public bool HasGazeFocus { get { return TobiiAPI.HasFocus(gameObject); } }
	}
}
