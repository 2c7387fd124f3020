/*
 * Runs the start of a race. It freezes time, shows a countdown that takes three real seconds, then
 * resumes play, shows the menu and starts the engine sound. It shows one of five car objects based
 * on a saved choice and targets the scene object named to match. Each frame, it places the camera
 * at a fixed height behind that target along z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class Cam : MonoBehaviour
{
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	Transform target;
	public float distance ;
	public RawImage TimerUse;
	public Texture Number1;
	public Texture Number2;
	public Canvas menu;
	public Canvas tilt;
	public GameObject selectedCar1;
	public GameObject selectedCar2;
	public GameObject selectedCar3;
	public GameObject selectedCar4;
	public GameObject selectedCar5;
	public float anglee ;
	private int view;

	// Use this for initialization

	void Start ()
	{

		anglee = 0;
		//menu
		menu.enabled = false;
		tilt.enabled = true;

		// The "forSound" object must carry BGSound. The engine stays silent until StartTimer
		// starts it.
		GameObject soundObj = GameObject.Find("forSound");
		BGSound sound = soundObj.GetComponent<BGSound>();
		sound.CarEngineStop();

	
		StartCoroutine("StartTimer");
		// The countdown still advances because StartTimer waits in real time, not scaled time.
		Time.timeScale = 0;

		// PlayerPrefs returns 0 when the key is absent, which selects car 1. Values 0 to 3 map to
		// cars 1 to 4, and any other value selects car 5.
		int selectedCar = PlayerPrefs.GetInt ("carSelected111");
		if (selectedCar == 0) {
			selectedCar1.active = true;
			selectedCar2.active = false;
			selectedCar3.active = false;
			selectedCar4.active = false;
			selectedCar5.active = false;
			target = GameObject.Find ("1").transform;
		} else if (selectedCar == 1) {
			selectedCar1.active = false;
			selectedCar2.active = true;
			selectedCar3.active = false;
			selectedCar4.active = false;
			selectedCar5.active = false;
			target = GameObject.Find ("2").transform;

		} else if (selectedCar == 2) {
			selectedCar1.active = false;
			selectedCar2.active = false;
			selectedCar3.active = true;
			selectedCar4.active = false;
			selectedCar5.active = false;
			target = GameObject.Find ("3").transform;

		} else if (selectedCar == 3) {
			selectedCar1.active = false;
			selectedCar2.active = false;
			selectedCar3.active = false;
			selectedCar4.active = true;
			selectedCar5.active = false;
			target = GameObject.Find ("4").transform;

		}else{
			selectedCar1.active = false;
			selectedCar2.active = false;
			selectedCar3.active = false;
			selectedCar4.active = false;
			selectedCar5.active = true;
			target = GameObject.Find ("5").transform;

		}

	}

	public static class CoroutineUtil
	{
		/// <summary>
		/// This counts unscaled seconds, so it finishes even while Time.timeScale is 0. A scaled
		/// WaitForSeconds would not.
		/// </summary>
		public static IEnumerator WaitForRealSeconds (float time){
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < start + time){
				yield return null;
			}
		}
	}

	void Update ()
	{
		// WaitForSeconds uses scaled time, so during the frozen countdown this wait does not
		// advance. The tilt canvas is hidden about two seconds after play resumes.
		StartCoroutine (tilticon ());
		if (!target)
			return;
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y ;
		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y ;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		Drive drive = target.GetComponent<Drive>();
		view = drive.g;
		
		// Set the height of the camera
		if (view == 20) {
			transform.position = new Vector3 (100, height,  target.position.z);
			


		} else {
			
			transform.position = new Vector3 (target.position.x, height,  target.position.z);
		}
		


		// Sets the camera back along −z by distance units from the target's z.
		transform.position -= Vector3.forward * (distance);
	}

	/// <summary>
	/// The first image stays up for one second, then Number2 shows, then Number1, and after the
	/// third second the timer image is hidden.
	/// </summary>
	IEnumerator StartTimer() {
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));

		TimerUse.texture = Number2;
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));

		TimerUse.texture = Number1;
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		TimerUse.enabled = false;
		StopCoroutine("StartTimer");
		Time.timeScale = 1;
		menu.enabled = true;

		GameObject soundObj = GameObject.Find("forSound");
		BGSound sound = soundObj.GetComponent<BGSound>();
		int soundImage = PlayerPrefs.GetInt ("soundImage");
		// Any saved soundImage value other than 1, including the absent default, starts the engine
		// sound.
		if (soundImage != 1) {
			sound.CarEngineStart ();
		}

	}

	IEnumerator tilticon() {
		yield return new WaitForSeconds(2f);
		tilt.enabled = false;
	}
}
