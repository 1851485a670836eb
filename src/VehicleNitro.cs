using UnityEngine;
using EVP;
/// <summary>
/// On the car: shows the nitro flames while nitro is held and writes the car's speed to "BusSpeed"
/// each frame, which GamePlayScript reads to show the fly button.
/// </summary>
public class VehicleNitro : MonoBehaviour
{
	public GameObject nitro;
	VehicleController vehicle;
	void Start ()
	{
		vehicle = GetComponent<VehicleController> ();
	}
	void Update ()
	{
		PlayerPrefs.SetFloat ("BusSpeed", vehicle.speed);
	}
	public void NitroButtonClickedDown1 ()
	{
		nitro.SetActive (true);
	}
	public void NitroButtonClickedUp1 ()
	{
		nitro.SetActive (false);
	}
}
