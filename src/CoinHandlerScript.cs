using UnityEngine;
/// <summary>
/// One on each coin; GamePlayScript pays 10 per coin picked up.
/// </summary>
public class CoinHandlerScript : MonoBehaviour
{
	public static int CoinCount;
	void Awake ()
	{
		CoinCount = 0;
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.GetComponentInChildren<Collider> ().tag.Equals ("Player")) {
			CoinCount++;
			this.gameObject.SetActive (false);
		}
	}
}
