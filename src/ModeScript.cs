/*
 * Drives the mode-selection screen. Half a second after start it asks an object named forADD to
 * show an ad. Each mode button stores a PlayerMode value in PlayerPrefs, then loads the loading
 * scene, while the back button loads main. Every button also plays a button effect through the
 * forSound object unless soundImage is stored as 1.
 */
using UnityEngine;
using System.Collections;

public class ModeScript : MonoBehaviour {
	

    // Use this for initialization
    void Start () {
       
        // The coroutine is started by its string name, so renaming DisplayAds without changing
        // this string stops it from running.
        StartCoroutine("DisplayAds");



    }
    IEnumerator DisplayAds()
    {
        // Waits 0.5 seconds of scaled game time before looking for the ad object.
        yield return new WaitForSeconds(0.5f);
        GameObject go = GameObject.Find("forADD");
        // When no object named forADD exists, no ad is requested.
        if (go)
        {
            GoogleMobileAdsDemoScript add1 = go.GetComponent<GoogleMobileAdsDemoScript>();

            add1.showB();
        }
    }
    public void BackClick()
    {
        Application.LoadLevel("main");
        // PlayerPrefs.GetInt returns 0 for a missing key, so the effect plays by default and only
        // a stored 1 silences it.
        int soundImage = PlayerPrefs.GetInt("soundImage");
        if (soundImage != 1)
        {
            GameObject g = GameObject.Find("forSound");
            BGSound script = g.GetComponent<BGSound>();
            script.BTEffect();

        }
    }

    public void OneWayClick()
    {
        // Each mode button writes a different value: 1 here, 2 in TwoWayClick, 3 in TrafficClick.
        PlayerPrefs.SetInt("PlayerMode", 1);
        Application.LoadLevel("loading");
        int soundImage = PlayerPrefs.GetInt("soundImage");
        if (soundImage != 1)
        {
            GameObject g = GameObject.Find("forSound");
            BGSound script = g.GetComponent<BGSound>();
            script.BTEffect();

        }


    }

    public void TwoWayClick()
    {
        PlayerPrefs.SetInt("PlayerMode", 2);
        Application.LoadLevel("loading");
        int soundImage = PlayerPrefs.GetInt("soundImage");
        if (soundImage != 1)
        {
            GameObject g = GameObject.Find("forSound");
            BGSound script = g.GetComponent<BGSound>();
            script.BTEffect();

        }
    }

    public void TrafficClick()
    {
        PlayerPrefs.SetInt("PlayerMode", 3);
        Application.LoadLevel("loading");
        int soundImage = PlayerPrefs.GetInt("soundImage");
        if (soundImage != 1)
        {
            GameObject g = GameObject.Find("forSound");
            BGSound script = g.GetComponent<BGSound>();
            script.BTEffect();

        }
    }
    
	
	
}
