/*
 * Pause panel. Awake finds the control objects by name, and Start freezes time and hides the
 * panel. The pause, resume, restart and home buttons set isGamePaused and the time scale. The
 * option buttons save "Controls" (1 buttons, 2 steering, 3 joystick) and show the matching
 * controls and check mark.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class PauseMenuScript : MonoBehaviour
{
	/// <summary>
	/// GamePlayScript.Update reads this to hold the timer and the failure check.
	/// </summary>
	public static bool isGamePaused;
	GameObject buttonschecked;
	GameObject steeringchecked;
	GameObject joyStickchecked;
	GameObject Steering ;
	GameObject LeftButton;
	GameObject RightButton ;
	GameObject joyStick;
	int busNo ;
	/// <summary>
	/// GameObject.Find returns only active objects, so these must be active when the scene loads.
	/// </summary>
	void Awake ()
	{
		steeringchecked = GameObject.Find ("steerCheck");
		buttonschecked = GameObject.Find ("buttonCheck");
		joyStickchecked = GameObject.Find ("joyStickCheck");
		Steering = GameObject.Find ("STEER");
		LeftButton = GameObject.Find ("Left");
		RightButton = GameObject.Find ("Right");
		joyStick=GameObject.Find("Custom D-Pad-like Joystick");
	}
	void Start ()
	{
		// Nothing moves until ObjectiveDialogScript's OK sets time back to 1.
		Time.timeScale = 0;
		busNo = PlayerPrefs.GetInt ("SelectedBus", 1);
		isGamePaused = false;
		// Active at load only so Awake and Start run; hidden until a pause button shows it.
		gameObject.SetActive (false);
	}
	public void  ShowPauseDailog ()
	{
		gameObject.SetActive (true);
		Time.timeScale = 0;
	}
	public void  HidePauseDialog ()
	{
		gameObject.SetActive (false);
		Time.timeScale = 1;
	}
	public void  PauseButtonClicked ()
	{
		isGamePaused = true;
		ShowPauseDailog ();
		Time.timeScale = 0;
		print (Time.timeScale);
		if (Advertisement.IsReady ())
			Advertisement.Show ();
	}
	public void  ResumeButtonClicked ()
	{
		Time.timeScale = 1;
		isGamePaused = false;
		HidePauseDialog ();
	}
	/// <summary>
	/// The static flag and timeScale both survive a scene load, so they are reset before reloading.
	/// </summary>
	public void  RestartButtonClicked ()
	{
		isGamePaused = false;
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}
	public void  HomeButtonClicked ()
	{
		isGamePaused = false;
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
	}
	/// <summary>
	/// The three option methods differ only in the saved value and which control and check mark
	/// stay active.
	/// </summary>
	public void ButtonsOptionClicked()
	{
		PlayerPrefs.SetInt ("Controls", 1);
		buttonschecked.SetActive (true);
		steeringchecked.SetActive (false);
		joyStickchecked.SetActive(false);
		LeftButton.SetActive (true);
		RightButton.SetActive (true);
		joyStick.SetActive(false);
		Steering.SetActive (false);
	}
	
	public void SteeringOptionClicked()
	{
		PlayerPrefs.SetInt ("Controls", 2);
		buttonschecked.SetActive (false);
		steeringchecked.SetActive (true);
		joyStickchecked.SetActive(false);
		LeftButton.SetActive (false);
		RightButton.SetActive (false);
		joyStick.SetActive(false);
		Steering.SetActive (true);
	}
	public void joystickOptionClicked()
	{
		PlayerPrefs.SetInt ("Controls", 3);
		buttonschecked.SetActive (false);
		steeringchecked.SetActive (false);
		joyStickchecked.SetActive(true);
		Steering.SetActive (false);
		LeftButton.SetActive (false);
		RightButton.SetActive (false);
		joyStick.SetActive(true);
		
	}
	
}
