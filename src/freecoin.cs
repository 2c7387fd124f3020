using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class freecoin : MonoBehaviour {

	public Canvas nointernet;

	public Button coinnn;

	// Use this for initialization
	void Start () {
		nointernet.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void ppp()
	{
		StartCoroutine (checkInternetConnection());
	}

	IEnumerator checkInternetConnection(){
		// This request only checks the connection. Any error shows the no-internet canvas and
		// grants nothing. The button stays disabled while the request runs and for 10 seconds
		// after each grant.
		coinnn.interactable = false;
		WWW www = new WWW("http://google.com");
		yield return www;

		if (www.error == null) {
			

			GameObject go = GameObject.Find ("forADD");

			if (go) {
				GoogleMobileAdsDemoScript add1 = go.GetComponent<GoogleMobileAdsDemoScript> ();

				add1.showIV ();
			}

			// The 100 coins are granted even when the ad object is missing.
			float tempyourMoney1 = PlayerPrefs.GetFloat ("TotalMoney");
			tempyourMoney1 += 100;
			PlayerPrefs.SetFloat ("TotalMoney", tempyourMoney1);

			StartCoroutine(reenableButton());
		}
		else{
			nointernet.enabled = true;
			coinnn.interactable = true;
		}
	}

	IEnumerator reenableButton(){
		yield return new WaitForSeconds (10);
		coinnn.interactable = true;
	}

	public void okok(){
		nointernet.enabled = false;
	}
}
