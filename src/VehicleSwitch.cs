using UnityEngine;

/// <summary>
/// Hands the player from one vehicle to the other: the one left loses its controls, buttons,
/// engine sound and cameras, and the one taken gets them.
/// </summary>
public class VehicleSwitch : MonoBehaviour {

	public GameObject Truck;
	public GameObject Excavator;

	public void SwitchToTruck()
	{
		HandOver(Excavator, Truck);
	}

	public void SwitchFromTruck()
	{
		HandOver(Truck, Excavator);
	}

	void HandOver(GameObject left, GameObject taken)
	{
		CanControlScript leftControls = left.GetComponent<CanControlScript>();
		leftControls.DestoryButtons();
		leftControls.StopEngineSound();
		leftControls.enabled = false;
		left.transform.FindChild("CameraPositions").gameObject.SetActive(false);

		CanControlScript takenControls = taken.GetComponent<CanControlScript>();
		takenControls.enabled = true;
		takenControls.EnableButtons();
		taken.transform.FindChild("CameraPositions").gameObject.SetActive(true);
		takenControls.ResumeEngineSound();
	}
}
