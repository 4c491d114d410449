using UnityEngine;

/// <summary>
/// One per level: once the soldiers have boarded, startTruck hands that level's truck to physics,
/// as StopAndStartCar.StartCar does for the traffic cars.
/// </summary>
public class ArmySettingInTruck : MonoBehaviour
{
	public GameObject truck;

	public void startTruck ()
	{
		truck.GetComponent<Rigidbody> ().isKinematic = false;
	}
}
