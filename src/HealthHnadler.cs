/*
 * A pickup that raises GamePlayScript.healthCount when the first collider on the entering object
 * is tagged Player, then hides itself after any trigger contact.
 */
using UnityEngine;

public class HealthHnadler :MonoBehaviour{

	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponentInChildren<Collider>().tag.Equals ("Player")) {
			GamePlayScript.healthCount++;
		}
	this.gameObject.SetActive (false);
	}
}
