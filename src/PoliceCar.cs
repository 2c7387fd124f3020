/*
 * Drives a rigidbody car forward along world z, caps its speed, and steers it sideways around
 * vehicles tagged "Enemy" or "Player". Each physics step, FixedUpdate pushes the car forward, runs
 * the raycast pass in SensorUse unless IsTooling is set, and then lets SpeedManager clamp the
 * velocity. SensorUse writes LeftFlag and RightFlag, and SpeedManager reads them to decide whether
 * the target speed may rise. SpeedManager also switches IsTooling on when the car gets more than
 * 13 units ahead of the player object and off once it is behind again. A hit from a
 * "missile"-tagged object destroys the car.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoliceCar : MonoBehaviour {

	private Rigidbody rb;
	
	//최대속도, 최소속도
	private float CAR_MAX_SPEED = 100;
	private float CAR_MIN_SPEED = 25;
	
	//현재속도
	public float CURRENT_SPEED = 25;
	
    // Private variables
	Vector3 direction;
    RaycastHit hit;

	//플레이어 차량
	GameObject PLAYER;
	
	//라인교체 할수 있는지 파악해주는 부분
	int LeftFlag;
	int RightFlag;

	bool IsTooling;

	// Use this for initialization
	void Start ()
	{
		rb = gameObject.GetComponent<Rigidbody>();

		// SpeedManager reads this object's position every physics step, so an object with exactly
		// this name must exist when Start runs.
		PLAYER = GameObject.Find("2 car test12");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	//------------//
 
        // Called before physics update
    void FixedUpdate() 
    {
		// Velocity grows by 10% each step, for example 20 to 22, plus a forward force; the clamp
		// at the end of SpeedManager keeps the result at or below CURRENT_SPEED.
		rb.velocity = rb.velocity * 1.1f;
		rb.AddForce(Vector3.forward * 10);

		if(!IsTooling)
		SensorUse();

		SpeedManager();
    }

	//------------//
	void SpeedManager()
	{
		// The speed is read before this method changes CURRENT_SPEED, so the clamp below compares
		// the speed from before this step with the new limit.
		float CUR = rb.velocity.magnitude;

		if(transform.position.z < PLAYER.transform.position.z) //플레이어 뒤에 가미있으면
		{
			// Falling back behind the player ends the stopped state: it restores the speed limits
			// and undoes any tilt.
			if(IsTooling)
			{
				IsTooling = false;
				CAR_MAX_SPEED = 100;
				CAR_MIN_SPEED = 25;
				CURRENT_SPEED = 25;

				transform.rotation = Quaternion.Euler(0,0,0); //미사일에 맞아 기울어진 경우 원상태로 복귀
			}

			// The target speed rises by 0.1 per step only while neither lane ray ahead is blocked,
			// so going from 25 to 100 takes 750 clear steps.
			if(CURRENT_SPEED < CAR_MAX_SPEED)
			{
				if(LeftFlag == 0 && RightFlag == 0)
				CURRENT_SPEED += 0.1f;
			}
		}


		if(transform.position.z > PLAYER.transform.position.z + 13)
		{
			IsTooling = true;

			// With every limit at zero, the clamp at the end scales velocity by zero and the car
			// halts.
			CAR_MAX_SPEED = 0;
			CAR_MIN_SPEED = 0;
			CURRENT_SPEED = 0;

			if(transform.position.x > PLAYER.transform.position.x)
			{
				Vector3 v = rb.position;  // i.e transform.position
				// Mathf.Lerp clamps t to 1, so with a 0.02 s step (t = 50 × 0.02 = 1) the car
				// snaps straight to the player's x.
				v.x = Mathf.Lerp(v.x, PLAYER.transform.position.x, 50 * Time.deltaTime);
				rb.position = v;
			}
			else
			{
				Vector3 v = rb.position;  // i.e transform.position
				v.x = Mathf.Lerp(v.x, PLAYER.transform.position.x, 50 * Time.deltaTime);
				rb.position = v;
			}

		}




		if(CUR > CURRENT_SPEED) //속도를 위한 부분
		{
			rb.velocity = rb.velocity.normalized * CURRENT_SPEED;
		}
	}

    //------------//
 
	void SensorUse()
	{
		// The flags are cleared on every pass, so a blocked lane counts only while a ray actually
		// hits something.
		LeftFlag = 0;
		RightFlag = 0;

		int fleft = 0;
		int fright = 0;
		int cleft = 0;
		int cright = 0;
		int rleft = 0;
		int rright = 0;
		int outerLeft = 0;
		int outerRight = 0;
		
		Vector3 fwd;

		// The rays at x ± 5 are outer checks and the rays at x ± 1.75 set the lane flags; all four
		// run 15 units forward and count only "Enemy" or "Player" tags.
		float length = 15;
		fwd = new Vector3(transform.position.x-5, transform.position.y, transform.position.z);
		Debug.DrawRay(fwd, Vector3.forward * length, Color.green);
    	if(Physics.Raycast(fwd, Vector3.forward, out hit, length))
		{
            if((hit.collider.gameObject.tag=="Enemy")||(hit.collider.gameObject.tag=="Player"))
			{
				outerLeft = 1;
			}
		}

		fwd = new Vector3(transform.position.x+5, transform.position.y, transform.position.z);
		Debug.DrawRay(fwd, Vector3.forward * length, Color.green);
    	if(Physics.Raycast(fwd, Vector3.forward, out hit, length))
		{
            if((hit.collider.gameObject.tag=="Enemy")||(hit.collider.gameObject.tag=="Player"))
			{
				outerRight = 1;
			}
		}


		fwd = new Vector3(transform.position.x-1.75f, transform.position.y, transform.position.z);
		Debug.DrawRay(fwd, Vector3.forward * length, Color.green);
    	if(Physics.Raycast(fwd, Vector3.forward, out hit, length))
		{
            if((hit.collider.gameObject.tag=="Enemy")||(hit.collider.gameObject.tag=="Player"))
			{
				LeftFlag = 1;
			}
		}

		fwd = new Vector3(transform.position.x+1.75f, transform.position.y, transform.position.z);
		Debug.DrawRay(fwd, Vector3.forward * length, Color.green);
    	if(Physics.Raycast(fwd, Vector3.forward, out hit, length))
		{
            if((hit.collider.gameObject.tag=="Enemy")||(hit.collider.gameObject.tag=="Player"))
			{
				RightFlag = 1;
			}
		}



		// The side rays run 6 units left and right at z, z + 4 and z − 4; a side counts as free
		// only if all three of its rays miss.
		fwd = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		Debug.DrawRay(fwd, Vector3.left * 6, Color.green);
    	if(Physics.Raycast(fwd, Vector3.left, out hit, 6))
		{
            if((hit.collider.gameObject.tag=="Enemy")||(hit.collider.gameObject.tag=="Player"))
			{
				cleft = 1;
			}
		}

		fwd = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		Debug.DrawRay(fwd, Vector3.right * 6, Color.green);
    	if(Physics.Raycast(fwd, Vector3.right, out hit, 6))
		{
            if((hit.collider.gameObject.tag=="Enemy")||(hit.collider.gameObject.tag=="Player"))
			{
				cright = 1;
			}
		}



		fwd = new Vector3(transform.position.x, transform.position.y, transform.position.z+4);
		Debug.DrawRay(fwd, Vector3.left * 6, Color.green);
    	if(Physics.Raycast(fwd, Vector3.left, out hit, 6))
		{
            if((hit.collider.gameObject.tag=="Enemy")||(hit.collider.gameObject.tag=="Player"))
			{
				fleft = 1;
			}
		}

		fwd = new Vector3(transform.position.x, transform.position.y, transform.position.z+4);
		Debug.DrawRay(fwd, Vector3.right * 6, Color.green);
    	if(Physics.Raycast(fwd, Vector3.right, out hit, 6))
		{
            if((hit.collider.gameObject.tag=="Enemy")||(hit.collider.gameObject.tag=="Player"))
			{
				fright = 1;
			}
		}




		fwd = new Vector3(transform.position.x, transform.position.y, transform.position.z-4);
		Debug.DrawRay(fwd, Vector3.left * 6, Color.green);
    	if(Physics.Raycast(fwd, Vector3.left, out hit, 6))
		{
            if((hit.collider.gameObject.tag=="Enemy")||(hit.collider.gameObject.tag=="Player"))
			{
				rleft = 1;
			}
		}

		
		fwd = new Vector3(transform.position.x, transform.position.y, transform.position.z-4);
		Debug.DrawRay(fwd, Vector3.right * 6, Color.green);
    	if(Physics.Raycast(fwd, Vector3.right, out hit, 6))
		{
            if((hit.collider.gameObject.tag=="Enemy")||(hit.collider.gameObject.tag=="Player"))
			{
				rright = 1;
			}
		}



		// If only one lane ray is blocked, the car moves to the free side; if that side is not
		// free, it tries the other side.
		if(LeftFlag == 1 && RightFlag == 0) //왼쪽이 막힌 경우 - 오른쪽으로 이동
		{
			
			if(fright == 0 && cright == 0 && rright == 0)
			RightMoveMe();
			else if(fleft == 0 && cleft == 0 && rleft == 0)
			LeftMoveMe();
		}
		else if(LeftFlag == 0 && RightFlag == 1) //오른쪽이 막힌 경우 - 왼쪽으로 이동
		{
			if(fleft == 0 && cleft == 0 && rleft == 0)
			LeftMoveMe();
			else if(fright == 0 && cright == 0 && rright == 0)
			RightMoveMe();
		}
		else if(LeftFlag == 1 && RightFlag == 1) //전부 막힌 경우
		{
			// When both lane rays are blocked, a car right of x = 100 prefers moving left and any
			// other car prefers moving right, and the matching outer ray must also be clear.
			if(transform.position.x > 100)
			{
				if(fleft == 0 && cleft == 0 && rleft == 0)
				{
					if(outerLeft == 0)
					LeftMoveMe();
				}
				else if(fright == 0 && cright == 0 && rright == 0 && outerRight == 0)
				RightMoveMe();
			}
			else
			{		
				if(fright == 0 && cright == 0 && rright == 0)
				{
					if(outerRight == 0)
					RightMoveMe();
				}
				else if(fleft == 0 && cleft == 0 && rleft == 0 && outerLeft == 0)
				LeftMoveMe();
			}
		}



		// The target is the car's own x clamped to [92.5, 107.5], so only a car outside that band
		// is pulled back; for example x = 110 gives a target of 107.5 and, with t = 0.2, moves the
		// car to 109.5.
		float targetX = transform.position.x;

		Vector3 v = rb.position;  // i.e transform.position
		
		if(targetX < 92.5f)
		targetX = 92.5f;
		if(targetX > 107.5f)
		targetX = 107.5f;
		

		v.x = Mathf.Lerp(v.x, targetX, 10 * Time.deltaTime);
		rb.position = v;
	}

	void LeftMoveMe()
	{
		Vector3 v = rb.position;  // i.e transform.position
		// With a 0.02 s step, t is 0.4, so each call shifts the car 0.4 units left.
		v.x = Mathf.Lerp(v.x, transform.position.x-1, 20 * Time.deltaTime);
		rb.position = v;
	}

	void RightMoveMe()
	{
		Vector3 v = rb.position;  // i.e transform.position
		v.x = Mathf.Lerp(v.x, transform.position.x+1, 20 * Time.deltaTime);
		rb.position = v;
	}



	void OnCollisionEnter(Collision col)
	{
		// Only a collision with a "missile"-tagged object destroys this car; other collisions are
		// left to the physics engine.
		if (col.gameObject.tag == "missile") //미사일에 맞은 경우
		{
			Debug.Log("yessss");
			Destroy(gameObject); //없애준다
		}
	}



}
