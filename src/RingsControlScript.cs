using UnityEngine;
/// <summary>
/// One on each ring; GamePlayScript completes the level when ringsCount reaches totalRings.
/// </summary>
public class RingsControlScript : MonoBehaviour
{
	public static int totalRings;
	public static int ringsCount;
	/// <summary>
	/// Statics outlive the scene, so every ring sets both on level load.
	/// </summary>
	void Awake ()
	{
		totalRings = FindObjectsOfType<RingsControlScript> ().Length;
		ringsCount = 0;
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.GetComponentInChildren<Collider> ().tag.Equals ("Player")) {
			ringsCount++;
			this.gameObject.SetActive (false);
		}
	}
}
