using UnityEngine;

public class explosion : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// The effect object removes itself one second after it spawns.
		Destroy (this.gameObject, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
