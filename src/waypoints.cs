/*
 * Each frame turns this object smoothly toward the transform tagged Target and moves it forward at
 * 1.8 plus the dot of the target offset with its facing, so it moves faster when the target lies
 * far ahead.
 */
using UnityEngine;

public class waypoints : MonoBehaviour {
	
	public Transform point;



	void Start () {

		point = GameObject.FindWithTag("Target").transform;
	
	}

	void Update () {
		follow ();
	}

	void follow(){

		Quaternion rotation = Quaternion.LookRotation(point.position - transform.position);
		
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 6);

		Vector3 forward = point.position - transform.position;

		float dot = Vector3.Dot (forward, transform.forward);

		float speed = 1.8f + dot;

		transform.Translate(0, 0, Time.deltaTime * speed); 
		
	}
}
