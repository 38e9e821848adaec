/*
 * Keeps the first instance and seeds MovementOfCam.Car with None.
 */
using UnityEngine;

public class InstanceCar : MonoBehaviour {
	
	public static InstanceCar Instance;
	public Transform None;
	
	void Awake()
	{
		if(Instance == null)
		{
			Instance = this;
			MovementOfCam.Car = None;
		}
	}
	
}
