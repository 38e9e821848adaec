using UnityEngine;
using PRIDALIN;
///For moving tires of the car according position....
///It Uses Physics .Raycast for collider detection...
///Uses Collider For calling script...
///uses InputX PRIDALINAsset(free)
///Animation2D  PRIDALINAsset(free)
///In this script mouse drag functionality is used for all 10 tires...
////As the tyres are being picked  their respectively collider becomes inactive and it transform to down in y axis....

public class DragScriptForTire : MonoBehaviour
{
	
	public Transform[] tiresArr;							// assign all 10 tires.......
	public Camera Cam;										// Camera....
	public PRIDALINAnimationCurve curve;							// Animation curve......
	/// <summary>
	/// Static, so other scripts can read which tire is being dragged.
	/// </summary>
	public static string nameOfDragObj;
	
	Ray ray;												// Ray of physics raycast....
	RaycastHit hit;											// get hit info...
	private string nameOfHitObject;							// get collider name....
	Vector3 movePos;										// Mouse Move Position....
	/// <summary>
	/// trans and isDrag are static, so every instance of this script shares one drag at a time.
	/// </summary>
	public static Transform trans = null;														// store transform.....
	public static bool isDrag;								// Drag functionality.....

	#region SoundVariables
	
	public AudioClip TapClip;
	public AudioClip TireDownClip;
	
	#endregion
	
	void Update()
	{
		if(InputX.GetMouseButtonDown(0) && !isDrag)										// if mouse is down and also drag is false...
		{
			ray = Cam.ScreenPointToRay (InputX.mousePosition);		//gets the object in the ray casted after mouse press....

			if(Physics.Raycast(ray,out hit,50))											// IF phyiscs ray collides with collider...
			{ 
				nameOfHitObject = hit.collider.gameObject.name;								// get the name of hit object collider...
				CheckForDrag();
				
			}
			
		}
		else if(InputX.GetMouseButtonUp(0) )											// IF mouse is up ....
			{
			nameOfHitObject = null;
					if(trans!=null)														// if transform is not null...
					{
						
						// Input and the collider stay off for the 0.5 s drop, so the falling tire
						// cannot be picked again.
						InputX.enabled = false;
						trans.gameObject.GetComponent<BoxCollider>().enabled = false;	// disable box collider....
						// Drops the tire to local y -7 and keeps its x and z.
						Animation2D.DoAnimate(trans, new Vector3(trans.localPosition.x,-7,trans.localPosition.z), Animation2D.AnimationMode.LocalPosition, false, 0.0f, curve, 0.5f);
						CallBackDelay.Instance.WaitAndCall(0.5f, () =>					// delay to set flag false...
							{
								isDrag = false;											// set flag false...
								trans.gameObject.GetComponent<BoxCollider>().enabled = true;	//enable box collider...
								trans.gameObject.SetActive(true);								// keep game object active...
								InputX.enabled = true;										// enabling input so that it does not clash with car movement...
								// trans is cleared only inside the callback, because the callback
								// itself still uses it.
								trans = null;
							});
					}
			}


			if(isDrag)																	// IF drag is true then move accroding to mouse position...
			{
				movePos = InputX.mousePosition;

				// 20 is the depth for ScreenToWorldPoint; z is then fixed at -5 and y raised by 7.
				movePos.z = 20;															// Constant Z-axis ....
				movePos = Cam.ScreenToWorldPoint(movePos);	
				movePos.z = -5;
				movePos.y +=7f;															// increasing y-position as it has to move according....
				trans.localPosition = movePos;											// set it as transform....
				
			}
	}   // Update ends here....

	/// <summary>
	/// Checks for collider name and set the transform that tyres and game object....
	/// Also sets name of drag object as string to be used in TireChangeScript...
	/// </summary>

	private void CheckForDrag()
	{
		// Hit names must match exactly. Tire_1 to Tire_10 map to indexes 0 to 9, so tiresArr needs
		// ten entries. Any other name leaves isDrag false.
		if(nameOfHitObject == "Tire_1")													// set the tyre on collider...
			{
			AudioManager.Instance.PlayOneShotAudio(TapClip);
				trans = tiresArr[0];
				nameOfDragObj = trans.gameObject.name;	
				isDrag = true;
		}
		else if(nameOfHitObject == "Tire_2")
			{
			AudioManager.Instance.PlayOneShotAudio(TapClip);
				trans = tiresArr[1];
				nameOfDragObj = trans.gameObject.name;	
				isDrag = true;
			}
		else if(nameOfHitObject == "Tire_3")
			{
			AudioManager.Instance.PlayOneShotAudio(TapClip);
				trans = tiresArr[2];
				nameOfDragObj = trans.gameObject.name;	
				isDrag = true;
			}
		else if(nameOfHitObject == "Tire_4")
			{
			AudioManager.Instance.PlayOneShotAudio(TapClip);
				trans = tiresArr[3];
				nameOfDragObj = trans.gameObject.name;	
				isDrag = true;
			}
		else if(nameOfHitObject == "Tire_5")
		{
			AudioManager.Instance.PlayOneShotAudio(TapClip);
			trans = tiresArr[4];
			nameOfDragObj = trans.gameObject.name;	
			isDrag = true;
		}
		else if(nameOfHitObject == "Tire_6")
		{
			AudioManager.Instance.PlayOneShotAudio(TapClip);
			trans = tiresArr[5];
			nameOfDragObj = trans.gameObject.name;	
			isDrag = true;
		}
		else if(nameOfHitObject == "Tire_7")
		{
			AudioManager.Instance.PlayOneShotAudio(TapClip);
			trans = tiresArr[6];
			nameOfDragObj = trans.gameObject.name;	
			isDrag = true;
		}
		else if(nameOfHitObject == "Tire_8")
		{
			AudioManager.Instance.PlayOneShotAudio(TapClip);
			trans = tiresArr[7];
			nameOfDragObj = trans.gameObject.name;	
			isDrag = true;
		}
		else if(nameOfHitObject == "Tire_9")
		{
			AudioManager.Instance.PlayOneShotAudio(TapClip);
			trans = tiresArr[8];
			nameOfDragObj = trans.gameObject.name;	
			isDrag = true;
		}
		else if(nameOfHitObject == "Tire_10")
		{
			AudioManager.Instance.PlayOneShotAudio(TapClip);
			trans = tiresArr[9];
			nameOfDragObj = trans.gameObject.name;	
			isDrag = true;
		}
	}
}	/// Script ends here....
