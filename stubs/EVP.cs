// Stand-in for the EVP vehicle physics package, which is not rebuilt: the fields GameplayScript sets.
using UnityEngine;

namespace EVP
{
	public class VehicleStandardInput : MonoBehaviour
	{
		/// <summary>Steering wheel (true) or touch pad (false) controls.</summary>
		public bool steering;

		/// <summary>Throttle sign: 1 forward, -1 reverse.</summary>
		public float _factor = 1;
	}

	public class RigidbodyPause : MonoBehaviour
	{
		public bool pause;
	}
}
