/*
 * Drives an automatic vehicle forward along +z each physics step, capping its speed at CarSpeed
 * and easing its x position back into the range 92 to 108. Three forward raycasts check for
 * objects tagged "Enemy". If any ray hits one, FixedUpdate overrides the speed to 40 for that
 * step.
 */
using UnityEngine;

public class BusAuto : MonoBehaviour
{
	public Rigidbody rb;
	public float CarSpeed;
	int flag = 0;
	Vector3 direction;
	RaycastHit hit;

	void Start ()
	{
		rb = GetComponent<Rigidbody> ();
	}

	void FixedUpdate ()
	{
		// The velocity grows by half every step. The check below then trims it back down to
		// CarSpeed.
		rb.velocity = rb.velocity*1.5f;
		float speed = rb.velocity.magnitude;
		rb.AddForce (Vector3.forward * 10);

		if (speed > CarSpeed) {
			rb.velocity = rb.velocity.normalized * CarSpeed;
		}

		//horizontal position increase upto specific length and decrease upto specific length
		float xpost = transform.position.x;
		if (xpost < 92)
			xpost = 92;
		if (xpost > 108)
			xpost = 108;

		// Inside the range, xpost equals the current x, so the lerp changes nothing. Outside it,
		// the body moves a fraction of the way back each step.
		Vector3 targetPos = rb.position;
		targetPos.x = Mathf.Lerp (targetPos.x, xpost, 10f * Time.deltaTime);
		rb.position = targetPos;

		SensorUse ();
		if (flag == 1) {

			// This replaces the CarSpeed limit for this step, even when CarSpeed is below 40.
			rb.velocity = rb.velocity.normalized*40;

		}
	}

	void SensorUse ()
	{
		// Reset on every call, so flag only reflects the three rays cast in this step.
		flag = 0;
		Vector3 sensor;
		// Each ray reaches 15 units ahead, starting from x offsets of +0.25, −0.3 and +0.8.
		float distance = 15f;

		sensor = new Vector3 (transform.position.x + .25f, transform.position.y, transform.position.z);
		Debug.DrawRay (sensor, Vector3.forward * distance, Color.green);
		if (Physics.Raycast (sensor, Vector3.forward, out hit, distance)) {
			if (hit.collider.gameObject.tag == "Enemy") {
				flag = 1;
			}
		}

		sensor = new Vector3 (transform.position.x - .3f, transform.position.y, transform.position.z);
		Debug.DrawRay (sensor, Vector3.forward * distance, Color.green);
		if (Physics.Raycast (sensor, Vector3.forward, out hit, distance)) {
			if (hit.collider.gameObject.tag == "Enemy") {
				flag = 1;
			}

		}

		sensor = new Vector3 (transform.position.x + .8f, transform.position.y, transform.position.z);
		Debug.DrawRay (sensor, Vector3.forward * distance, Color.green);
		if (Physics.Raycast (sensor, Vector3.forward, out hit, distance)) {
			if (hit.collider.gameObject.tag == "Enemy") {
				flag = 1;
			}

		}
	}
}
