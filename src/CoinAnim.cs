using UnityEngine;

public class CoinAnim : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
		// Turns 10° per frame, so the spin rate depends on frame rate: 600°/s at 60 fps.
		this.transform.Rotate( 0, 10, 0);
	}
}
