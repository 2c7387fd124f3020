/*
 * An empty behaviour: Start and Update do nothing, so attaching it has no effect.
 */
using UnityEngine;

public class scr : MonoBehaviour {
	


	void Start () {
	
	}
	
	
	void Update () {
	
	}
}
