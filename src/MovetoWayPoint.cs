/*
 * Moves the object around wayPoints in a loop, facing the current target each frame. Far from it
 * the object moves 100 units per second; once within Stop it switches to the next point, wrapping
 * to 0, and moves at 3.
 */
using UnityEngine;

public class MovetoWayPoint : MonoBehaviour {

	public GameObject[] wayPoints;
	private Transform thisTransform;
	public float Stop;
	private int wayPointIndex;
	public float rotationSpeed=3f;
	// Use this for initialization
	void Start () {
	
		thisTransform = transform;
		wayPointIndex=0;

	}
	
	// Update is called once per frame
	void Update () {

		float dist = Vector3.Distance(thisTransform.position,wayPoints[wayPointIndex].transform.position);

		if(dist< Stop)
		{
			if(wayPointIndex< wayPoints.Length-1)
				wayPointIndex++;
			else
				wayPointIndex=0;

		 


			thisTransform.LookAt(wayPoints[wayPointIndex].transform.position);
			// Slerp clamps t to 0–1, so rotationSpeed 3 gives the full look rotation, the same one
			// LookAt just set.
			thisTransform.rotation= Quaternion.Slerp(thisTransform.rotation,Quaternion.LookRotation(wayPoints[wayPointIndex].transform.position-thisTransform.position),rotationSpeed);
			thisTransform.position+=thisTransform.forward*3f*Time.deltaTime;
		}

		else
		{

			thisTransform.LookAt(wayPoints[wayPointIndex].transform.position);
			thisTransform.rotation= Quaternion.Slerp(thisTransform.rotation,Quaternion.LookRotation(wayPoints[wayPointIndex].transform.position-thisTransform.position),rotationSpeed);
			thisTransform.position+=thisTransform.forward*100f*Time.deltaTime;
		}
	}
}
