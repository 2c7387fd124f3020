/*
 * Runs the car-selection screen. On start, it asks the "forADD" object, if one is present, to show
 * its ad, and it loads the neighbouring scenes when asked.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class CarChoose : MonoBehaviour
{
	void Start ()
	{

		GameObject theAD = GameObject.Find("forADD");
		if(theAD)
		{
			GoogleMobileAdsDemoScript drive = theAD.GetComponent<GoogleMobileAdsDemoScript>();
			drive.showB();
		}
	}

	public void PrevCar ()
	{
	}

	public void NextCar ()
	{
	}


	public void PrevScene ()
	{
		
		Application.LoadLevel ("Splash");
	}

	public void NextScene ()
	{
		// Stores "control" as 1 before moving on to the LOCATION scene.
		PlayerPrefs.SetInt ("control", 1);
		Application.LoadLevel ("LOCATION");
	}

}
