/*
 * Turns this object each frame toward one of two targets, chosen by the saved DestCount value.
 */
using UnityEngine;

public class ArrowDirection : MonoBehaviour {

	public Transform target1,target2;
	public float rotationSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			// Any other DestCount, including 0 for an unset key, leaves the rotation as it is.
			if(PlayerPrefs.GetInt("DestCount") == 1)
			{
				transform.rotation=Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target1.position - transform.position), rotationSpeed * Time.deltaTime);
			}
			if(PlayerPrefs.GetInt("DestCount") == 2)
			{
	            transform.rotation=Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target2.position - transform.position), rotationSpeed * Time.deltaTime);
			}
	}
}
