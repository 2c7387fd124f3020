/*
 * Turns the object about the world up axis while a finger drags sideways, and pauses the
 * carRotation spin during the touch. Each frame with a moving touch turns it at a fixed 90 degrees
 * per second, in a direction set by which side of the start point the finger is on. Drag length
 * feeds only totalRotation.
 */
using UnityEngine;

public class swipe2 : MonoBehaviour {
	private Vector3 fp;   //First finger position
	private Vector3 lp;   //Last finger position
	private float dragDistance;  //Distance needed for a swipe to register
	private float distance;
	private float totalRotation=10;
	private float degreesPerSecond = 90;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		foreach  (Touch touch in Input.touches) {
			// Needs a carRotation component on the same object, otherwise GetComponent returns
			// null and the assignment throws.
			if(touch.phase == TouchPhase.Began) {
				fp = touch.position;
				carRotation spin = this.transform.GetComponent<carRotation> ();
				spin.rotate = false;
			}

			if(touch.phase == TouchPhase.Moved) {
				lp= touch.position;		
				distance = lp.x-fp.x;

				// Compares with where the touch began, not the last frame, so moving back left
				// keeps turning the same way until the finger crosses the starting x.
				if(lp.x > fp.x) {
					float temp = this.transform.rotation.eulerAngles.y;
					// Rebuilding from eulerAngles.y keeps only yaw, so any tilt about other axes
					// is lost.
					this.transform.rotation = Quaternion.AngleAxis(temp-Time.deltaTime * degreesPerSecond,Vector3.up);
					totalRotation += Time.deltaTime*distance;
				}
				else if(lp.x < fp.x) {
					float temp2 = this.transform.rotation.eulerAngles.y;
					this.transform.rotation = Quaternion.AngleAxis(temp2+Time.deltaTime * degreesPerSecond,Vector3.up);
					totalRotation += Time.deltaTime*distance;
				}

			}

			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				carRotation spin = this.transform.GetComponent<carRotation> ();
				spin.rotate = true;
			}
		}
	}
}
