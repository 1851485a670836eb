/*
 * Main menu. Start sets up Unity Ads, counts launches and offers the rate dialog on every third
 * count until the player rates. Escape shows an ad, then the exit dialog.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
public class MainMenuScript : MonoBehaviour
{
	public GameObject rateDialogue;
	public GameObject exitDialogue;

	void Start ()
	{

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		// The counter defaults to 1 and is raised before the check. The first launch saves 2, the
		// second 3, which shows the dialog, then again at 6, 9 and so on.
		int launchCount = PlayerPrefs.GetInt ("ShowRateDialog", 1);
		int alreadyRated = PlayerPrefs.GetInt ("AlreadyRated");
		launchCount +=1;
		PlayerPrefs.SetInt ("ShowRateDialog", launchCount);
		rateDialogue.SetActive (false);
		exitDialogue.SetActive (false);
		if (alreadyRated == 0 && launchCount % 3 == 0) {
			ShowRateDialogue ();
		}
	}
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			showExitDialogue ();		
		}
	}
	public void PlayButtonClicked ()
	{
		Application.LoadLevel ("Bus Selection");
	}
	/// <summary>
	/// Saving AlreadyRated stops the automatic prompt in Start from then on.
	/// </summary>
	public void RateButtonClicked ()
	{
		PlayerPrefs.SetInt ("AlreadyRated", 1);
		ShowRateDialogue ();
	}
	public void MoreButtonClicked ()
	{
		Application.OpenURL ("market://search?q=pub:The Game Object");
	}
	/// <summary>
	/// A Unity ad is used when one is ready; otherwise the Google interstitial is shown.
	/// </summary>
	void  showExitDialogue ()
	{
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
		}
		exitDialogue.SetActive (true);
	}
	void  HideExitDialogue ()
	{
		exitDialogue.SetActive (false);
	}
	void  ShowRateDialogue ()
	{
		rateDialogue.SetActive (true);
	}
	void  HideRateDialogue ()
	{
		rateDialogue.SetActive (false);
	}
	public void  likeItClicked ()
	{
		rateDialogue.SetActive (false);
		Application.OpenURL ("market://details?id=com.quatenix.flying.car.futuristic.jet");
	}
	public void  LaterButtonClicked ()
	{
		rateDialogue.SetActive (false);
	}
	public void  yesButtonCliekd ()
	{
		Application.Quit ();
	}
	public void  noButtonClicked ()
	{
		exitDialogue.SetActive (false);
	}
}
