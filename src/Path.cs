/*
 * Keeps road segments spawning ahead of the player's car. Start places the first RoadObj1 at z 0
 * and finds the car by a one-character name picked from the carSelected111 preference. Each
 * physics step checks the car's z against the newest segment and spawns the next one 4165 units
 * further on, keeping only the two newest segments alive.
 */
using UnityEngine;
using System.Collections;
public class Path : MonoBehaviour {

	public GameObject RoadObj1;
	public GameObject RoadObj2;
	public GameObject RoadObj3;
	
	Transform CarObj;
	/// <summary>
	/// Z position of the newest segment. It defaults to 0 and only grows, in steps of 4165.
	/// </summary>
	long Zpos;

	int PathCount = 1;
	System.Collections.ArrayList myArrayList = new System.Collections.ArrayList();

	// Use this for initialization
	void Start () {
		
		Vector3 newPos = new Vector3(0,0,Zpos);
		GameObject pathObj = Instantiate(RoadObj1, newPos, Quaternion.Euler(0,0,0));
		myArrayList.Add(pathObj);
		
		// Values 0 to 3 pick the names "1" to "4"; any other value picks "5".
		int carSelected = PlayerPrefs.GetInt("carSelected111");
		if(carSelected==0)
		{
			CarObj = GameObject.Find("1").transform;
		
		}
		else if(carSelected==1)
		{
			CarObj = GameObject.Find("2").transform;
		}
		else if(carSelected==2)
		{
			CarObj = GameObject.Find("3").transform;
		}
		else if(carSelected==3)
		{
			CarObj = GameObject.Find("4").transform;
		}
		else
		{
			CarObj = GameObject.Find("5").transform;
		}
	
	
		
	}
	
	void FixedUpdate () {

		// With Zpos 0, the car passing z 3000 spawns a segment at 4165, and the next trigger is z
		// 7165.
		if(CarObj.transform.position.z>Zpos+3000)
		{
			SpawnRoad();
		}

	}

	void SpawnRoad()
	{
		Zpos += 4165;
		
		// PathCount starts at 1, so spawns cycle RoadObj2, RoadObj3 (reset to 0), RoadObj1, then
		// RoadObj2 again.
		PathCount++;
		if(PathCount==1)
		{
		
			Vector3 newPos = new Vector3(0,0,Zpos);
			GameObject pathObj = Instantiate(RoadObj1, newPos, Quaternion.Euler(0,0,0));
			myArrayList.Add(pathObj);
		
		}
		else if(PathCount ==2)
		{
			Vector3 newPos = new Vector3(0,0,Zpos);
			GameObject pathObj = Instantiate(RoadObj2, newPos, Quaternion.Euler(0,0,0));
			myArrayList.Add(pathObj);
			
		}
		else 
		{
			Vector3 newPos = new Vector3(0,0,Zpos);
			GameObject pathObj = Instantiate(RoadObj3, newPos, Quaternion.Euler(0,0,0));
			myArrayList.Add(pathObj);
			PathCount = 0;
			
		}
		// After each spawn the oldest segment is destroyed and dropped, leaving two in the list.
		if(myArrayList.Count>2)
		{
			GameObject gameObjectToBeRemoved = (GameObject)myArrayList[0];
			Destroy(gameObjectToBeRemoved);
			myArrayList.RemoveAt(0);
		}
		
	}
}
