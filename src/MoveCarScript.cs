/*
 * Flies the car in plane mode. Each frame it maps device tilt, or editor axes, to target pitch,
 * yaw and roll, eases the current angles toward them, applies them and moves forward at speed.
 * Speed ramps at 5 per second within 10 to 40, depending on SpeedUpCar and SpeedDownCar.
 * GamePlayScript enables and disables this component.
 */
using UnityEngine;
public class MoveCarScript : MonoBehaviour
{
	float xAngle;
	float yAngle;
	float zAngle;
	Rigidbody rb;
	float curXValue, curYValue, curZValue;
	float targetXValue, targetYValue, targetZValue;
	public float smoothSpeedFactor;
	/// <summary>
	/// Static, so speed carries over between scene loads; it starts at 40.
	/// </summary>
	public static float speed = 40f;
	bool isSpeedButtonPressed;
	public static float yInitialVal;
	float yAccelerationInitialVal;
	public GameObject AccelerometerDialogue;
	public static bool gameComplate;
	/// <summary>
	/// Each enable re-reads the heading, so tilt steering is centred on the current yaw.
	/// </summary>
	void  OnEnable ()
	{
		yInitialVal = transform.localEulerAngles.y;
		curYValue = yInitialVal;
	}
	public void  SetAccelerometer ()
	{
		yAccelerationInitialVal = 0f;
		AccelerometerDialogue.SetActive (false);
	}
	// Use this for initialization
	void  Start ()
	{
		isSpeedButtonPressed = false;
		gameComplate = true;
		targetXValue = 0.0f;
		curXValue = targetXValue;
		yInitialVal = transform.localEulerAngles.y;
		targetYValue = 0.0f;
		curYValue = yInitialVal;
		targetZValue = 0.0f;
		curZValue = targetZValue;
		xAngle = 0.0f;
		yAngle = 0.0f;
		zAngle = 0.0f;
	}
	
	// Update is called once per frame
	void  Update ()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			// Input is clamped to ±0.5 and then scaled to ±35 degrees. For example, 0.25 gives
			// 17.5 degrees of pitch. Roll takes the opposite sign of the yaw offset.
			targetXValue = Mathf.Clamp (Input.GetAxis ("Vertical") - yAccelerationInitialVal, -0.5f, 0.5f) / 0.5f * 35f;
			targetYValue = Mathf.Clamp (Input.GetAxis ("Horizontal"), -0.5f, 0.5f) / 0.5f * 35f + yInitialVal;
			targetZValue = Mathf.Clamp (Input.GetAxis ("Horizontal"), -0.5f, 0.5f) / 0.5f * -35.0f;
		} else {
			targetXValue = Mathf.Clamp (Input.acceleration.y - yAccelerationInitialVal, -0.5f, 0.5f) / 0.5f * 35f;
			targetYValue = Mathf.Clamp (Input.acceleration.x, -0.5f, 0.5f) / 0.5f * 35f + yInitialVal;
			targetZValue = Mathf.Clamp (Input.acceleration.x, -0.5f, 0.5f) / 0.5f * -35.0f;
		}
		// While a steer button is held, yaw and the centre both follow the transform, which
		// GamePlayScript turns at 30 degrees per second. On release, the new heading becomes the
		// centre.
		if (GamePlayScript.isControlPressed) {
			// t is deltaTime times smoothSpeedFactor; for example, a factor of 2 at 60 fps moves
			// about 3% of the way each frame.
			curXValue = Mathf.SmoothStep (curXValue, targetXValue, Time.deltaTime * smoothSpeedFactor);
			curYValue = Mathf.SmoothStep (curYValue, targetYValue, Time.deltaTime * smoothSpeedFactor);
			curZValue = Mathf.SmoothStep (curZValue, targetZValue, Time.deltaTime * smoothSpeedFactor);
			curYValue = transform.localEulerAngles.y;
			yInitialVal = transform.localEulerAngles.y;
			yAngle = transform.localEulerAngles.y;
		}
		if (!GamePlayScript.isControlPressed) {
			curXValue = Mathf.SmoothStep (curXValue, targetXValue, Time.deltaTime * smoothSpeedFactor);
			curYValue = Mathf.SmoothStep (curYValue, targetYValue, Time.deltaTime * smoothSpeedFactor );
			curZValue = Mathf.SmoothStep (curZValue, targetZValue, Time.deltaTime * smoothSpeedFactor);
		}
		xAngle = curXValue;
		yAngle = curYValue;
		zAngle = curZValue;
		transform.localEulerAngles = new Vector3 (xAngle, yAngle, zAngle);
		
		// Translate moves along the car's own forward axis; at speed 40 that is 40 units per
		// second.
		transform.Translate (Vector3.forward * Time.deltaTime * speed);
		
		// The ramp is 5 per second, so going from 10 to 40 takes 6 seconds.
		if (isSpeedButtonPressed) {
			speed = Mathf.Clamp (speed + (Time.deltaTime) * 5f, 10f, 40f);
		} else {
			speed = Mathf.Clamp (speed - (Time.deltaTime) * 5f, 10f, 40f);
		}
	}
	
	public void  SpeedUpCar ()
	{
		isSpeedButtonPressed = true;
	}
	public void  SpeedDownCar ()
	{
		isSpeedButtonPressed = false;
	}
	
}
