/*
 * Objective panel. OK marks the game as started, restores time scale (PauseMenuScript.Start froze
 * it at load) and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class ObjectiveDialogScript : MonoBehaviour
{
	AudioSource sound;
	void Start(){
		sound = GameObject.Find ("MainmenuSOund").GetComponent<AudioSource>();
	}
	public void  ShowObjectiveDialog ()
	{
		gameObject.SetActive (true);
		
	}
	public void  HideObjectiveDialog ()
	{
		gameObject.SetActive (false);
	}
	public void  OkButtonClicked ()
	{
		GamePlayScript.isGameStarted = true;
		Time.timeScale = 1;
		HideObjectiveDialog ();
	}
}
