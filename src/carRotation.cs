using UnityEngine;

/// <summary>
/// Spins the showcase car about Y each frame while rotate is true; swipe2 pauses and resumes it.
/// </summary>
public class carRotation : MonoBehaviour {

	public bool rotate = true;

	void Update () {

		if (rotate) {
			this.transform.Rotate (0, 1, 0);
		}
	}
}
