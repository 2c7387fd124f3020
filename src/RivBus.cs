/*
 * Moves its Rigidbody the same way as RivAutoEnemy: speed scaled by 1.5, a backward push, the
 * CarSpeed cap and x eased into the 92 to 108 band. When any of three forward rays hits an
 * Enemy-tagged collider, it sets speed to 40. It has no collision handling.
 */
using UnityEngine;
public class RivBus : MonoBehaviour {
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
		
		// Speed is measured after scaling but before the backward force, so only the scaled value
		// is compared with CarSpeed.
		rb.velocity = rb.velocity*1.5f;
		float speed = rb.velocity.magnitude;
		rb.AddForce(Vector3.back*10.0f);
		if(  speed > CarSpeed)
		{
			rb.velocity = rb.velocity.normalized*CarSpeed;
		}
		
		
		// The target x is clamped to the 92 to 108 band before easing.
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
		
		pos.x = Mathf.Lerp(pos.x, H, 10 * Time.deltaTime);
		rb.position = pos;
		
		SensorUse();
		// The sensor result overrides the cap, giving speed 40 whatever CarSpeed is.
		if(flag ==1)
		{
			rb.velocity = rb.velocity.normalized*40.0f;
		}
		
	}
	
	
	
	
	
	/// <summary>
	/// The three rays start at x minus 0.3, plus 0.25 and plus 0.8, all along world forward for 15
	/// units, so the band they cover is off-centre to the right.
	/// </summary>
	void SensorUse()
	{
		flag=0;

		float distance = 15.0f; 
		
		
		Vector3 dirr3 = new Vector3(transform.position.x+0.25f,transform.position.y,transform.position.z);
		Debug.DrawRay(dirr3,Vector3.forward*distance,Color.green);
		if(Physics.Raycast(dirr3,Vector3.forward,out hit, distance))
		{	
			if(hit.collider.gameObject.tag =="Enemy" )
			{
				flag = 1;
				
				
			}		
		}
		
		
		
		Vector3 dirr4 = new Vector3(transform.position.x-0.3f,transform.position.y,transform.position.z);
		Debug.DrawRay(dirr4,Vector3.forward*distance,Color.green);
		if(Physics.Raycast(dirr4,Vector3.forward,out hit, distance))
		{	
			if(hit.collider.gameObject.tag =="Enemy" )
			{
				flag = 1;
				
				
			}	
		}
		
		Vector3 dirr5 = new Vector3(transform.position.x+0.8f,transform.position.y,transform.position.z);
		Debug.DrawRay(dirr5,Vector3.forward*distance,Color.green);
		if(Physics.Raycast(dirr5,Vector3.forward,out hit, distance))
		{	
			if(hit.collider.gameObject.tag =="Enemy" )
			{
				flag = 1;
				
				
			}		
		}

		
		
		
	}
	
	
	
	
	
}
