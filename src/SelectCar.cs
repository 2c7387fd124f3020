/*
 * Runs the car-select menu. It shows one entry of GOList at a time, steps through it with
 * wrap-around in ShowID, and saves the shown index to carSelected111 before loading the loading
 * scene. Buying a color or car takes two steps: an unlock method stores the price in cutPrice,
 * puts a slot number in ur or urCar and shows a confirm canvas, then the yes handler deducts
 * TotalMoney and writes a per-item flag. allReadyUnlockColor and unableDisableLock read those
 * flags back to hide lock and price images. Sound and ads come from scene objects found by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class SelectCar : MonoBehaviour {
    /// <summary>
    /// Cars in display order. The index matches _currentID, and entries 1 to 4 are gated by lock1
    /// to lock4.
    /// </summary>
    public GameObject[] GOList;

    /// <summary>
    /// _currentID is the index of the single active entry in GOList.
    /// </summary>
    int _currentID,_currentID1;
    public AudioClip clickSound1;

	public Text fullscore,fullMoney;
	public RawImage redColorUnlock,yellowColorUnlock,poptiColorUnlock,pinkColorUnlock,skyColorUnlock;
	public Canvas alert;

	/// <summary>
	/// Shared by both purchase flows, so whichever unlock button was pressed last sets the amount
	/// the next yes handler charges.
	/// </summary>
	public float cutPrice;

	/// <summary>
	/// Lock overlay and price image for cars 1 to 4. getPlayHit treats an enabled lockN as "car N
	/// not playable".
	/// </summary>
	public RawImage lock1,carprice1,lock2,carprice2,lock3,carprice3,lock4,carprice4;
	public Canvas alert1;

        void Awake()
        {
		 // The banner call runs from the coroutine after a zero-second wait instead of directly
		 // inside Awake.
		 StartCoroutine("DisplayAds");

			setHighScore();
        }

		IEnumerator DisplayAds()
		{
			yield return new WaitForSeconds (0.0f);

			// If no forADD object exists, no banner is shown and nothing fails.
			GameObject go = GameObject.Find ("forADD");

			if (go) {
				GoogleMobileAdsDemoScript add1 = go.GetComponent<GoogleMobileAdsDemoScript> ();

				add1.showB ();
			}
		}

    	// Use this for initialization

        void Start()
    	{
			// Resets the time scale so WaitForSeconds and frame timing run at normal speed in this
			// scene, whatever value it had before.
			Time.timeScale = 1;
			LocalNotification.SendRepeatingNotification (3, 
				57600,
				57600, 
				"heloo","Long message text", 
				new Color32 (0xff, 0x44, 0x44, 255), 
				true, 
				true, 
				true, 
				"");

			// An object named forSound must exist here, otherwise GetComponent is called on null
			// and throws.
			GameObject newbg = GameObject.Find ("forSound");
			BGSound newbgSound = newbg.GetComponent<BGSound> ();

			newbgSound.bgPlay ();
			newbgSound.playAreaStop ();

			// unableDisableLock runs while _currentID is still 0, which hides every car lock and
			// price image.
			allReadyUnlockColor ();
			unableDisableLock ();

			// Both confirm dialogs start hidden, and only the unlock methods show them.
			alert.enabled = false; 
			alert1.enabled = false; 


        // Each time this scene starts, the selection resets to car 0 and is saved at once.
        _currentID = 0;
		PlayerPrefs.SetInt ("carSelected111", _currentID);

        // Every car is hidden first, then ShowID(0) activates only the first one.
        foreach(GameObject GO in GOList)
        {
            GO.active = false;
        }

        ShowID(0);
    	}

		void Update()
		{
			// Each frame starts a new coroutine that updates the money label 15 seconds later, so
			// the label lags the stored balance by about that long.
			StartCoroutine (refreshMoney());

			// The arrow keys don't save the selection, but selectCarFunction saves _currentID
			// before loading, so the shown car is still the one used.
			if (Input.GetKeyDown(KeyCode.RightArrow))
						{
							ShowNext();
						}

						if (Input.GetKeyDown(KeyCode.LeftArrow))
						{
							ShowPrevious();
						}
		}


		IEnumerator refreshMoney()
		{
			yield return new WaitForSeconds (15);

			float money = PlayerPrefs.GetFloat ("TotalMoney");
			fullMoney.text = money.ToString("0");
		}

    public void getLeftHit()
    {
				int soundImage = PlayerPrefs.GetInt ("soundImage");
        // A stored soundImage of 1 suppresses the click. Any other value plays it, including 0
        // when the key is unset.
        if (soundImage != 1) {
            GameObject gamesound = GameObject.Find ("forSound");
            BGSound gSound = gamesound.GetComponent<BGSound> (); 
            gSound.BTEffect ();
        }
        ShowPrevious();

		// Saved after ShowPrevious has wrapped the index, so stepping back from 0 stores
		// GOList.Length-1.
		PlayerPrefs.SetInt ("carSelected111", _currentID);
    }

    public void getRightHit()
    {
		int soundImage = PlayerPrefs.GetInt("soundImage");
			if (soundImage != 1) {
				GameObject gamesound1 = GameObject.Find("forSound");
				BGSound gSound = gamesound1.GetComponent<BGSound> ();
			gSound.BTEffect ();
			}

		Debug.Log ("Right Hited");

		ShowNext();

		PlayerPrefs.SetInt ("carSelected111", _currentID);

		int carSelected = PlayerPrefs.GetInt ("carSelected111");

		Debug.Log ("CarDamage2 SelectionBaseAttribute:" + carSelected);


    }

	public void getPlayHit()
	{
		GameObject go = GameObject.Find ("forADD");

		if (go) {
			GoogleMobileAdsDemoScript add1 = go.GetComponent<GoogleMobileAdsDemoScript> ();

			add1.showI ();
		}

		int soundImage = PlayerPrefs.GetInt("soundImage");
		if (soundImage != 1) {
			GameObject gamesound16 = GameObject.Find("forSound");
			BGSound gSound6 = gamesound16.GetComponent<BGSound> ();
			gSound6.BTEffect ();
		}

		// Car 0 can always be played. Cars 1 to 4 start only while their lock image is hidden.
		if (_currentID == 0) 
		{
			selectCarFunction ();
		} else if (_currentID == 1) {
			if (lock1.enabled) {
				return;
			}
			
			selectCarFunction ();
		}
		else if (_currentID == 2) {
			if (lock2.enabled) {
				return;
			}

			selectCarFunction ();
		}else if (_currentID == 3) {
			if (lock3.enabled) {
				return;
			}

			selectCarFunction ();
		}else if (_currentID == 4)
		{
			if (lock4.enabled) {
				return;
			}

			selectCarFunction ();
		}
	}

	/// <summary>
	/// Saves the index once more so the loading scene gets the final choice, then loads that scene
	/// asynchronously.
	/// </summary>
	public void selectCarFunction()
	{
		PlayerPrefs.SetInt ("carSelected111", _currentID);

		int soundImage = PlayerPrefs.GetInt("soundImage");
		if (soundImage != 1) {
			GameObject gamesound12 = GameObject.Find("forSound");
			BGSound gSound1 = gamesound12.GetComponent<BGSound> ();
			gSound1.BTEffect ();
		}

		Application.LoadLevelAsync ("loading");
	}

    /// <summary>
    /// Can pass GOList.Length to ShowID, which wraps it to 0, and then refreshes the lock images
    /// for the new car.
    /// </summary>
    void ShowNext()
    {
        _currentID1 = _currentID1 + 1;
        ShowID(_currentID + 1);
		unableDisableLock ();
    }

    void ShowPrevious()
    {
        _currentID1 = _currentID1 - 1;
        ShowID(_currentID - 1);
		unableDisableLock ();
    }

    /// <summary>
    /// Any negative ID becomes the last index and any ID past the end becomes 0. With 5 cars, -1
    /// gives 4 and 5 gives 0.
    /// </summary>
    void ShowID(int ID)
    {
        if (ID < 0)
        {
            ID = GOList.Length-1;
        }
        else if (ID > GOList.Length - 1)
        {
            ID = 0;
        }


        // The old car is hidden before the index changes, so only one car is active at a time.
        GOList[_currentID].active = false;
        _currentID = ID;
        GOList[_currentID].active = true;

    }

	/// <summary>
	/// The "0" format rounds to a whole number, so 1234.6 is shown as 1235.
	/// </summary>
	public void setHighScore(){
		float high = PlayerPrefs.GetFloat ("highScore");
		float money = PlayerPrefs.GetFloat ("TotalMoney");

		fullscore.text = high.ToString("0");
		fullMoney.text = money.ToString("0");

	}

	/// <summary>
	/// Only sets up the purchase: the price goes in cutPrice and slot 1 to 5 in ur. Nothing is paid
	/// until yescutMoney runs.
	/// </summary>
	public void unlockRed()
	{
		cutPrice = 1000f;
			alert.enabled = true;
		

		PlayerPrefs.SetInt ("ur", 1);
	}

	public void unlockYellow()
	{
		cutPrice = 1200f;

			alert.enabled = true;


		PlayerPrefs.SetInt ("ur", 2);
	}

	public void unlockLightgreen()
	{
		cutPrice = 1500f;

			alert.enabled = true;


		PlayerPrefs.SetInt ("ur", 3);
	}

	public void unlockPink()
	{
		cutPrice = 1800f;


			alert.enabled = true;


		PlayerPrefs.SetInt ("ur", 4);
	}

	public void unlockSky()
	{
		cutPrice = 2100f;

			alert.enabled = true;


		PlayerPrefs.SetInt ("ur", 5);
	}

	/// <summary>
	/// If the balance is below cutPrice, the dialog closes and nothing is charged. With 1500 and
	/// cutPrice 1200, 300 is left, c2 is set to 1 and the yellow lock image is hidden.
	/// </summary>
	public void yescutMoney()
	{
		float money = PlayerPrefs.GetFloat ("TotalMoney");

		if (money < cutPrice) {
			alert.enabled = false;
		} else {
			money -= cutPrice;

			PlayerPrefs.SetFloat ("TotalMoney", money);

			int urNo = PlayerPrefs.GetInt ("ur");

			if (urNo == 1) 
			{
				PlayerPrefs.SetInt ("c1" , 1);
				redColorUnlock.enabled = false;
			}
			else if (urNo == 2) 
			{
				PlayerPrefs.SetInt ("c2" , 1);
				yellowColorUnlock.enabled = false;
			}
			else if (urNo == 3) 
			{
				PlayerPrefs.SetInt ("c3" , 1);
				poptiColorUnlock.enabled = false;
			}
			else if (urNo == 4) 
			{
				PlayerPrefs.SetInt ("c4" , 1);
				pinkColorUnlock.enabled = false;
			}
			else if (urNo == 5) 
			{
				PlayerPrefs.SetInt ("c5" , 1);
				skyColorUnlock.enabled = false;
			}
            
			// Refreshes both labels so the new balance shows at once instead of after
			// refreshMoney's delay.
			setHighScore ();
			alert.enabled = false;
		}
	}

	public void noBack()
	{
		alert.enabled = false;
	}


	/// <summary>
	/// Restores color unlocks from the c1 to c5 flags. It only hides images and never shows them,
	/// so a locked color keeps the image's scene state.
	/// </summary>
	public void allReadyUnlockColor(){

		int colorReady1 = PlayerPrefs.GetInt ("c1");

		if (colorReady1 == 1) {
			redColorUnlock.enabled = false;
		}

		colorReady1 = PlayerPrefs.GetInt ("c2");

		if (colorReady1 == 1) {
			yellowColorUnlock.enabled = false;
		}

		colorReady1 = PlayerPrefs.GetInt ("c3");

		if (colorReady1 == 1) {
			poptiColorUnlock.enabled = false;
		}

		colorReady1 = PlayerPrefs.GetInt ("c4");

		if (colorReady1 == 1) {
			pinkColorUnlock.enabled = false;
		}

		colorReady1 = PlayerPrefs.GetInt ("c5");

		if (colorReady1 == 1) {
			skyColorUnlock.enabled = false;
		}
	}


	/// <summary>
	/// Car Unlock Section
	/// </summary>

	public void unlockFirstCar(){
		// Car unlocks follow the color pattern but use urCar and alert1, with prices of 2000,
		// 3000, 4000 and 4500 for cars 1 to 4.
		cutPrice = 2000f;
		alert1.enabled = true;
		PlayerPrefs.SetInt ("urCar", 1);
	}

	public void unlockSecondCar(){
		cutPrice = 3000f;
		alert1.enabled = true;
		PlayerPrefs.SetInt ("urCar", 2);
	}

	public void unlockThirdCar(){
		cutPrice = 4000f;
		alert1.enabled = true;
		PlayerPrefs.SetInt ("urCar", 3);
	}

	public void unlockForthCar(){
		cutPrice = 4500f;
		alert1.enabled = true;
		PlayerPrefs.SetInt ("urCar", 4);
	}

	public void noBackCar(){
		alert1.enabled = false;
	}

	/// <summary>
	/// Deducts money under the same rule as yescutMoney. On success it sets unlockedCarN to 1 and
	/// hides lockN, which makes that car playable in getPlayHit at once.
	/// </summary>
	public void yesCutCarMoney()
	{
		float money = PlayerPrefs.GetFloat ("TotalMoney");

		if (money < cutPrice) {
			alert1.enabled = false;
		} else {
			money -= cutPrice;

			PlayerPrefs.SetFloat ("TotalMoney", money);

			int urNo = PlayerPrefs.GetInt ("urCar");

			if (urNo == 1) 
			{
				PlayerPrefs.SetInt ("unlockedCar1" , 1);
				lock1.enabled = false;
				carprice1.enabled = false;
			}
			else if (urNo == 2) 
			{
				PlayerPrefs.SetInt ("unlockedCar2" , 1);
				lock2.enabled = false;
				carprice2.enabled = false;
			}
			else if (urNo == 3) 
			{
				PlayerPrefs.SetInt ("unlockedCar3" , 1);
				lock3.enabled = false;
				carprice3.enabled = false;
			}
			else if (urNo == 4) 
			{
				PlayerPrefs.SetInt ("unlockedCar4" , 1);
				lock4.enabled = false;
				carprice4.enabled = false;
			}

			setHighScore ();
			alert1.enabled = false;

		}
	}

	/// <summary>
	/// Enables at most one lock and price pair: the current car's, and only when its unlockedCar
	/// flag isn't 1. Every other pair is hidden, and car 0 has none. With _currentID 3 and
	/// unlockedCar3 unset, only lock3 and carprice3 are shown.
	/// </summary>
	public void unableDisableLock(){

		if (_currentID == 0) {
			lock1.enabled = false;
			carprice1.enabled = false;

			lock2.enabled = false;
			carprice2.enabled = false;

			lock3.enabled = false;
			carprice3.enabled = false;

			lock4.enabled = false;
			carprice4.enabled = false;
		}

		int aReady = PlayerPrefs.GetInt ("unlockedCar1");

		if (_currentID == 1) {

			if (aReady == 1) {
				lock1.enabled = false;
				carprice1.enabled = false;

				lock2.enabled = false;
				carprice2.enabled = false;

				lock3.enabled = false;
				carprice3.enabled = false;

				lock4.enabled = false;
				carprice4.enabled = false;
			} else {
				lock1.enabled = true;
				carprice1.enabled = true;

				lock2.enabled = false;
				carprice2.enabled = false;

				lock3.enabled = false;
				carprice3.enabled = false;

				lock4.enabled = false;
				carprice4.enabled = false;
			}
		}

		aReady = PlayerPrefs.GetInt ("unlockedCar2");

		if (_currentID == 2) {
			if (aReady == 1) {
				lock1.enabled = false;
				carprice1.enabled = false;

				lock2.enabled = false;
				carprice2.enabled = false;

				lock3.enabled = false;
				carprice3.enabled = false;

				lock4.enabled = false;
				carprice4.enabled = false;
			} else {
				lock1.enabled = false;
				carprice1.enabled = false;

				lock2.enabled = true;
				carprice2.enabled = true;

				lock3.enabled = false;
				carprice3.enabled = false;

				lock4.enabled = false;
				carprice4.enabled = false;
			}
		}

		aReady = PlayerPrefs.GetInt ("unlockedCar3");

		if (_currentID == 3) {
			if (aReady == 1) {
				lock1.enabled = false;
				carprice1.enabled = false;

				lock2.enabled = false;
				carprice2.enabled = false;

				lock3.enabled = false;
				carprice3.enabled = false;

				lock4.enabled = false;
				carprice4.enabled = false;
			} else {
				lock1.enabled = false;
				carprice1.enabled = false;

				lock2.enabled = false;
				carprice2.enabled = false;

				lock3.enabled = true;
				carprice3.enabled = true;

				lock4.enabled = false;
				carprice4.enabled = false;
			}
		}

		aReady = PlayerPrefs.GetInt ("unlockedCar4");

		if (_currentID == 4) {
			if (aReady == 1) {
				lock1.enabled = false;
				carprice1.enabled = false;

				lock2.enabled = false;
				carprice2.enabled = false;

				lock3.enabled = false;
				carprice3.enabled = false;

				lock4.enabled = false;
				carprice4.enabled = false;
			} else {
				lock1.enabled = false;
				carprice1.enabled = false;

				lock2.enabled = false;
				carprice2.enabled = false;

				lock3.enabled = false;
				carprice3.enabled = false;

				lock4.enabled = true;
				carprice4.enabled = true;
			}
		}

	}

	public void PrivacyPolicyClick()
	{
		Application.OpenURL("http://privacy.example/Games_Privacy_policy.php");

	}


}
