/*
 * Two Unity behaviours. movebb destroys its object three seconds after it starts, or sooner on its
 * first collision. While F is held, runbullet spends one of 16 rounds to spawn a copy of
 * projectile at its own position and rotation, moving at speed along its local forward axis, and
 * waits delay seconds before the next shot.
 */
using UnityEngine;
using System.Collections;

public class movebb : MonoBehaviour {
void Start () {
	Destroy(gameObject,3);		

}
	void Update () {
	
	}
	void OnCollisionEnter (Collision collision){
		Destroy (gameObject);
		
	}
}
public class runbullet : MonoBehaviour {

public GameObject BulletNormal;
public Transform hero;
public float SpeedOfBulet = 7000;
public float speed = 10;
private Vector3 direction;
private RaycastHit hit;
public Rigidbody projectile;	
private int MyBullet = 16;
private int GiveBulet = 16;
private int FireTime;
public float delay = 1;

void Update(){

	if(Input.GetKey(KeyCode.F)){
		Run_Bulet();
	}
}

public void Run_Bulet(){
		if(FireTime == 0){

			if(MyBullet > 0){
				MyBullet--;
				StartCoroutine(goRealBulet());
			}
			}
}
	
	
IEnumerator goRealBulet()
		{
				Rigidbody instantiatedProjectile = Instantiate(projectile,transform.position,transform.rotation);
				instantiatedProjectile.velocity = direction ;
				instantiatedProjectile.velocity = transform.TransformDirection( new Vector3(0 ,0, speed) );				
				// StartCoroutine runs this method at once up to the yield, so FireTime is already
				// 1 when Run_Bulet is checked again on the next frame.
				FireTime = 1;
				yield return new WaitForSeconds(delay);
				FireTime = 0;
				
		}


}
