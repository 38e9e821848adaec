using UnityEngine;
using PRIDALIN;

/// <summary>
/// Drags either the fuel pipe ("clach") or the lead ("electricPin"). While one is held, its real
/// object is swapped for a fake and an Up object, and on release it is animated back to its pickup.
/// </summary>
public class DragScriptForPetrolEnergy : MonoBehaviour
{
	public PRIDALINAnimationCurve curve;
	public Transform petrolPickup;					//get location of Petrol pickup...
	public Transform electricPickup;					//get location of Lead pickup...
	public Transform  LeadBaseRotateWhenPickUp;		//get pickup position on collider...
	public Camera Cam;
	Vector3 movePos;								//get mouse movement position...
	Vector3 pickUpPosForPetrol;						//Pick Location of Fuel pipe...
	Vector3 pickUpPosForElectric;					//Pick Location of Lead...
	Transform trans;
	Ray ray;
	RaycastHit hit;
	private string nameOfHitObject;
	private bool isDrag;
	private string nameOfMaterial;

	public GameObject realPipe;
	public GameObject fakePipe;

	public GameObject realWire;
	public GameObject faleWire;

	public GameObject UpPipe;
	public GameObject UpWire;

	public AudioClip TapClip;
	private float lerping = 15;
	///Assign the location of fuel pipe and Lead Pickup at the start...

	void Start () 
	{
		// Pickup local positions are captured once here, and every release animates back to these
		// values.
		pickUpPosForPetrol = petrolPickup.localPosition;
		pickUpPosForElectric = electricPickup.localPosition;
	}

	///If mouse is down then it checks which wire is picked and rotates it accordingly...
	///If true then it moves the pipe wire according to mouse movement....
	///Also when both wires are correctly assigned In respective pickup then it switch to fake Energy Wires...
	///Moving of pipe and wire is done by two different booleans controlled by checking the material name... 

