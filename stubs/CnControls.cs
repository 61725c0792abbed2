// Stand-in for the CnControls asset's on-screen joystick (not the asset): only the member the game calls.
using UnityEngine;

namespace CnControls
{
	public class SimpleJoystick : MonoBehaviour
	{
		/// <summary>The stick's offset from its centre, -1..1 on each axis.</summary>
		public float horizontal, vertical;

		/// <summary>The finger is lifted: the stick goes back to its centre.</summary>
		public void OnPointerUp()
		{
			horizontal = 0;
			vertical = 0;
		}
	}
}
