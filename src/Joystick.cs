using UnityEngine;

/// <summary>
/// The on-screen stick on a GUITexture pad: a touch that begins on the pad drives position from -1
/// to 1 on each axis by its offset from the pad's centre, and position goes back to zero when that
/// finger lifts.
/// </summary>
public class Joystick : MonoBehaviour {

	public Vector2 position;
	GUITexture pad;
	int fingerId = -1;

	void Start () {
		pad = GetComponent<GUITexture>();
	}

	void Update () {
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began && fingerId == -1 && pad.HitTest(touch.position))
				fingerId = touch.fingerId;
			if (touch.fingerId != fingerId)
				continue;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				fingerId = -1;
				position = Vector2.zero;
			}
			else
			{
				Rect r = pad.pixelInset;
				position = new Vector2(Mathf.Clamp((touch.position.x - r.center.x) / (r.width / 2), -1, 1),
				                       Mathf.Clamp((touch.position.y - r.center.y) / (r.height / 2), -1, 1));
			}
		}
	}
}
