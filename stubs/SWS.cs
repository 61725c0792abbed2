// Stand-in for the Simple Waypoint System asset's path mover (not the asset): the game only reaches its gameObject.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour { }
}
