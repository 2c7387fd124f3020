using UnityEngine;

public class load : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loading runs asynchronously, so the background music starts while PlayArea loads.
		Application.LoadLevelAsync ("PlayArea");

		GameObject newbg = GameObject.Find ("forSound");
		BGSound newbgSound = newbg.GetComponent<BGSound> ();

		newbgSound.bgPlay ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
