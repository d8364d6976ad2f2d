// Stand-in for the vehicle-physics package (namespace EVP): the vehicle and its follow camera,
// with the settings the scripts set. It drives nothing.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour { }

	public class VehicleCameraController : MonoBehaviour
	{
		public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();

		public class SmoothFollowSettings
		{
			public float rotationDamping = 1;
			public bool followVelocity = true;
		}
	}
}
