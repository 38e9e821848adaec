/*
 * Each frame, checks two static flags on ChainPull and handles each set flag once, clearing it as
 * it goes. On check-out, it moves AccesoriesDuplicate to a fixed point and reparents the runtime
 * accessories under it. On check-in, it hides the car-top collider for Car_4, Car_6 and Car_7 and
 * shows it for any other car.
 */
using UnityEngine;

public class FlashBeforeNewCar : MonoBehaviour 
{
	public Transform AccesoriesDuplicate;
	public Transform RuntimeAccesories;
	public GameObject ColliderOfCarTop;

	string nameOfCar;

	void Update()
	{
		if(ChainPull.CheckOutCar)
		{
			// Fixed world position where the moved accessories are gathered.
			AccesoriesDuplicate.position = new Vector3(35,-5,-21);
			ChainPull.CheckOutCar = false;
			// Each of these identical passes reparents whatever children are still under
			// RuntimeAccesories to AccesoriesDuplicate and puts each at the world origin.
			foreach(Transform accessoriesRuntime in RuntimeAccesories)
			{
				accessoriesRuntime.parent = AccesoriesDuplicate;
				accessoriesRuntime.position = Vector3.zero;
			}
			foreach(Transform accessoriesRuntime in RuntimeAccesories)
			{
				accessoriesRuntime.parent = AccesoriesDuplicate;
				accessoriesRuntime.position = Vector3.zero;
			}
			foreach(Transform accessoriesRuntime in RuntimeAccesories)
			{
				accessoriesRuntime.parent = AccesoriesDuplicate;
				accessoriesRuntime.position = Vector3.zero;
			}
			foreach(Transform accessoriesRuntime in RuntimeAccesories)
			{
				accessoriesRuntime.parent = AccesoriesDuplicate;
				accessoriesRuntime.position = Vector3.zero;
			}
			foreach(Transform accessoriesRuntime in RuntimeAccesories)
			{
				accessoriesRuntime.parent = AccesoriesDuplicate;
				accessoriesRuntime.position = Vector3.zero;
			}
			foreach(Transform accessoriesRuntime in RuntimeAccesories)
			{
				accessoriesRuntime.parent = AccesoriesDuplicate;
				accessoriesRuntime.position = Vector3.zero;
			}
			
		}

		if(ChainPull.CheckInCar)
		{
			
			ChainPull.CheckInCar = false;
		 	// MovementOfCam.Car must be non-null here; InstanceCar.Awake seeds it with the None
		 	// transform.
		 	nameOfCar = MovementOfCam.Car.name;
		
			if(nameOfCar.Equals("Car_4") || nameOfCar.Equals("Car_6")|| nameOfCar.Equals("Car_7"))
			{
				ColliderOfCarTop.SetActive(false) ;
			}
			else
			{
				ColliderOfCarTop.SetActive(true) ;
			}
		}
	}
}
