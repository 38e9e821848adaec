/*
 * Moves the camera and car between service rooms when one of their popups is tapped, or switches
 * to the engine camera when the engine popup is tapped. Each mouse press casts a ray from the main
 * camera, and the hit object's name selects room 1 to 4. CalculateSpeed turns the gap between
 * MovementOfCam.currentRoom and the target into a travel value and records the new current room.
 * CarRunAnimate then blocks input and every room's interaction script, animates both camera and
 * car to roomsPosition[roomNo], and after that same value re-enables input plus only the target
 * room's scripts. WheelRotation spins the wheels and ScalingOfButton pulses the tapped object
 * during the move.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class ServiceHandler : MonoBehaviour
{
	public Transform[] roomsPosition ;
	public PRIDALINAnimationCurve curve;
	public Camera cameraForEngine;
	public Camera cameraForUI;
	public DragScriptForMainCamera accessoriesSricpt1;
	public TireChangeScript tireScript1;
	public DragScriptForTire tireScript2;
	public DragScriptForPetrolEnergy petrolEnergyScript ;
	public CarWashing carwashScript1;
	public CarWashCompletion carwashScript2;
	public CircularScroll accessoriesCircularScript;
	public CircularScrollTire tireCircularScript;
	public GameObject setActiveFalseMainScreenButton;
	public GameObject carRacingButton;

	/// <summary>
	/// Static target room, written by each popup branch before CarRunAnimate reads it. Only indices
	/// 1 to 4 of roomsPosition are read here.
	/// </summary>
	public static int roomNo;
	Transform trans;
	string nameOfHitObject;
	float carX,roomX ;
	Ray ray ;       
	RaycastHit hit;
	public GameObject ambulanceLight;
	public AudioClip ButtonClip;
	public AudioClip CarShot;
	public AudioClip AmbulanceSoundClip;
	void Update()
	{
		if (InputX.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(InputX.mousePosition);
			// The ray reaches at most 50 units, and a miss does nothing. The hit transform is kept
			// because ScalingOfButton pulses it later.
			if (Physics.Raycast(ray,out hit, 50))
			{
				nameOfHitObject=hit.collider.gameObject.name;
				trans=hit.collider.gameObject.transform;
				CheckForMoveTowardRoom();
			}
		}
	}
	void CheckForMoveTowardRoom()
	{

		////////////////////////ENERGY/////////////////////////////
		if(nameOfHitObject=="energyPopup"||nameOfHitObject=="petrolPopup")
		{
			// Every room branch sets roomNo first, because CarRunAnimate and its delayed callback
			// use it to pick the target position and the scripts to re-enable.
			roomNo=1;
			CalculateSpeed(1);
			CarRunAnimate();
			if(nameOfHitObject=="petrolPopup")
				AudioManager.Instance.VocalClip(16);
			else
				AudioManager.Instance.VocalClip(17);
		}
		/////////////////////////CARWASH/////////////////////////////
		else if(nameOfHitObject=="carwashPopup")
		{
			roomNo=4;
			CalculateSpeed(4);
			CarRunAnimate();
			AudioManager.Instance.VocalClip(1);
		}
		//////////////////////////TIRE////////////////////////////
		else if(nameOfHitObject=="tiresServicePopup")
		{
			roomNo=2;
			CalculateSpeed(2);
			CarRunAnimate();
			AudioManager.Instance.stopVocal();
			AudioManager.Instance.VocalClip(6);
		}
		/////////////////////////ACCESSORIES///////////////////////////
		else if(nameOfHitObject=="carspoiler2"||nameOfHitObject=="carspoiler1"||nameOfHitObject=="fanstockPopup"||nameOfHitObject=="dishPopup"||nameOfHitObject=="lightPopup"||nameOfHitObject=="slightPopup"||nameOfHitObject=="carhornPopup")
		{
			roomNo=3;
			CalculateSpeed(3);
			CarRunAnimate();
			AudioManager.Instance.VocalClip(3);
		}
		/////////////////////////ENGINE///////////////////////////
		else if(nameOfHitObject=="enginePopup")
		{
			// Input stays off for the 1 second delay while the button pulses. The callback turns
			// input back on, hides the main camera and both buttons, and shows the engine camera.
			InputX.enabled=false;
			StartCoroutine(ScalingOfButton());
			CallBackDelay.Instance.WaitAndCall(1.0f,()=>
			                                   {
				AudioManager.Instance.VocalClip(0);
				InputX.enabled=true;
				Camera.main.gameObject.SetActive(false);
				cameraForEngine.gameObject.SetActive(true);
				setActiveFalseMainScreenButton.SetActive(false);
				carRacingButton.SetActive(false);
			}
			                                   );
		}
	}
	/// <summary>
	/// Travel value is the absolute room gap, capped: 1 or 2 stay as is, 3 or 4 become 2, and 5
	/// becomes 3. For example, moving from room 4 to room 1 gives a gap of 3, so speed is 2. Moving
	/// to the current room gives 0.
	/// </summary>
	void CalculateSpeed(int i)
	{
		if(MovementOfCam.currentRoom < i)
		{
			MovementOfCam.speed=i-MovementOfCam.currentRoom;
				}
		else
				{
			MovementOfCam.speed=MovementOfCam.currentRoom-i;
			
		}
		if(MovementOfCam.speed==4 || MovementOfCam.speed==3)
		{
			MovementOfCam.speed=2;
		}
		else if(MovementOfCam.speed==5)
		{
			MovementOfCam.speed=3;
		}
		MovementOfCam.currentRoom=i;
	}
	void CarRunAnimate()
	{
		// Every room's drag and scroll scripts are switched off so that none reacts during the
		// move. The callback below restores only the target room's set.
		InputX.enabled=false;
		accessoriesSricpt1.enabled=false;
		tireScript1.enabled=false;
		tireScript2.enabled=false;
		petrolEnergyScript.enabled=false;
		carwashScript1.enabled=false;
		carwashScript2.enabled=false;
		tireCircularScript.enabled=false;
		accessoriesCircularScript.enabled=false;
		
		Animation2D.DoAnimate(Camera.main.transform,roomsPosition[roomNo].position ,
		                      Animation2D.AnimationMode.Position, false, 0, curve,MovementOfCam.speed, Vector3.one);
		Animation2D.DoAnimate(MovementOfCam.Car,new Vector3(roomsPosition[roomNo].position.x,MovementOfCam.Car.position.y,MovementOfCam.Car.position.z) ,
		                      Animation2D.AnimationMode.Position, false, 0, curve, MovementOfCam.speed, Vector3.one);
		// The delay uses the same speed value that is passed to both animations.
		CallBackDelay.Instance.WaitAndCall(MovementOfCam.speed,()=>{
			InputX.enabled=true;
			if(roomNo==1)
			{
				
				petrolEnergyScript.enabled=true;
						}
			else if(roomNo==2)
						{
				tireScript1.enabled=true;
				tireScript2.enabled=true;
				tireCircularScript.enabled=true;
					}
			else if(roomNo==3)
				{
				accessoriesSricpt1.enabled=true;
				accessoriesCircularScript.enabled=true;
			}
			else if(roomNo==4)
			{
				carwashScript1.enabled=true;
				carwashScript2.enabled=true;
			}
		});
		
		// Travel direction comes from the car's x compared with the target's x. When the two are
		// equal, WheelRotation runs neither branch and spins nothing.
		carX=MovementOfCam.Car.position.x;
		roomX=roomsPosition[roomNo].position.x;
		StartCoroutine(WheelRotation());
	}
	IEnumerator WheelRotation()
	{
		if(carX<roomX)
		{
			if(ambulanceLight.activeSelf == true)
			{
				AudioManager.Instance.UpdateSound(AmbulanceSoundClip);
			}
			
			StartCoroutine(ScalingOfButton());
			// Example: speed 2 gives 72 steps of 25 degrees, which is 1800 degrees or five turns.
			// Each wait lasts at least one frame, so the spin time depends on frame rate.
			for(int i=0;i<36 * MovementOfCam.speed;i++)
			{
				MovementOfCam.Car.GetChild(3).Rotate(0,0,-25);
				MovementOfCam.Car.GetChild(4).Rotate(0,0,-25);
				yield return new WaitForSeconds(0.002f);
			}
			AudioManager.Instance.StopUpdateSound();
		}
		else if(carX>roomX)
		{
			if(ambulanceLight.activeSelf == true)
			{
				AudioManager.Instance.UpdateSound(AmbulanceSoundClip);
			}
			
			StartCoroutine(ScalingOfButton());
			for(int i=0;i<36 * MovementOfCam.speed;i++)
			{
				MovementOfCam.Car.GetChild(3).Rotate(0,0,25);
				MovementOfCam.Car.GetChild(4).Rotate(0,0,25);
				yield return new WaitForSeconds(0.002f);
			}
			AudioManager.Instance.StopUpdateSound();
		}
	}
	IEnumerator ScalingOfButton()
	{
		AudioManager.Instance.PlayOneShotAudio(ButtonClip);
		AudioManager.Instance.PlayOneShotAudio(CarShot);
		// The object shrinks to half size, then grows by 2.5 to 1.25 times the original, and is
		// finally reset to the saved scale.
		Vector3 tempScale=trans.localScale;
		trans.localScale*=0.5f;
		yield return new WaitForSeconds(0.05f);
		trans.localScale*=2.5f;
		yield return new WaitForSeconds(0.1f);
		trans.localScale=tempScale;
		
	}
}
