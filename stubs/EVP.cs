// Stand-in for the EVP vehicle physics: plain behaviours. VehicleController holds the car's speed,
// which the host sets in place of real driving.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float speed;
	}

	public class VehicleStandardInput : MonoBehaviour
	{
	}
}
