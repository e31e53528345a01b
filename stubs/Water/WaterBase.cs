// Stand-in for WaterBase, the water script of Unity's standard assets.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
}