	void Update ()
	{
		// The !isDrag check keeps a second press from grabbing another object while one is held.
		if(InputX.GetMouseButtonDown(0) && !isDrag) 
		{
			///Checks for material name and stores in string...
				nameOfMaterial =  LeadBaseRotateWhenPickUp.gameObject.GetComponent<Renderer> ().material.name; 
				ray = Cam.ScreenPointToRay (InputX.mousePosition);		//gets the object in the ray casted after mouse press....

			// Only colliders within 50 units of the camera can be picked.
			if(Physics.Raycast(ray,out hit,50))							//Physics ray Cast up to a distance of 50....
			{
				nameOfHitObject = hit.collider.gameObject.name;				//get name Of the collide object...

				if( nameOfHitObject == "clach")								//if name is clach that means it's a Pipe....
				{
					realPipe.SetActive(false);
					fakePipe.SetActive(true);
					UpPipe.SetActive(true);
					AudioManager.Instance.PlayOneShotAudio(TapClip);
					isDrag = true;													// make pipe drageble...
					trans= hit.collider.transform;
					// This 90 degree turn is undone by the -90 turn on release, so the two must
					// stay paired.
					trans.Rotate(0f,90f,0f);										// rotate pipe 90 degree..
				}
				else if( nameOfHitObject == "electricPin")							// if name is electricPin then it is a lead wire....
					{
					realWire.SetActive(false);
					faleWire.SetActive(true);
					UpWire.SetActive(true);
						AudioManager.Instance.PlayOneShotAudio(TapClip);
					isDrag = true;
					trans= hit.collider.transform;
					}
			}

			// Both leads share the held rotation (355,160,-90). On release they go back to
			// (355,5,-90).
			if(nameOfMaterial == "ElectricLead (Instance)" && nameOfHitObject == "electricPin")								// if name of material does not matches with pick object then do not rotate...
				{	
					LeadBaseRotateWhenPickUp.rotation = Quaternion.Euler(  355f ,  160 , -90)  ;		// Rotate ElecrticLead....
				}
			else if(nameOfMaterial == "PetrolLead (Instance)" && nameOfHitObject == "clach")												// if name is matches with pick object then  rotate...
				{
					 LeadBaseRotateWhenPickUp.rotation = Quaternion.Euler(  355f, 160 , -90)  ;		// Rotate PetrolLead....
				}
				
		}

		else if(InputX.GetMouseButtonUp(0) && isDrag)														//if mouse key is up
		{
			// Input stays off for 0.5 s, the same length as the return animation. The callback
			// turns it back on and restores all real, fake and Up objects whichever one was
			// dragged.
			InputX.enabled = false;
			if(trans!=null)
			{
				CallBackDelay.Instance.WaitAndCall(0.5f, () =>
				{
					InputX.enabled = true;
					realPipe.SetActive(true);
					realWire.SetActive(true);
					fakePipe.SetActive(false);
					faleWire.SetActive(false);
					UpWire.SetActive(false);
					UpPipe.SetActive(false);

				});


				if( nameOfHitObject == "clach")				//IF pick object name == Clach then move it back to the petrol pickup...
					{
						trans.Rotate(0f , -90 , 0f );
						Animation2D.DoAnimate(trans, pickUpPosForPetrol, Animation2D.AnimationMode.LocalPosition, false, 0.0f, curve, 0.5f);
					}
				else   															//IF pick object name != Clach then move it back to the lead pickup...
				{
					Animation2D.DoAnimate(trans, pickUpPosForElectric, Animation2D.AnimationMode.LocalPosition, false, 0.0f, curve, 0.5f);
				}

				isDrag = false;
					// Resetting to 15 makes the next drag start its z easing from the beginning.
					lerping = 15;
			}


			if(nameOfMaterial == "ElectricLead (Instance)" && nameOfHitObject == "electricPin")
				{
					LeadBaseRotateWhenPickUp.rotation = Quaternion.Euler(355f ,  5f , -90)  ;		// Rotate ElecrticLead with default setting....
					nameOfHitObject = null;
				}
			else if(nameOfMaterial == "PetrolLead (Instance)" && nameOfHitObject == "clach")
				{
					LeadBaseRotateWhenPickUp.rotation = Quaternion.Euler(355f,  5f , -90)  ;		// Rotate PetrolLead with default setting....
					nameOfHitObject = null;
				}

		}
		if(isDrag)																		// if it is drageable then only change the object position according to mouse...
		{
			movePos = InputX.mousePosition;
			// 20 is only the depth used for ScreenToWorldPoint; the world z is replaced by lerping
			// just below.
			movePos.z = 20;																// forward move...
			movePos = Cam.ScreenToWorldPoint(movePos);
			movePos.z = lerping;															// z-axis eases from 15 towards 12...
				movePos.y +=2f;
			// Steps 0.2 per frame while above 12, so from 15 it takes about 15 frames. Float steps
			// may leave it just under 12.
			if(lerping >12)
			{
				lerping-=0.2f;
			}

			// For the pipe the +2 above and the -2 here cancel, so it has no net y offset. The
			// lead gets a +2 x offset instead.
			if(nameOfHitObject == "clach")												// limits for  moving  wires...
				{
					movePos.y -=2;
				}
			if(nameOfHitObject == "electricPin")
				{
					movePos.x +=2;
				}
			// The lead's y ends up in [1,5] and the pipe's in [0,5].
			if(movePos.y<1 && nameOfHitObject == "electricPin")
			{
				movePos.y = 1;
			}
			else if(movePos.y< 0)
			{
				movePos.y = 0;
			}
			else if(movePos.y>5)
			{
				movePos.y = 5;
			}

			// x is clamped to [-107,-96] whichever object is dragged.
			if (movePos.x > -96)
			{
				movePos.x = -96;
			}
			else if (movePos.x < -107)
			{
				movePos.x = -107;
			}
			trans.position = movePos;													// set transform position as movePos.....
			}
	}																					//Update ends here...   

}																						// script ends here...
