/*
 * Runs one level from load to result. Awake clones the environment prefab. Start resets the shared
 * static flags. Update does three things: it counts the timer down while the game is started and
 * not paused, it fails the level when time runs out, and it completes the level once the ring
 * counts match. Failure and completion both run as timed chains of Invoke calls: hide the buttons,
 * then an interstitial ad, then a result dialog with time frozen. SwitchToPlane hands the car from
 * vehicle physics to MoveCarScript, and SwitchToCar reverses this. Other scripts read and set the
 * static flags isGameStarted, isControlPressed and the left/right flags.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;
using UnityEngine.Advertisements;
public class GamePlayScript : MonoBehaviour
{
	/// <summary>
	/// Static, so it keeps its value across scene loads; Start sets it back to zero for each level.
	/// </summary>
	public static int count = 0;
	GameObject targetParent;
	/// <summary>
	/// HealthHnadler raises this on pickup; nothing in this class resets it.
	/// </summary>
	public static int healthCount;
	SmoothLookAt[] arr;
	public Text timetext;
	public float totalTime;
	float currentTime;
	/// <summary>
	/// Set true by ObjectiveDialogScript's OK button; the timer and the completion check in Update
	/// wait for it.
	/// </summary>
	public static bool isGameStarted;
	public static bool isLeft;
	public static bool isRight;
	/// <summary>
	/// MoveCarScript reads this every frame to decide whether yaw follows the tilt or the car's
	/// current heading.
	/// </summary>
	public static bool isControlPressed;
	public static bool planeStatus;
	bool isGameComplete;
	public GameObject[] GameButtons;
	SmoothLookAt smooth;
	float car_speed;
	GameObject Car;
	/// <summary>
	/// True while in car mode; Update shows the plane button (GameButtons[0]) only while this is
	/// set.
	/// </summary>
	bool activePlane;
	/// <summary>
	/// Start sets this true and nothing in this class clears it, so SwitchToPlane always opens the
	/// accelerometer dialog.
	/// </summary>
	bool accelStatus;
	public GameObject carControls;
	public GameObject PlaneControls;
	public GameObject GameCompleteDialogue;
	public GameObject GameFailDialogue;
	public GameObject ObjectiveDialogue;
	public GameObject PauseDialogue;
	public GameObject AccelerometerDialogue;
	MoveCarScript carMoveObj;
	GameObject wings;
	Rigidbody car_RigidBody;
	public GameObject PlaneButton;
	int currentBus;
	public GameObject[] com;
	GameObject backLights;
	public Text reward;
	private Text LevelText;
	public static GameObject Carbutton;
	/// <summary>
	/// Each Down/Up pair sets the direction and isControlPressed together; releasing either button
	/// clears isControlPressed.
	/// </summary>
	public void  LeftButtonDown ()
	{
		isControlPressed = true;
		isLeft = true;
	}
	public void  LeftButtonUp ()
	{
		isControlPressed = false;
		isLeft = false;
	}
	public void  RightButtonDown ()
	{
		isControlPressed = true;
		isRight = true;
	}
	public void  RightButtonUp ()
	{
		isControlPressed = false;
		isRight = false;
	}
	void  Awake ()
	{
		// Loads the environment prefab from a Resources folder and clones it into the scene before
		// any Start runs.
		Instantiate (Resources.Load ("FLYING CAR Enviornment", typeof(GameObject)));
	}
	void Start () {
		currentBus = 1;
		count = 0;
		GameConstant.counter = 0;
		currentTime = totalTime;
		isControlPressed = false;
		isGameComplete = false;
		isGameStarted = false;
		activePlane = true;
		planeStatus = false;
		accelStatus = true;
		isRight = false;
		isLeft = false;
		// Cached so that GameOver can blank the failure text later.
		LevelText = GameObject.Find ("LevelText").GetComponent<Text>();
	}
	void  ShowCompleteFun ()
	{
		ShowGameComplete ();
		isGameStarted = false;
	}
	/// <summary>
	/// Slows time to half speed for the finish. Invoke delays run in scaled time, so the 1 second
	/// delay to ShowCompleteFun lasts 2 real seconds.
	/// </summary>
	void  CompleteLevel ()
	{
		isGameComplete = true;
		Car.transform.GetChild (0).gameObject.SetActive (false);
		SlowDownCar ();
		PlaneButton.SetActive (false);
		HideGameButtons ();
		Time.timeScale = 0.5f;
		Invoke ("ShowCompleteFun", 1.0f);
	}
	public void  BrakeButtonPress ()
	{
		// The lookup is cached here, and BrakeButtonUp uses that cache, so a release must follow a
		// press.
		backLights = GameObject.Find ("BackLights");
		backLights.transform.GetChild (0).gameObject.SetActive (true);
		backLights.transform.GetChild (1).gameObject.SetActive (true);
	}
	public void  BrakeButtonUp ()
	{
		backLights.transform.GetChild (0).gameObject.SetActive (false);
		backLights.transform.GetChild (1).gameObject.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
	
		// When timeScale is 0, Time.deltaTime is 0, so the timer holds still even without the
		// pause flag.
		if (isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused) {
			currentTime-=Time.deltaTime;
			timetext.text = ToMinuteSeconds(currentTime);
		} else if(isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused) {
			ShowGameOver();
		}
		// Fires when every ring is collected. CompleteLevel sets isGameComplete, so the turn of
		// com[currentBus] happens in that single frame.
		if ((isGameStarted && !isGameComplete) &&(RingsControlScript.totalRings == RingsControlScript.ringsCount)) {
			print("Cached Rigs " + RingsControlScript.ringsCount);

			com[currentBus].transform.localEulerAngles=new Vector3(com[currentBus].transform.localEulerAngles.x,com[currentBus].transform.localEulerAngles.y+160*Time.deltaTime,com[currentBus].transform.localEulerAngles.z);
			CompleteLevel();
		}
		// The speed is read from PlayerPrefs every frame; this class never writes it.
		car_speed = PlayerPrefs.GetFloat ("BusSpeed");
		if (car_speed >= 20f && activePlane) {
			GameButtons[0].SetActive(true);
		}
		else
			GameButtons[0].SetActive(false);
		// A held button turns the car's yaw 30 degrees per second, for example 0.5 degrees per
		// frame at 60 fps.
		if (isLeft) {
			Car.transform.localEulerAngles = new Vector3(Car.transform.localEulerAngles.x,
			                                             Car.transform.localEulerAngles.y - (Time.deltaTime * 30f),
			                                             Car.transform.localEulerAngles.z);
		}
		if (isRight) {
			Car.transform.localEulerAngles = new Vector3(Car.transform.localEulerAngles.x,
			                                             Car.transform.localEulerAngles.y + (Time.deltaTime * 30f),
			                                             Car.transform.localEulerAngles.z);
		}
	}
	
	/// <summary>
	/// The cast truncates and integer division splits the value. For example, 125.7 gives 2 minutes
	/// and 5 seconds, and the zero pad turns that into "2 : 05".
	/// </summary>
	string ToMinuteSeconds(float time)
	{
		int minutes;
		int seconds;
		string result;
		minutes = (int)time/60;
		seconds = (int)time%60;
		result = "";
		if (seconds >9) {
			result = minutes+" : "+seconds ;
		}
		else
			result = minutes+" : 0"+seconds ;
		return result;
	}

	/// <summary>
	/// Failure chain: the text and sound play now, the interstitial after 2 seconds, then the fail
	/// dialog 1 second later with time frozen.
	/// </summary>
	public void  ShowGameOver ()
	{
		GameObject.Find ("LevelText").GetComponent<Text> ().text = "Level Failed.....";
		GameObject.Find ("LevelCompleteSound").GetComponent<AudioSource> ().Play ();
		isGameComplete = true;
		HideGameButtons ();
		Invoke ("ShowAdOnGameOver", 2.0f);
	}
	void  ShowAdOnGameOver ()
	{
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
		Invoke ("GameOver", 1f);
	}
	void  GameOver ()
	{
		LevelText.text = string.Empty;
		GameFailDialogue.SetActive (true);
		Time.timeScale = 0f;
	}
	/// <summary>
	/// A level unlocks only when the one just won is the highest unlocked. With totalLevels 3,
	/// winning level 3 saves 4, while winning level 1 changes nothing.
	/// </summary>
	public void  ShowGameComplete ()
	{
		isGameComplete = true;
		HideGameButtons ();
		GameObject.Find ("LevelCompleteSound").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("LevelText").GetComponent<Text> ().text = "Level Completed.....";
		int totalLevel;
		int currentLevel;
		totalLevel = PlayerPrefs.GetInt ("totalLevels", 1);
		currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
		if (currentLevel == totalLevel) {
			totalLevel +=1;
			PlayerPrefs.SetInt("totalLevels", totalLevel);
		}
		// Stars from the time left: 3 above two thirds of totalTime, 2 above one third, else 1; a
		// replay keeps the best count saved.
		int stars;
		// Example: with totalTime 90 and 50 seconds left, 50 is not above 60 but is above 30, so
		// the player gets 2 stars.
		stars = currentTime > totalTime * 2 / 3 ? 3 : currentTime > totalTime / 3 ? 2 : 1;
		if (stars > PlayerPrefs.GetInt ("Level" + currentLevel + "Stars")) {
			PlayerPrefs.SetInt ("Level" + currentLevel + "Stars", stars);
		}
		// Each collected coin adds 10 to a base of 1000; for example, 7 coins shows and banks
		// 1070.
		reward.text = (CoinHandlerScript.CoinCount*10 + 1000).ToString ();
		AddCash (1000 + CoinHandlerScript.CoinCount*10);
		Invoke ("ShowAdOnGameComplete", 2.0f);
	}
	void  ShowAdOnGameComplete ()
	{
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
		Invoke ("GameComplete", 1f);
	}
	void  GameComplete ()
	{
		GameCompleteDialogue.SetActive (true);
		Time.timeScale = 0f;
	}
	/// <summary>
	/// A missing UserCash key reads as 0, so the first win starts the total from the reward.
	/// </summary>
	void  AddCash (int cashWin)
	{
		int currentCash=PlayerPrefs.GetInt ("UserCash");
		currentCash+=cashWin;
		PlayerPrefs.SetInt ("UserCash", currentCash);
	}
	public void HideGameButtons()
	{
		foreach(GameObject obj in GameButtons)
		{
			obj.SetActive(false);
		}
	}
	public void ShowGameButtons()
	{
		foreach(GameObject obj in GameButtons)
		{
			obj.SetActive(true);
		}
	}
	/// <summary>
	/// This freezes time directly but leaves PauseMenuScript.isGamePaused unchanged.
	/// </summary>
	public void pauseButtonClicked()
	{
		Time.timeScale = 0f;
		if(Advertisement.IsReady())
			Advertisement.Show();
		PauseDialogue.SetActive (true);
	}
	public void NitroButtonDown()
	{
		FindObjectOfType<VehicleNitro>().NitroButtonClickedDown1();
	}
	public void NitroButtonUp()
	{
		FindObjectOfType<VehicleNitro>().NitroButtonClickedUp1();
	}
	/// <summary>
	/// Turns MoveCarScript back on, since SwitchToPlane disabled it until the accelerometer dialog
	/// is answered. SetAccelerometer then zeroes the pitch offset and closes the dialog.
	/// </summary>
	public void AccelerometerSetting()
	{
		FindObjectOfType<MoveCarScript> ().enabled = true;
		FindObjectOfType<MoveCarScript>().SetAccelerometer ();
	}
	public void speedUpCar(){
		FindObjectOfType<MoveCarScript>().SpeedUpCar ();
		NitroButtonDown ();
	}
	public void SlowDownCar(){
		FindObjectOfType<MoveCarScript>().SpeedDownCar ();
		NitroButtonUp ();
	}
	/// <summary>
	/// Making the rigidbody kinematic and disabling VehicleController and VehicleStandardInput
	/// stops physics driving, so MoveCarScript's direct transform moves take over. The car is
	/// lifted 1 unit and the wings are shown.
	/// </summary>
	public void SwitchToPlane(){
		if(accelStatus)
		{
			AccelerometerDialogue.SetActive (true);
			FindObjectOfType<MoveCarScript>().enabled = false;
		}
		GameButtons [1].SetActive (true);
		GameButtons [0].SetActive (false);
		carControls.SetActive (false);
		PlaneControls.SetActive (true);
		activePlane = false;
		planeStatus = true;
		Car = GameObject.Find ("CAR");
		wings = GameObject.Find ("Wings");
		Carbutton=GameObject.Find("CarBtn");
		Car.GetComponent<Rigidbody> ().isKinematic = true;
		Car.GetComponent<VehicleController> ().enabled = false;

		Car.transform.position = new Vector3 (Car.transform.position.x, 
		                                           Car.transform.position.y + 1f,
		                                           Car.transform.position.z);
		GameObject.Find ("VehicleManager").GetComponent<VehicleStandardInput>().enabled = false;
		wings.transform.GetChild (0).gameObject.SetActive (true);
		wings.transform.GetChild (1).gameObject.SetActive (true);
	}
	/// <summary>
	/// Depends on Car and wings having been found by an earlier SwitchToPlane.
	/// </summary>
	public void SwitchToCar()
	{
		GameButtons [0].SetActive (true);
		GameButtons [1].SetActive (false);
		carControls.SetActive (true);
		PlaneControls.SetActive (false);
		activePlane = true;
		planeStatus = false;
		// MoveCarScript is disabled before physics is restored, so the two never move the car
		// together.
		Car.GetComponent<MoveCarScript>().enabled = false;
		Car.GetComponent<Rigidbody> ().isKinematic = false;
		Car.GetComponent<VehicleController> ().enabled = true;
		GameObject.Find ("VehicleManager").GetComponent<VehicleStandardInput>().enabled = true;
		wings.transform.GetChild (0).gameObject.SetActive (false);
		wings.transform.GetChild (1).gameObject.SetActive (false);
	}
	
	
	
	
}
