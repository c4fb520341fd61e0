// Stands in for Simple Waypoint System (SWS): GameRules only instantiates, names and parents its manager.
using UnityEngine;

namespace SWS
{
	public class WaypointManager : MonoBehaviour
	{
	}
}
