/*
 * While Space is held, each frame tries to fire a copy of projectile from this object's position
 * and rotation at speed along its local forward axis. Shots draw on a public count that starts at
 * 3. The count is written to a UI Text every frame. The firing coroutine sets FireTime, which
 * blocks further shots for delay seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class shoot : MonoBehaviour {

public GameObject BulletNormal;
public Transform hero;
public float SpeedOfBulet = 7000;
public float speed = 10;
private Vector3 direction;
private RaycastHit hit;
public Rigidbody projectile;
public int MyBullet = 3;
private int GiveBulet = 16;
private int FireTime;
public float delay = 1;

	public Text totalbullet;
	
	
	
	void Start () {
		
		
	}
	void Update(){

	if(Input.GetKey(KeyCode.Space)){
		 Run_Bulet();
		
		
	
	}
		totalbullet.text = string.Empty + MyBullet;
}

public void Run_Bulet(){
		// This needs a scene object named forSound carrying BGSound. It plays whenever rounds
		// remain, including frames where FireTime stops the shot.
		if (MyBullet > 0) {
			GameObject soundObj = GameObject.Find("forSound");
			BGSound sound = soundObj.GetComponent<BGSound>();
			sound.misss();
		}
		if(FireTime == 0){

			if(MyBullet > 0){
				// The coroutine sets FireTime before yielding, so FireTime is 1 before the next
				// frame's check.
				StartCoroutine(goRealBulet());
				MyBullet--;
			}
			
			}
}
	
	
IEnumerator goRealBulet()
		{
				Rigidbody instantiatedProjectile = Instantiate(projectile,transform.position,transform.rotation);
				instantiatedProjectile.velocity = direction ;
				instantiatedProjectile.velocity = transform.TransformDirection( new Vector3(0 ,0, speed) );				
				FireTime = 1;
				yield return new WaitForSeconds(delay);
				FireTime = 0;
				
		}
}
