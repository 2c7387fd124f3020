/*
 * Drives a rival vehicle through its Rigidbody. Each physics step speeds it up, caps it at
 * CarSpeed and eases its x into the 92 to 108 band. Three forward rays then set flag when they hit
 * an Enemy-tagged collider, which forces speed to 40. A missile collision raises the selected
 * player car's Drive hit count, spawns the exp prefab and destroys this object.
 */
using UnityEngine;

public class RivAutoEnemy : MonoBehaviour {
	public Rigidbody rb;
	public float CarSpeed ;

	int flag;
	Vector3 direction;
	RaycastHit hit;
	
	
	// Use this for initialization
	void Start () {
		
		rb =   GetComponent<Rigidbody>();
		
		
	}
	
	void FixedUpdate () {

		// Velocity grows by half each step, and the cap is its limit. For example, 20 becomes 30,
		// and with CarSpeed 25 it is reset to 25 in the same direction. Speed is read before the
		// backward force is added.
		rb.velocity = rb.velocity*1.5f;
		float speed = rb.velocity.magnitude;
		rb.AddForce(Vector3.back*10.0f);
		if(  speed > CarSpeed)
		{
			rb.velocity = rb.velocity.normalized*CarSpeed;
		}
		
		
		// The target x is clamped: x 85 gives 92, and x 100 stays 100.
		float H=transform.position.x;
		if(H<92)
		{
			H=92;
		}
		if(H>108)
		{
			H=108;
		}
		
		Vector3 pos = rb.position;
		
		// In FixedUpdate, Time.deltaTime is the fixed step. At 0.02 the factor is 0.2, so x 85
		// moves to 86.4.
		pos.x = Mathf.Lerp(pos.x, H, 10 * Time.deltaTime);
		rb.position = pos;

		SensorUse();
		// This runs after the cap, so a sensor hit sets speed to 40 even when CarSpeed is lower.
		if(flag ==1)
		{
			rb.velocity = rb.velocity.normalized*40.0f;
		}

	}
	
	
	
	
	
	/// <summary>
	/// Clears flag, then casts three 15-unit rays. The centre ray follows the object's facing,
	/// while the side rays start 1.2 units left and right on world x and point along world forward.
	/// A hit on any of them sets flag.
	/// </summary>
	void SensorUse()
	{
		flag=0;
		
		float distance= 15.0f;
		direction = transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(transform.position,direction*distance,Color.green);
		if(Physics.Raycast(transform.position,direction,out hit, distance))
		{
			if(hit.collider.gameObject.tag =="Enemy")
			{
				flag = 1;
				
				
			}
			
		}
		
		
		
		Vector3 leftSensor = new Vector3(transform.position.x-1.2f,transform.position.y,transform.position.z);
		
		Debug.DrawRay(leftSensor,Vector3.forward*distance,Color.green);
		if(Physics.Raycast(leftSensor,Vector3.forward,out hit, distance))
		{
			if(hit.collider.gameObject.tag =="Enemy")
			{
				flag = 1;
				
				
			}
			
		}
		
		
		
		
		Vector3 rightSensor = new Vector3(transform.position.x+1.2f,transform.position.y,transform.position.z);
		Debug.DrawRay(rightSensor,Vector3.forward*distance,Color.green);
		if(Physics.Raycast(rightSensor,Vector3.forward,out hit, distance))
		{	
			if(hit.collider.gameObject.tag =="Enemy" )
			{
				flag = 1;
				
				
			}		
		}
		
		
	}
	
	void OnCollisionEnter(Collision collision)
	{
		
		if(collision.gameObject.tag == "missile")
		{
			// Finds the player car with the same preference-to-name mapping as Path.
			int carSelected = PlayerPrefs.GetInt("carSelected111");
			
			GameObject myplayer; 
			if(carSelected==0)
			{
				myplayer = GameObject.Find("1");
				
			}
			else if(carSelected==1)
			{
				myplayer = GameObject.Find("2");
			}
			else if(carSelected==2)
			{
				myplayer = GameObject.Find("3");
			}
			else if(carSelected==3)
			{
				myplayer = GameObject.Find("4");
			}
			else
			{
				myplayer = GameObject.Find("5");
			}
			
			
			Drive script = myplayer.GetComponent<Drive>();
			script.totalhit ++;
			// The score text shows "$ " followed by the new count.
			script.totalhit_txt.text = "$ "+script.totalhit;
			Debug.Log("hittttttttt"+script.totalhit);
			
			
			Instantiate(Resources.Load("exp") as GameObject, transform.position,Quaternion.Euler(0,0,0));
			Destroy(gameObject);		
		}
		
	}
	
}
