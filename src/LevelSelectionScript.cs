/*
 * Builds the level-select screen. All locks go on, then the first totalLevels are unlocked and
 * saved stars are shown. A chosen level shows a loading image, then an interstitial after 2
 * seconds, then the scene "Level"+n loads 1 second later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelSelectionScript : MonoBehaviour
{
	public GameObject[] locks;
	GameObject LevelParent;
	
	void Awake ()
	{
		LevelParent = GameObject.Find ("LEVELS");
	}
	
	void Start ()
	{
		// Gameplay dialogs leave time frozen at 0, so this scene sets it back to 1.
		Time.timeScale = 1;
		int totalLevels;
		totalLevels=PlayerPrefs.GetInt("totalLevels",1);
		for (int i=0; i < 10; i++) {
			locks [i].SetActive (true);		
		}
		
		// Example: totalLevels 3 unlocks entries 0, 1 and 2; the second bound stops at the array
		// length.
		for (int i=0; i < totalLevels && i < locks.Length; i++) {
			locks [i].SetActive (false);		
		}
		SetStars (totalLevels);
	}
	/// <summary>
	/// Under each child of LEVELS, the second child holds three star images. The first N are
	/// enabled for N saved stars, and a missing key reads 0, which shows none.
	/// </summary>
	void SetStars(int totalLevels){
		for (int i=0; i<totalLevels && i < LevelParent.transform.childCount; i++) {
			int stars;
			stars=PlayerPrefs.GetInt("Level"+(i+1)+ "Stars");
			if(stars==3){
				LevelParent.transform.GetChild(i).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().enabled=true;
				LevelParent.transform.GetChild(i).transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().enabled=true;
				LevelParent.transform.GetChild(i).transform.GetChild(1).transform.GetChild(2).GetComponent<Image>().enabled=true;
			}
			else if(stars==2){
				LevelParent.transform.GetChild(i).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().enabled=true;
				LevelParent.transform.GetChild(i).transform.GetChild(1).transform.GetChild(1).GetComponent<Image>().enabled=true;
			}
			else if(stars==1){
				LevelParent.transform.GetChild(i).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().enabled=true;
			}
			
		}
	}
	/// <summary>
	/// The button index is zero-based and is saved one-based. Button 0 stores CurrentLevel 1 and
	/// later loads "Level1".
	/// </summary>
	public void LevelButtonClicked(int level)
	{
		PlayerPrefs.SetInt("CurrentLevel",level+1);
		GameObject.Find ("Loading").GetComponent<Image>().enabled = true;
		Invoke ("ShowAdLevelSelection", 2.0f);
		
	}
	void ShowAdLevelSelection()
	{
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Invoke ("LoadRequiredLevel", 1f);
	}
	void LoadRequiredLevel ()
	{
		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel");
		Application.LoadLevel("Level" + currentLevel);
	}
	
	
	/// <summary>
	/// Shows a Unity ad if one is ready, then returns to bus selection.
	/// </summary>
	public void BackButtonClicked()
	{
		if(Advertisement.IsReady())
			Advertisement.Show();
		Application.LoadLevel("Bus Selection");
	}
	
}
