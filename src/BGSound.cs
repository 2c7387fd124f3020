/*
 * Plays the game's music, interface and effect sounds through AudioSources assigned in the
 * Inspector, and mixes four engine loops according to speed. The first instance is kept as a
 * single shared object that survives scene loads, and any later copy destroys itself. Other
 * scripts set CurentSpeed and IsACCELARATING from outside. Engine pitch and volume only change
 * between a call to CarEngineStart and a call to CarEngineStop.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class BGSound : MonoBehaviour
{
	public AudioSource sound1;
	public AudioSource BTSound;
	public AudioSource playarea;
	public AudioSource missile;
	public AudioSource miss;
	public AudioSource blastt;
	public AudioSource coin;
	public AudioSource HighAcc;
	public AudioSource LowAcc;
	public AudioSource HighDicc;
	public AudioSource LowDicc;


	/// <summary>
	/// Speed that drives the engine mix. It is divided by MAXSPEED, so 600 gives a ratio of 1.
	/// </summary>
	public float CurentSpeed = 50;
	private int MAXSPEED = 600;


	private bool EngineSoundOnOff;

	public bool IsACCELARATING;




	/// <summary>
	/// Set by the first Awake to run. A duplicate arriving with a later scene destroys its own
	/// GameObject, so this reference stays on the original.
	/// </summary>
	private static BGSound instance = null;
	public static BGSound Instance {
		get { return instance; }
	}

	void Awake ()
	{
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	void Start ()
	{
		// The result is ignored. The callback body is empty.
		Social.localUser.Authenticate ((bool success) => {
		});
	
		HighAcc.minDistance   = 5;
		LowAcc.minDistance    = 5;
		HighDicc.minDistance  = 5;
		LowDicc.minDistance   = 5;
		// Doppler stays off while the engine is silent. CarEngineStart turns it on and
		// CarEngineStop turns it off again.
		HighAcc.dopplerLevel  = 0;
		LowAcc.dopplerLevel   = 0;
		HighDicc.dopplerLevel = 0;
		LowDicc.dopplerLevel  = 0;

	}

	// Update is called once per frame
	void Update ()
	{
		if (EngineSoundOnOff) {
			// MAXSPEED is an int, but CurentSpeed is a float, so this is float division. For
			// example, at speed 300 the ratio is 0.5, which gives the low loops pitch 2.5, the
			// high loops pitch 0.5, and both HighAcc and HighDicc volume 0.5.
			LowAcc.pitch 	    = (CurentSpeed / MAXSPEED) * 5;
			LowDicc.pitch	    = (CurentSpeed / MAXSPEED) * 5;									
			HighAcc.pitch 	    = (CurentSpeed / MAXSPEED);
			HighDicc.pitch	    = (CurentSpeed / MAXSPEED);

			HighAcc.volume 	    = (CurentSpeed / MAXSPEED);
			HighDicc.volume   = 1-(CurentSpeed / MAXSPEED);

			// This only triggers at speed 720 or above, where the ratio times 5 reaches 6. It then
			// holds LowAcc's pitch at 5.
			if ((CurentSpeed / MAXSPEED)*5 >= 6)
				LowAcc.pitch = 5;

			if (IsACCELARATING) {
				// MAXSPEED / 5 is integer division and gives 120. At speed 60, LowAcc gets volume
				// 0.5 and LowDicc gets 0.5. Above 120, the low volumes keep their last values.
				if (CurentSpeed <= (MAXSPEED / 5)) {
					LowAcc.volume   = (CurentSpeed / (MAXSPEED / 5)); 
					LowDicc.volume  = 1-(CurentSpeed / (MAXSPEED / 5));
					Debug.Log (CurentSpeed / (MAXSPEED / 5));
				}
			} else {
				// This looks up the object tagged "car" every frame while not accelerating, and
				// expects it to carry a Drive component.
				GameObject car = GameObject.FindWithTag("car");
				Drive drive = car.GetComponent<Drive>();

				if(drive.MinSpeed == 100f)
				{

					LowAcc.volume   = 0.9f;
					LowDicc.volume  = 0.9f;
				}
				else
				{
					LowAcc.volume  = 0f;
					LowDicc.volume = 0f;
				}
			}
		}

	}

	void FixedUpdate ()
	{

	}

	public void bgPlay ()
	{
		sound1.Play ();
	}

	public void bgStop ()
	{
		sound1.Stop ();
	}

	public void playAreaPlay ()
	{
		playarea.Play ();
	}

	public void playAreaStop ()
	{
		playarea.Stop ();
	}

	public void BTEffect ()
	{
		BTSound.Play ();
	}

	public void CarEngineStart ()
	{
		HighAcc.dopplerLevel  = 1;
		LowAcc.dopplerLevel   = 1;
		HighDicc.dopplerLevel = 1;
		LowDicc.dopplerLevel  = 1;
		HighAcc.Play ();
		LowAcc.Play ();
		HighDicc.Play ();
		LowDicc.Play ();

		// Lets Update start changing engine pitch and volume.
		EngineSoundOnOff = true;

	}

	public void CarEngineStop ()
	{
		HighAcc.dopplerLevel  = 0;
		LowAcc.dopplerLevel   = 0;
		HighDicc.dopplerLevel = 0;
		LowDicc.dopplerLevel  = 0;

		HighAcc.Stop ();
		LowAcc.Stop ();
		HighDicc.Stop ();
		LowDicc.Stop ();

		EngineSoundOnOff = false;
	}

	public void missiledown ()
	{
		missile.Play ();
	}

	public void missileup ()
	{
		missile.Stop ();
	}

	public void misss ()
	{
		miss.Play ();
	}

	public void misssoff ()
	{
		miss.Stop ();
	}

	public void blast ()
	{
		blastt.Play ();
	}

	public void blastoff ()
	{
		blastt.Stop ();
	}

	public void coinon ()
	{
		coin.Play ();
	}

	public void coinoff ()
	{
		coin.Stop ();
	}

	

}
