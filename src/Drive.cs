/*
 * Runs the player's car in a lane-driving game. Each frame Update places the wheel meshes, updates
 * speed and distance, moves traffic, wrecks and pickups that fall too far behind or ahead,
 * advances the road pieces and steers by tilt or arrows inside the road's x range, then recomputes
 * the score and checks side rays for overtakes. Start applies saved PlayerPrefs settings, places
 * the first traffic and wrecks, and starts coroutines that keep spawning coins and missile pickups
 * ahead. UI buttons call the gas, brake, steering, fire, pause, camera and sound handlers, which
 * share state through fields such as GasOn, LeftCheck and bulletss and through PlayerPrefs keys. A
 * collision with an obstacle sets crashed, hides the car, and after a short camera shake pauses
 * time and fills the game-over screen, whose totals are added to the saved money.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Drive : MonoBehaviour {

	public GameObject BulletPosition;
	public GameObject BulletPosition2;
	public GameObject MyMisile;
	public Canvas option;
	public RawImage r11;
	public RawImage r22;
	public Texture volOnIcons;
	public Texture volOffIcons;
	public Texture volOnTexts;
	public Texture volOffTexts;
	public RawImage r33;
	public RawImage r44;
	public Texture tiltOnIcon;
	public Texture tiltOffIcon;
	public Texture arrowOnIcon;
	public Texture arrowOffIcon;
	/// <summary>
	/// Camera view index used by cameraset; each call picks a view from this value and then sets
	/// the next one, cycling 0, 2, 1, 3 and back to 0.
	/// </summary>
	public int g;
	public Transform main;
	public Rigidbody rb;
	public Text speed_txtobj;
	public Text dist_txtobj;
	public Text coin_txtobj;
	public Text score_txtobj;
	public GameObject Coin_Prefab;
	public Canvas GameOverMenu;
	public Canvas ScreenMenu;
	public Canvas pushMenu;
	public RawImage LeftBT;
	public RawImage RightBT;
	public RawImage LightBT;
	public GameObject Truck1;
	public GameObject Truck2;
	public GameObject Truck3;
	public GameObject Truck4;
	private float LastCarZ;
	public float CAR_ROTATION;
	private bool GasOn;
	private bool BrakeOn;
	public bool LeftCheck;
	public bool RightCheck;
	/// <summary>
	/// Speed read from the rigidbody at the start of RunCar, so the gas, brake and speed-limit
	/// checks in that call all compare against the speed before this frame's changes.
	/// </summary>
	private float MySpeed;
	/// <summary>
	/// Last x value seen by the edge check in Update; GrillClang runs only when x first becomes a
	/// clamp target that differs from this value.
	/// </summary>
	private float clangTemp;
	private int random;
	private long CoinAmount;
	private long scoreamt;
	/// <summary>
	/// Distance shown in the score, copied from distanceTravelled only when that value has grown by
	/// more than 0.01.
	/// </summary>
	private float MyDist;
	/// <summary>
	/// Game mode read from PlayerPrefs "PlayerMode"; 2 turns on the FixedUpdate check and 3 leaves
	/// the game-over screen without stats or money.
	/// </summary>
	private int WayMode;
	private float SpeedLimit;
	public RawImage r1;
	public RawImage r2;
	public RawImage r3;
	public RawImage r4;
	public RawImage r5;
	public RawImage r6;
	public Text YourScore;
	public Text DistanceT1;
	public Text OvertakeT2;
	public Text SpeedT3;
	public Text coisT4;
	public Text totalbullet;
	public Text kill;
	public Text TotalDistanceT1;
	public Text TotalOvertakeT2;
	public Text TotalSpeedT3;
	public Text TotalcoisT4;
	public Text Totalkills;
	public Text Finalscore;
	public Animator animCoin;
	private GameObject theenemy;
	private Vector3 direction;
	private Vector3 direction1;
	private RaycastHit hit;
	private RaycastHit hit1;
	public float MyTotalScore;
	private float SpeedUpCount;
	private float OppositeCount;
	public int overTake;
	/// <summary>
	/// Distance in display kilometres, summed in RunCar from per-frame movement divided by 2000.
	/// </summary>
	private float distanceTravelled;
	/// <summary>
	/// Position at the end of the previous RunCar, so each frame adds only the distance moved since
	/// then.
	/// </summary>
	private Vector3 LastPos;
	public long totalhit;
	public Text totalhit_txt;
	public WheelCollider FLT;
	public WheelCollider RLT;
	public WheelCollider FRT;
	public WheelCollider RRT;
	public Transform FL;
	public Transform RL;
	public Transform FR;
	public Transform RR;
	public GameObject PATH_1;
	public GameObject PATH_2;
	public GameObject blast1;
	public GameObject blast2;
	public GameObject blast3;
	/// <summary>
	/// Which road piece moves next in TrackChange; it starts at 0, so the first change moves
	/// PATH_1, and after that it alternates 1, 2, 1, 2.
	/// </summary>
	private int CURENT_TRACK;
	private int firetime;
	public GameObject missile_pref;
	private float createDistMin = 79f;
	private float createDistMax = 220f;
	public float MinSpeed = 100f;
	/// <summary>
	/// Z the car must pass before the next road piece is moved; each move raises it by 4960.
	/// </summary>
	private float Track_POS = 5200f;
	/// <summary>
	/// Volleys left for GoNormalBullet; each volley spends one, and each wall pickup adds four.
	/// </summary>
	public int bulletss = 4;
	/// <summary>
	/// Set by the first obstacle hit and cleared only by RestartTheCar, so one crash cannot start a
	/// second blast or camera sequence.
	/// </summary>
	private bool crashed;


	void Awake()
	{
		// The ad object is looked up by name and may be absent, so the banner is hidden only when
		// it exists.
		GameObject adObj = GameObject.Find ("forADD");
		if(adObj)
		{
			GoogleMobileAdsDemoScript ads = adObj.GetComponent<GoogleMobileAdsDemoScript>();
			ads.HideBannerAds();
		}

	}
	void Start () {

		// A value of 0 means this key was never saved. tiltOnOff then sets tilt mode and its
		// icons, and the writes below store the same tilt defaults and mark the first run as done.
		int control_2 = PlayerPrefs.GetInt ("FTilt");
		if (control_2 == 0) {
			tiltOnOff ();
			PlayerPrefs.SetInt ("FTilt", 1);
			PlayerPrefs.SetInt ("control123", 1);
			PlayerPrefs.SetInt ("tildImage", 0);

		}

		// tiltOnOff sets allTild to 1, so later runs restore the saved control icons through
		// tiltOnOff2 without changing the mode.
		int allTild = PlayerPrefs.GetInt ("allTild");
		if (allTild == 1) {
			tiltOnOff2 ();
		}



		WayMode = PlayerPrefs.GetInt ("PlayerMode");

		rb = GetComponent<Rigidbody> (); // Getting the rigidbody attached to the car.
		LastPos = transform.position; // Storing the initial position of the car


		ScreenMenu = ScreenMenu.GetComponent<Canvas>();
		GameOverMenu = GameOverMenu.GetComponent<Canvas>();

		option = option.GetComponent<Canvas> ();

		// All overlay menus start hidden, so only ScreenMenu shows until a pause, crash or options
		// call turns another one on.
		GameOverMenu.enabled = false;

		pushMenu.enabled = false;

		option.enabled = false;


		// The first traffic is placed ahead of the car at fixed x values. The heights match the
		// ones RecycleEnemyCar uses for the car, car2, car3 and car4 clones.
		Instantiate (Truck1, new Vector3 (82, 7.29f, transform.position.z + 1000), Quaternion.Euler (0, 0, 0));
		Instantiate (Truck2, new Vector3 (100, 7.04f, transform.position.z + 1500), Quaternion.Euler (0, 0, 0));
		Instantiate (Truck3, new Vector3 (130, 7.5f, transform.position.z + 900), Quaternion.Euler (0, 0, 0));
		Instantiate (Truck4, new Vector3 (200, 10.4f,  transform.position.z + 700), Quaternion.Euler (0, 0, 0));
		Instantiate (Truck4, new Vector3 (220, 10.4f,  transform.position.z + 1000), Quaternion.Euler (0, 0, 0));

		// Both spawners loop forever on timed waits and run for as long as this component is
		// active.
		StartCoroutine (SpawnCoin ());
		StartCoroutine (SpawnMissile ());


		// The first wrecks go ahead of the car. Their x values and heights match the spots where
		// the three wreck recycle methods later put them back.
		Instantiate (blast1, new Vector3 (97, 7.4f,  transform.position.z + 800), Quaternion.Euler (0, 120, 0));
		Instantiate (blast2, new Vector3 (79, 15.2f,  transform.position.z + 1500), Quaternion.Euler (0, 90, 0));
		Instantiate (blast3, new Vector3 (223, 17.3f,  transform.position.z + 2500), Quaternion.Euler (0, 0, 0));
		Instantiate (blast1, new Vector3 (172, 8.5f,  transform.position.z + 5000), Quaternion.Euler (0, 120, 0));
		// Applies the saved sound state once at start, playing the play-area sound or stopping the
		// engine.
		volumeTexture1 ();
	}

	public void OnGasDown()
	{
		GasOn = true;
	}


	public void OnGasUp()
	{
		GasOn = false;
	}

	public void OnBrakeDown()
	{
		BrakeOn = true;
	}

	public void OnBrakeUp()
	{
		BrakeOn = false;
	}


	public void OnHeadLightDown()
	{
	}


	public void OnHeadLightUp()
	{
	}

	/// <summary>
	/// Unity calls this when the mouse is pressed over this object's collider, so clicking the car
	/// also works as gas.
	/// </summary>
	public void OnMouseDown()
	{
		GasOn =  true; 
	}

	public void OnMouseUp()
	{
		GasOn =  false; 

	}


	IEnumerator GenerateCar() {

		float gap = Random.Range(150, 200);
		LastCarZ = transform.position.z  +  gap;
	

		foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
			if (enemy.transform.position.z > LastCarZ) {
				LastCarZ = enemy.transform.position.z ;
			}

			float spacing = Random.Range (createDistMin,createDistMax);
			float LastCar = LastCarZ  +  spacing;
			Truck1.transform.position = new Vector3 (78, 5.9f, LastCar);
			Truck2.transform.position = new Vector3 (90, 5.9f, LastCar+200);
			Truck3.transform.position = new Vector3 (130, 5.9f, LastCar+250);
			Truck4.transform.position = new Vector3 (200, 5.9f,  LastCar+350);
			yield return new WaitForSeconds(4f);
		} 
	}



	void Update()
	{

		// Wheel meshes are placed before the car moves this frame.
		wheelPossision ();

		SpeedCheckCount ();
		RunCar ();

		// The recycle and destroy passes each scan the objects with one tag, every frame.
		RecycleEnemyCar ();

		DestroyCoin ();
		DestroyMissile ();
		RecycleWreckBus ();
		RecycleWreckCar ();
		RecycleWreck ();

		TrackChange ();

		// A touch that begins while no UI element is selected counts as gas. Gas is released only
		// when a touch ends while it is the only touch, so lifting one of two fingers keeps the
		// gas on.
		foreach (Touch touch in Input.touches) {

		if (touch.phase == TouchPhase.Began) {

				if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null) {

					GasOn =  true;

				}	

		}

		if (touch.phase == TouchPhase.Ended && Input.touchCount == 1) {
				{
					GasOn =  false; 
				}


		}
				
		}


		// 1 means tilt steering; any other value means the on-screen arrows. tiltOnOff writes this
		// key.
		int controlType = PlayerPrefs.GetInt ("control123");

		float xmin = 0f;

		float def_minX_range = 0f;
		float def_maxX_range = 0f;

		if (controlType == 1) {
			def_minX_range = 77f;
			def_maxX_range = 224f;
			LeftBT.enabled = false;
			RightBT.enabled = false;
			Vector3 pos = rb.position;
			xmin = transform.position.x;

			// The device's sideways tilt becomes a yaw angle; for example, an acceleration x of
			// 0.5 gives a target of 35 degrees.
			float tilt = Input.acceleration.x * 70;

			if (xmin > def_minX_range && xmin < def_maxX_range) {

				if (xmin <= def_minX_range) {
					if (tilt < 0) {
						tilt = 0;
					}
				} else if (xmin >= def_maxX_range) {
					if (tilt > 0) {
						tilt = 0;
					}
				}

				// The rotation moves part of the way to the target each frame, at a factor of 10
				// times the frame time, so the turn is smooth and not a snap.
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, tilt, 0), 10 * Time.deltaTime);
			} else {
				// Past an edge, any turn that would lead further off the road is reset to 0. A
				// turn back toward the road is still allowed.
				if (xmin <= def_minX_range) {
					if (tilt < 0) {
						tilt = 0;
					}
				} else if (xmin >= def_maxX_range) {
					if (tilt > 0) {
						tilt = 0;
					}
				}
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, tilt, 0), 10 * Time.deltaTime);
			}
			//-------------from left side
			if (xmin < def_minX_range) {
				// xmin is set to the exact clamp target, so the sound check below can tell that
				// the car went past an edge this frame.
				xmin = 78.5f;
				// The rigidbody is pulled back toward x 78.5 over several frames.
				pos.x = Mathf.Lerp(pos.x, xmin, 10 * Time.deltaTime);
				rb.position = pos;
			}
			//-------------from right side
			if (xmin > def_maxX_range) {
				xmin = 224.5f;
				pos.x = Mathf.Lerp(pos.x, xmin, 10 * Time.deltaTime);
				rb.position = pos;
			}

		} else {
			// -----arrow----controll
			GameObject BT_Brake = GameObject.Find("/ScreenMenu/BT_Brake");
			// The brake button's pivot is set again on every frame while arrow mode is active.
			RawImage rayBtn = BT_Brake.GetComponent<RawImage>();

			rayBtn.rectTransform.pivot = new Vector2(-1, 0.2f);

			def_minX_range = 77f;
			def_maxX_range = 224f;
			Vector3 pos = rb.position;
			xmin = transform.position.x;
			// Holding left aims at -30 degrees and holding right at +30; leftMove and RightMove
			// clear the opposite flag, so both are never true together after those calls.
			CAR_ROTATION = LeftCheck ? -30 : RightCheck ? 30 : 0;

			if (xmin > def_minX_range && xmin < def_maxX_range) {
				if (xmin <= def_minX_range) {
					if (CAR_ROTATION < 0) {
						CAR_ROTATION = 0;
					}
				} else if (xmin >= def_maxX_range) {
					if (CAR_ROTATION > 0) {
						CAR_ROTATION = 0;
					}
				}
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, CAR_ROTATION, 0), 10 * Time.deltaTime);
			} else {
				if (xmin <= def_minX_range) {
					if (CAR_ROTATION < 0) {
						CAR_ROTATION = 0;
					}
				} else if (xmin >= def_maxX_range) {
					if (CAR_ROTATION > 0) {
						CAR_ROTATION = 0;
					}
				}
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, CAR_ROTATION, 0), 10 * Time.deltaTime);
			}
			//-------------from left side
			if (xmin < def_minX_range) {
				xmin = 78.5f;
				pos.x = Mathf.Lerp(pos.x, xmin, 10 * Time.deltaTime);
				rb.position = pos;
			}
			//-------------from right side
			if (xmin > def_maxX_range) {
				xmin = 224.5f;
				pos.x = Mathf.Lerp(pos.x, xmin, 10 * Time.deltaTime);
				rb.position = pos;
			}
		}


		//----------psound
		if(xmin == 78.5f || xmin == 224.5f)
		{
			if(clangTemp != xmin)
			{
				GrillClang ();
				clangTemp = xmin;
			}
		}
		else
		{
			clangTemp = xmin;
		}


			// The 0.01 margin means MyDist follows distanceTravelled only in steps larger than a
			// hundredth.
			if (MyDist + 0.01 < distanceTravelled && distanceTravelled > 0)
			{
				MyDist = distanceTravelled;
			}

				// The score and overtake checks run last, after this frame's movement and distance
				// updates.
				calculationYourScore();
				setRayCastPoint();



	}

	public void calculationYourScore()
	{
		// Example: 3 coins, MyDist 1.5, SpeedUpCount 2.3, 4 overtakes and 1 hit give 33 + 30 + 18
		// + 20 + 11 = 112; the distance and speed terms are cut to whole numbers first.
		MyTotalScore = (CoinAmount * 11 )+ (int)(MyDist * 20) + ((int)(SpeedUpCount * 8) + (overTake * 5) + (totalhit * 11));
		score_txtobj.text = "" + MyTotalScore;

		// A missing key reads as 0, so the first positive score is saved as the high score.
		float highScore = PlayerPrefs.GetFloat ("highScore");
		if(highScore <MyTotalScore)
		{
			PlayerPrefs.SetFloat ("highScore", MyTotalScore);
		}
	}

	void wheelPossision(){
		RaycastHit hit;
		Vector3 wheelPosition ;

		// The ray is cast down from the wheel collider and is as long as the wheel radius plus the
		// suspension travel. A hit puts the mesh one radius above the ground point, and a miss
		// leaves it at full suspension drop. The other three wheels work the same way.
		if (Physics.Raycast(FLT.transform.position, -FLT.transform.up, out hit, FLT.radius+FLT.suspensionDistance )) {
			wheelPosition  = hit.point + FLT.transform.up * FLT.radius;
		}else {
			wheelPosition  = FLT.transform.position - FLT.transform.up * FLT.suspensionDistance;
		}
		FL.transform.position =  wheelPosition ;

		if (Physics.Raycast(RLT.transform.position, -RLT.transform.up, out hit, RLT.radius+RLT.suspensionDistance )) {
			wheelPosition  = hit.point + RLT.transform.up * RLT.radius;
		}else {
			wheelPosition  = RLT.transform.position - RLT.transform.up * RLT.suspensionDistance;
		}
		RL.transform.position =  wheelPosition ;

		if (Physics.Raycast(FRT.transform.position, -FRT.transform.up, out hit, FRT.radius+FRT.suspensionDistance )) {
			wheelPosition  = hit.point + FRT.transform.up * FRT.radius;
		}else {
			wheelPosition  = FRT.transform.position - FRT.transform.up * FRT.suspensionDistance;
		}
		FR.transform.position =  wheelPosition ;

		if (Physics.Raycast(RRT.transform.position, -RRT.transform.up, out hit, RRT.radius+RRT.suspensionDistance )) {
			wheelPosition  = hit.point + RRT.transform.up * RRT.radius;
		}else {
			wheelPosition  = RRT.transform.position - RRT.transform.up * RRT.suspensionDistance;
		}
		RR.transform.position =  wheelPosition ;

	}


	void FixedUpdate(){
		if (WayMode == 2) {
			// Runs at the fixed physics rate. In mode 2 it adds 0.1 to OppositeCount for each step
			// the car spends at x below 98.5.
			WrongDriveCheck ();
		}
	}


	public void setRayCastPoint()
	{
		direction = transform.TransformDirection(Vector3.left);
		direction1 = transform.TransformDirection(Vector3.right);

		//---------------ray--cast----opponent----
		Debug.DrawRay(transform.position, direction * 3, Color.red);
		Debug.DrawRay(transform.position, direction1 * 3, Color.red);

		// Rays three units long are cast to the car's left and right. An Enemy car with an
		// AutoEnemy whose givePoint is 1 counts as one overtake, and givePoint is then set to 0 so
		// the same car is not counted again on later frames.
		if (Physics.Raycast (transform.position, direction, out hit, 3)) {

			if (hit.collider.gameObject.tag == "Enemy") {
                
				GameObject bandit = hit.collider.gameObject;

				AutoEnemy AIBandit = bandit.GetComponent<AutoEnemy>(); 


				if (AIBandit && AIBandit.givePoint == 1) {
                    animCoin.Play(0); // plus sign over taken------------------------------------------
					overTake++;
					AIBandit.givePoint = 0;

				}
			}
		}

		// The right-side check repeats the left-side one.
		if (Physics.Raycast (transform.position, direction1, out hit, 3)) {

			if (hit.collider.gameObject.tag == "Enemy") {

				GameObject ninja = hit.collider.gameObject;

				AutoEnemy AINinja = ninja.GetComponent<AutoEnemy>(); 

				if (AINinja && AINinja.givePoint == 1) {
                    animCoin.Play(0);
					overTake++;

					AINinja.givePoint = 0;

				}
			}
		}

	}






	void SpeedCheckCount()
	{
		float mySpeed = rb.velocity.magnitude;
		// Adds 0.1 to SpeedUpCount on each frame the car is above 280 speed units; the score
		// multiplies this total by 8 and the game-over screen shows it.
		if (mySpeed > 280) {
			SpeedUpCount += 0.1f;
		}


	}


		void WrongDriveCheck()
		{
			if (transform.position.x < 98.5f) {
				OppositeCount += 0.1f;
			}

		}


	public void leftMove()
	{
		LeftCheck = true;
		RightCheck = false;
	}

	public void leftMoveUP()
	{
		LeftCheck = false;
	}

	public void RightMove()
	{
		RightCheck = true;
		LeftCheck = false;
	}

	public void RightMoveUP()
	{
		RightCheck = false;
	}


	void RunCar()
	{
		MySpeed = rb.velocity.magnitude;


		// The car chosen in the garage sets the top speed: 400 for car 0, then 50 more for each
		// car up to 600 for car 4. Any other value leaves SpeedLimit and MinSpeed as they were.
		int carNo = PlayerPrefs.GetInt ("carSelected111");

		if (carNo == 0)
		{
			SpeedLimit = 400;
			MinSpeed =  100;
		} else if (carNo == 1)
		{
			SpeedLimit = 450;
			MinSpeed =  100;


		} else if (carNo == 2)
		{
			SpeedLimit = 500;
			MinSpeed =  100;
		} else if (carNo == 3)
		{
			SpeedLimit = 550;
			MinSpeed =  100;
		} else if (carNo == 4)
		{
			SpeedLimit = 600;
			MinSpeed =  100;
		}




		// The current speed is passed to the background sound object on every frame.
		GameObject soundObj = GameObject.Find("forSound");
		BGSound sound = soundObj.GetComponent<BGSound>();
		sound.CurentSpeed = MySpeed;

		if (GasOn || Input.GetKey("up")) {
			// Gas raises the speed by 0.3 percent per frame. When the speed read at the start of
			// this call is over SpeedLimit, the velocity is set back to exactly SpeedLimit.
			rb.velocity = rb.velocity * (1.003f);
			if(MySpeed > SpeedLimit)
			{
				rb.velocity = rb.velocity.normalized * SpeedLimit;

			}
		} else {
			// Without gas, the car loses 0.6 per frame down to 100 and is then held at MinSpeed,
			// so coasting never drops below that speed. A zero velocity has a zero normalized
			// vector, so only the constant forward force below can start the car moving.
			if(MySpeed > 100)
			{
				float decceSpeed = MySpeed - 0.6f;
				rb.velocity = rb.velocity.normalized * decceSpeed;
			}else
			{
				rb.velocity = rb.velocity.normalized * MinSpeed;
			}

		}


		if (BrakeOn || Input.GetKey("down"))
		{


			// The brake removes 2 per frame but never takes the speed below MinSpeed.
			if (MySpeed > MinSpeed)
			{
				float decceSpeed = MySpeed - 2.0f;
				rb.velocity = rb.velocity.normalized * decceSpeed;
			}else
			{
				rb.velocity = rb.velocity.normalized * MinSpeed;
			}
		}

		Vector3 forward = new Vector3 (0, 0, 10f);
		rb.AddForce (forward);



		// Integer division halves the rounded speed for display; a speed of 301 shows as 150.
		int shownSpeed = (int)Mathf.Round (MySpeed) / 2;
		speed_txtobj.text = "" + shownSpeed;

		// Example: moving 200 units in a frame adds 0.1 to the kilometre count.
		distanceTravelled += (Vector3.Distance (transform.position, LastPos)) / 2000;
		LastPos = transform.position;

		dist_txtobj.text = distanceTravelled.ToString("0.0") + " KM";
	}

	void GrillClang()
	{
		// Hitting an edge gives a slow car (under 35) a push to 60 and takes 10 off any faster
		// speed.
		float MyspeedForClang = rb.velocity.magnitude;

		if (MyspeedForClang < 35)
		{
				rb.velocity = rb.velocity.normalized * 60;


		}else
		{
			MyspeedForClang -=10;
			rb.velocity = rb.velocity.normalized * MyspeedForClang;

		}
	}
		


	void RecycleEnemyCar()
	{
		// For each Enemy, the placement z is set to 150 to 199 units ahead of the player. A car
		// more than 500 behind or more than 1000 ahead is moved to a random x from 78 to 222 and
		// placed 600 or 800 past that z, at its model's height. Only these four clone names are
		// moved.
		foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			float gap = Random.Range(150, 200);
			LastCarZ = transform.position.z + gap;
			float behind = transform.position.z - enemy.transform.position.z;

			if (behind > 500 || enemy.transform.position.z - transform.position.z > 1000) 
			{
				float xpos = Random.Range(78, 223);
				if (enemy.gameObject.name == "car(Clone)") {
					enemy.transform.position = new Vector3(xpos,7.29f,LastCarZ+ 600);
				}
				if (enemy.gameObject.name == "car2(Clone)") {
					enemy.transform.position = new Vector3(xpos,7.04f,LastCarZ + 800);
				}
				if (enemy.gameObject.name == "car3(Clone)") {
					enemy.transform.position = new Vector3(xpos,7.5f,LastCarZ + 800);
				}
				if (enemy.gameObject.name == "car4(Clone)") {
					enemy.transform.position = new Vector3(xpos,10.4f,LastCarZ + 800);
				}

			}

		}
	}

	void RecycleWreck()
	{
		// A wreck more than 500 behind or more than 3000 ahead is placed 1300 to 1399 ahead of the
		// player, at the fixed spot where Start placed blast3.
		foreach(GameObject wreck in GameObject.FindGameObjectsWithTag("wreck"))
		{
			float gap = Random.Range(300, 400);
			LastCarZ = transform.position.z + gap;
			float behind = transform.position.z - wreck.transform.position.z;

			if (behind > 500 || wreck.transform.position.z - transform.position.z > 3000) 
			{

				wreck.transform.position = new Vector3(223,17.3f,LastCarZ + 1000);
			}

		}
	}

	void RecycleWreckBus()
	{
		// Bus wrecks are placed 3000 to 3099 ahead, at blast2's lane and height.
		foreach(GameObject wreck in GameObject.FindGameObjectsWithTag("wreckbus"))
		{
			float gap = Random.Range(300, 400);
			LastCarZ = transform.position.z + gap;
			float behind = transform.position.z - wreck.transform.position.z;

			if (behind > 500 || wreck.transform.position.z - transform.position.z > 3000) 
			{

				wreck.transform.position = new Vector3(79,15.2f,LastCarZ + 2700);
			}

		}
	}
	void RecycleWreckCar()
	{
		// Car wrecks are placed 2000 to 2099 ahead, at blast1's lane and height.
		foreach(GameObject wreck in GameObject.FindGameObjectsWithTag("wreckcar"))
		{
			float gap = Random.Range(300, 400);
			LastCarZ = transform.position.z + gap;
			float behind = transform.position.z - wreck.transform.position.z;

			if (behind > 500 || wreck.transform.position.z - transform.position.z > 3000) 
			{

				wreck.transform.position = new Vector3(97,7.4f,LastCarZ + 1700);
			}

		}
	}



	void DestroyCoin()
	{
		foreach(GameObject coin in GameObject.FindGameObjectsWithTag("Coin"))
		{
			float diff = transform.position.z - coin.transform.position.z;

			// Coins more than 40 units behind the car are destroyed, so the number spawned every
			// two seconds does not keep growing.
			if (diff > 40) 
			{
				Destroy (coin);
			}

		}
	}

	void OnCollisionEnter(Collision col) 
	{

		// Any listed obstacle tag ends the run once: the car is hidden, a blast spawns and camAnim
		// then shows game over.
		if(!crashed && (col.gameObject.tag == "Enemy" || col.gameObject.tag == "wreck" || col.gameObject.tag == "wreckbus" || col.gameObject.tag == "wreckcar" || col.gameObject.tag == "b11" || col.gameObject.tag == "c11" || col.gameObject.tag == "bug11"))
		{
			crashed = true;
			GameObject soundObj = GameObject.Find("forSound");
			BGSound sound = soundObj.GetComponent<BGSound>();
			sound.blast();

			// Every renderer under the car is turned off, so the car disappears while its object
			// and scripts keep running.
			Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
			foreach(Renderer r in rs)
				r.enabled = false; 

			// Rotation and the Y and Z positions are frozen, so the hidden car stays where it
			// crashed while the blast plays.
			transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			transform.GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionY;
			transform.GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionZ;
			Instantiate(Resources.Load("blast")as GameObject,transform.position,Quaternion.Euler(0, 0, 0));
			StartCoroutine(camAnim());

		}
	}

	/// <summary>
	/// Ten steps, each 0.2 seconds apart, move the camera 0.5 units forward, 5 units over about 2
	/// seconds. These waits use scaled time, so the pause with timeScale 0 must come after them.
	/// </summary>
	IEnumerator camAnim() // combine function for camera animation.
	{
		float dealy = 0.2f;
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
		Time.timeScale = 0;
		GameOverMenu.enabled = true;
		ScreenMenu.enabled = false;
		gameOverMenu ();

	}

	public void gameOverMenu()
	{
		GameObject adObj = GameObject.Find("forADD");
		if(adObj)
		{
			GoogleMobileAdsDemoScript ads = adObj.GetComponent<GoogleMobileAdsDemoScript>();
			ads.showI();
		}
		GameObject soundObj = GameObject.Find("forSound");
		BGSound sound = soundObj.GetComponent<BGSound>();
		sound.CarEngineStop();


		//--------------local variable---so--only--in--the--game---over--scene-----
		float total1 = (distanceTravelled*10);
		float total2 = (SpeedUpCount*1);
		float total3 = (CoinAmount*5);
		float total4 = (overTake*50);
		float total5 = (totalhit *10);


		// Mode 3 returns here, so it shows no stats and adds no money.
		if(WayMode == 3)
		{

			return;
		}
		YourScore.text = ""+MyTotalScore;
		DistanceT1.text = ""+distanceTravelled.ToString("0.0");
		OvertakeT2.text = ""+overTake.ToString("0");
		SpeedT3.text = ""+ SpeedUpCount.ToString("0");
		coisT4.text = ""+CoinAmount;
		kill.text = "" + totalhit;
		TotalDistanceT1.text = ""+total1.ToString("0");
		TotalOvertakeT2.text = ""+total4.ToString("0");
		TotalSpeedT3.text = ""+total2.ToString("0");
		TotalcoisT4.text = ""+total3.ToString("0");
		Totalkills.text = ""+total5.ToString("0");
		Finalscore.text = "" + (total1 + total2 + total5).ToString("0");

		// A missing key reads as 0. The distance, speed, coin and hit totals are added to the
		// saved money, so each game over adds to it.
		float totalMoney = PlayerPrefs.GetFloat ("TotalMoney");
		float totalCash = totalMoney + (total1 + total2 + total3 + total5);
		PlayerPrefs.SetFloat ("TotalMoney",totalCash);
	}//----gameOver-----


	private void OnTriggerEnter(Collider other)
	{

		// A wall pickup adds four volleys and is destroyed, so it counts only once.
		if(other.gameObject.CompareTag("wall"))
		{
			bulletss += 4;
			Destroy(other.gameObject);
		}

		if (other.gameObject.CompareTag("cube"))
		{
			



			GameObject soundObj = GameObject.Find("forSound");
			BGSound sound = soundObj.GetComponent<BGSound>();
			sound.coinon();

			// A cube pickup adds one to the bullet count on the shoot component of the object
			// named spawmissile.
			GameObject gun = GameObject.Find("spawmissile");
			shoot shot = gun.GetComponent<shoot>();
			shot.MyBullet += 1;

			Destroy(other.gameObject);
		}

		if (other.gameObject.tag == "Coin")
		{
			GameObject soundObj = GameObject.Find("forSound");
			BGSound sound = soundObj.GetComponent<BGSound>();
			sound.coinon();

			CoinAmount += 1;
			coin_txtobj.text = "$ " + CoinAmount;
			Destroy(other.gameObject);



		}


	}

	void DestroyMissile()
	{
		// Cube pickups more than 20 units behind the car are destroyed.
		foreach(GameObject pickup in GameObject.FindGameObjectsWithTag("cube"))
		{
			float behind =  transform.position.z -  pickup.transform.position.z;

			if (behind > 20) 
			{
				Destroy (pickup);
			}

		}
	}

	IEnumerator SpawnMissile() {
		while (true)
		{

			// Every 5 seconds one missile pickup appears 600 units ahead, at a whole-number x from
			// 80 to 219.
			float spawnX = Random.Range (80, 220);
			Vector3 pos3 = new Vector3 (spawnX, 2.6f, transform.position.z + 600);

			Instantiate (missile_pref, pos3, Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds(5f);

		} 
	}

	IEnumerator SpawnCoin() {
		while (true)
		{

			// Every 2 seconds a straight row of five coins appears in one lane, 400 to 460 units
			// ahead and 15 units apart. x is a whole number from 79 to 221.
			float spawnX = Random.Range (79,222);
			Vector3 pos = new Vector3 (spawnX, 5.54f, transform.position.z + 400);

			Instantiate (Coin_Prefab, pos, Quaternion.Euler (0, 0, 0));

			Vector3 pos1 = new Vector3 (spawnX, 5.54f, transform.position.z + 415);

			Instantiate (Coin_Prefab, pos1, Quaternion.Euler (0, 0, 0));

			Vector3 pos2 = new Vector3 (spawnX, 5.54f, transform.position.z + 430);

			Instantiate (Coin_Prefab, pos2, Quaternion.Euler (0, 0, 0));

			Vector3 pos3 = new Vector3 (spawnX, 5.54f, transform.position.z + 445);

			Instantiate (Coin_Prefab, pos3, Quaternion.Euler (0, 0, 0));

			Vector3 pos4 = new Vector3 (spawnX, 5.54f, transform.position.z + 460);

			Instantiate (Coin_Prefab, pos4, Quaternion.Euler (0, 0, 0));

			yield return new WaitForSeconds(2f);

		} 
	}

	IEnumerator ChangeAtmosphere() {
		while (true)
		{

			int pick = Random.Range (1, 3);
			if (pick == 1) {
				
			} else if (pick == 2) {
				
			}

			yield return new WaitForSeconds(20);

		} 
	}

	public void RestartTheCar()
	{
		// Every Enemy is destroyed and crashed is cleared, so new obstacle hits count again.
		// Normal time and the playing HUD come back.
		foreach (GameObject enemy1 in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			Destroy (enemy1);
		}
		crashed = false;
		pushMenu.enabled = false;
		GameOverMenu.enabled = false;
		ScreenMenu.enabled = true;

		Time.timeScale = 1;
	}

	public void ReloadScene()
	{
		int soundType2 = PlayerPrefs.GetInt ("soundImage");
		// A saved soundImage of 1 means sound is off, so the button effect and engine stop play
		// only when it is not 1.
		if (soundType2 != 1) {
			GameObject soundObj = GameObject.Find("forSound");
			BGSound sound = soundObj.GetComponent<BGSound>();
			sound.BTEffect ();
			sound.CarEngineStop ();
		}

		// Time is paused before the PlayArea scene is loaded again.
		Time.timeScale = 0;
		Application.LoadLevel("PlayArea");
	}


	public void pushAlert()
	{
		int soundType2 = PlayerPrefs.GetInt ("soundImage");
		if (soundType2 != 1) {
			GameObject soundObj = GameObject.Find("forSound");
			BGSound sound = soundObj.GetComponent<BGSound>();
			sound.BTEffect ();
			sound.CarEngineStop ();
		}

		// Shows the pause menu and stops scaled time, which also holds the spawn coroutines'
		// waits.
		pushMenu.enabled = true;
		GameOverMenu.enabled = false;
		ScreenMenu.enabled = false;

		Time.timeScale = 0;
	}
	public void resume()
	{
		pushMenu.enabled = false;
		GameOverMenu.enabled = false;
		ScreenMenu.enabled = true;


		// Time starts again before the engine sound, and the sound plays only when sound is not
		// switched off.
		Time.timeScale = 1;

		int soundType2 = PlayerPrefs.GetInt ("soundImage");
		if (soundType2 != 1) {
			GameObject soundObj = GameObject.Find("forSound");
			BGSound sound = soundObj.GetComponent<BGSound>();
			sound.BTEffect ();
			sound.CarEngineStart ();
		}
			

	}


	public void mainMenu()
	{

		int soundType2 = PlayerPrefs.GetInt ("soundImage");
		if (soundType2 != 1) {
			GameObject soundObj = GameObject.Find("forSound");
			BGSound sound = soundObj.GetComponent<BGSound>();
			sound.BTEffect ();
			sound.CarEngineStop ();
		}


		// Time is paused before the main scene loads.
		Time.timeScale = 0;
		Application.LoadLevel("main");
	}




	public void OnGarageClick(){
		// The full-screen ad is shown only if the ad object exists, then time is paused and the
		// main scene loads.
		GameObject adObj = GameObject.Find("forADD");
		if(adObj)
		{
			GoogleMobileAdsDemoScript ads = adObj.GetComponent<GoogleMobileAdsDemoScript>();
			ads.showI();
		}

		Time.timeScale = 0;
		Application.LoadLevel ("main");
	}



	public void options()
	{
		option.enabled = true;
		GameOverMenu.enabled = false;
		pushMenu.enabled = false;
	}

	public void volumeTexture()
	{
		// A saved sound1 of 0 means sound is on. This call stops all sounds and saves 1, or starts
		// the play-area sound and saves 0. soundImage is saved with the same value and read by the
		// other sound checks.
		int soundType = PlayerPrefs.GetInt ("sound1");

		if (soundType == 0) {
			GameObject soundObj = GameObject.Find("forSound");
			BGSound sound = soundObj.GetComponent<BGSound>();
			sound.bgStop ();
			sound.CarEngineStop ();
			sound.playAreaStop ();
			PlayerPrefs.SetInt ("sound1", 1);
			PlayerPrefs.SetInt("allSound",1);
			PlayerPrefs.SetInt("soundImage",1);
		} else {


			GameObject soundObj = GameObject.Find("forSound");
			BGSound sound = soundObj.GetComponent<BGSound>();
			sound.playAreaPlay ();


			PlayerPrefs.SetInt ("sound1", 0);
			PlayerPrefs.SetInt("allSound",1);
			PlayerPrefs.SetInt("soundImage",0);

		}
	}

	public void volumeTexture1()
	{
		GameObject soundObj = GameObject.Find("forSound");
		BGSound sound = soundObj.GetComponent<BGSound>();

		// Applies the saved state without changing it: when sound is on, the background track
		// stops and the play-area sound plays; when it is off, both the background and the engine
		// stop.
		int soundType2 = PlayerPrefs.GetInt ("soundImage");
		if (soundType2 != 1) {
			sound.bgStop ();
			sound.playAreaPlay ();
		} else {
			sound.bgStop ();
			sound.CarEngineStop ();
		}
		}

	public void cameraset()
	{

		GameObject cam1 = GameObject.Find ("Main Camera");
		Cam As1 = cam1.GetComponent<Cam>();

		// Each branch sets the follow camera's height and distance, then the next index: from 1 to
		// 3, from 3 to 0, and from 0 or any other value to 2, which is also saved as cameraview.
		if (g == 1) {

			As1.height = 40f;
			As1.distance = 50;
			Quaternion lookRotation = Quaternion.LookRotation(transform.position); // compute once
			Quaternion NextRotation = Quaternion.Euler(new Vector3(20, 0, 0));
			// A Slerp factor of 0 returns its first rotation, so the camera gets a fixed 20-degree
			// downward pitch.
			As1.transform.rotation = Quaternion.Slerp(NextRotation, lookRotation, 0);
			g = 3;
		}else if(g == 2) {
			As1.height = 25f;
			As1.distance = 40f;
			Quaternion lookRotation1 = Quaternion.LookRotation(transform.position); // compute once
			Quaternion NextRotation1 = Quaternion.Euler(new Vector3(20, 0, 0));
			As1.transform.rotation = Quaternion.Slerp(NextRotation1, lookRotation1, 0);
			g = 1;
		}else if(g == 3) {
			As1.height = 20f;
			As1.distance = 1;
			Quaternion lookRotation2 = Quaternion.LookRotation(transform.position); // compute once
			Quaternion NextRotation2 = Quaternion.Euler(new Vector3(20, 0, 0));
			As1.transform.rotation = Quaternion.Slerp(NextRotation2, lookRotation2, 0);
			g = 0;
		}else {
			As1.height = 65f;
			As1.distance = 65f;
			Quaternion lookRotation3 = Quaternion.LookRotation(transform.position); // compute once
			// The far view uses a steeper 40-degree pitch.
			Quaternion NextRotation3 = Quaternion.Euler(new Vector3(40, 0, 0));
			As1.transform.rotation = Quaternion.Slerp(NextRotation3, lookRotation3, 0);
			g = 2;
			PlayerPrefs.SetInt("cameraview", 2);
		}

	}

	public void FireBulletStart()
	{

		GameObject soundObj = GameObject.Find("forSound");
		BGSound sound = soundObj.GetComponent<BGSound>();
		sound.missiledown ();

		// The coroutine is started by name so that FireBulletStop can stop it by the same name
		// when the fire button is released.
		StartCoroutine("GoNormalBullet");
	}

	public void FireBulletStop()
	{

		GameObject soundObj = GameObject.Find("forSound");
		BGSound sound = soundObj.GetComponent<BGSound>();
		sound.missileup ();
		StopCoroutine ("GoNormalBullet");
	}
	/// <summary>
	/// Firing continues while the button is held and volleys remain; with bulletss at 0 the loop
	/// ends at once and nothing is fired.
	/// </summary>
	IEnumerator GoNormalBullet()
	{
		while (bulletss > 0) {
			
			// Each 0.3 second volley spends one bullet count and fires two missiles, one from each
			// muzzle, pushed forward with a force of 700; with no bullets left the volleys stop.
			bulletss -= 1;
			GameObject newbulet;
			newbulet= Instantiate (MyMisile, BulletPosition.transform.position, BulletPosition.transform.rotation);
			newbulet.GetComponent<Rigidbody>().AddForce(newbulet.transform.forward*700);
		
			GameObject newbulet1;
			newbulet1= Instantiate (MyMisile, BulletPosition2.transform.position, BulletPosition2.transform.rotation);
			newbulet1.GetComponent<Rigidbody>().AddForce(newbulet1.transform.forward*700);

			yield return new WaitForSeconds (0.3f);
		}

	}


	void TrackChange()
	{

		// Example: once the car passes z 5200, PATH_1 moves 9920 units forward, which is two piece
		// lengths, so it lands ahead of PATH_2. The next threshold is 10160, and that one moves
		// PATH_2. Repeating this keeps road ahead of the car without end.
		if (transform.position.z > Track_POS	) {
			Track_POS += 4960;
			CURENT_TRACK++;

			if (CURENT_TRACK > 2) {
				CURENT_TRACK = 1;
			}

			if (CURENT_TRACK == 1) {
				Vector3 pos = new Vector3 (150, 50, PATH_1.transform.position.z + 9920);
				PATH_1.transform.position = pos;
			} else if (CURENT_TRACK == 2) {
				Vector3 pos = new Vector3 (150, 50, PATH_2.transform.position.z + 9920);
				PATH_2.transform.position = pos;
			}



		}

	}

	public void tiltOnOff()
	{
		// Switches between tilt (control123 1, tildImage 0) and arrows (control123 0, tildImage 1)
		// and shows the matching icons. Both branches set allTild so that Start restores the icons
		// later.
		int num = PlayerPrefs.GetInt ("control123");

		if (num == 1) {
			r33.texture = tiltOffIcon;
			r44.texture = arrowOnIcon;
			PlayerPrefs.SetInt ("control123", 0);
			PlayerPrefs.SetInt ("allTild", 1);
			PlayerPrefs.SetInt ("tildImage", 1);
		} else {
			r33.texture = tiltOnIcon;
			r44.texture = arrowOffIcon;
			PlayerPrefs.SetInt ("control123", 1);
			PlayerPrefs.SetInt ("allTild", 1);
			PlayerPrefs.SetInt ("tildImage", 0);
		}

	}

	public void tiltOnOff2()
	{
		// Only the icons change here: any tildImage other than 1 shows tilt as active.
		int num = PlayerPrefs.GetInt ("tildImage");


		if (num != 1) {
			r33.texture = tiltOnIcon;
			r44.texture = arrowOffIcon;

		} else {
			r33.texture = tiltOffIcon;
			r44.texture = arrowOnIcon;

		}
	}


	public void pback()
	{
		// Uses the same sound handling and reload as the restart button.
		ReloadScene();
	}
}
