using UnityEngine;

/// <summary>
/// A light that turns red and green on its own timer, and tells whether a position lies past it,
/// on its forward side.
/// </summary>
public class TrafficLights : MonoBehaviour {

	public bool redON;
	public float redTime = 10f;
	public float greenTime = 10f;
	float timer;

	void Update () {
		timer += Time.deltaTime;
		if (timer >= (redON ? redTime : greenTime))
		{
			redON = !redON;
			timer = 0;
		}
	}

	public bool CheckPlayerPosition(Vector3 position)
	{
		return Vector3.Dot(position - transform.position, transform.forward) > 0;
	}
}
