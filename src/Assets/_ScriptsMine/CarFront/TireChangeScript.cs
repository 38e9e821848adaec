/*
 * Fits a new tire to the car when a dragged tire reaches a wheel collider. Each frame, while the
 * static flag oneTime is true, it reads CollisionScript.nameOfCollider and
 * DragScriptForTire.nameOfDragObj. When a tire named Tire1 to Tire10 meets wheel2Collider or
 * wheel1Collider, it stops the drag and swaps that wheel's mesh for the chosen one. It then hides
 * the popup and the dragged tire, plays that wheel's particles and sounds, and clears oneTime so
 * the change happens once. Points are added only while isPoints is true.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;
public class TireChangeScript : MonoBehaviour {

	/// <summary>
	/// Static guard that lets only one tire be fitted. Nothing in this class sets it back to true.
	/// </summary>
	public static  bool oneTime=true;
	/// <summary>
	/// Meshes, not materials. TireN uses index N-1, so ten entries are read.
	/// </summary>
	public Mesh[] tiresMat;
	public ParticleSystem paricleTire1;
	public ParticleSystem particleTire2;
	/// <summary>
	/// Static flag, so points are granted once across all fits. Nothing here resets it.
	/// </summary>
	public static bool isPoints=true;
	public GameObject tirePopUpForActiveFalse;
	public AudioClip TireTapClip;
	void Update () 
	{
		
		if(oneTime)
		{
			if(CollisionScript.nameOfCollider=="wheel2Collider")
			{
				// Only the names Tire1 to Tire10 count. Any other dragged object touching the
				// wheel is ignored, and oneTime stays true.
				if(DragScriptForTire.nameOfDragObj=="Tire1"||DragScriptForTire.nameOfDragObj=="Tire2"||DragScriptForTire.nameOfDragObj=="Tire3"||DragScriptForTire.nameOfDragObj=="Tire4"||DragScriptForTire.nameOfDragObj=="Tire5"||DragScriptForTire.nameOfDragObj=="Tire6"||
				   DragScriptForTire.nameOfDragObj=="Tire7"||DragScriptForTire.nameOfDragObj=="Tire8"||DragScriptForTire.nameOfDragObj=="Tire9"||DragScriptForTire.nameOfDragObj=="Tire10")
				{
					DragScriptForTire.isDrag=false;
					AudioManager.Instance.PlayAppriciationVocal();
					AudioManager.Instance.PlayOneShotAudio(TireTapClip);
					// wheel2Collider maps to car child 4, whose child 1 holds the mesh. Children 3
					// and 4 are the same objects ServiceHandler spins while driving.
					if(DragScriptForTire.nameOfDragObj=="Tire1")
					{
						MovementOfCam.Car.GetChild(4).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[0];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire2")
					{
						MovementOfCam.Car.GetChild(4).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[1];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire3")
					{
						MovementOfCam.Car.GetChild(4).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[2];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire4")
					{
						MovementOfCam.Car.GetChild(4).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[3];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire5")
					{
						MovementOfCam.Car.GetChild(4).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[4];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire6")
					{
						MovementOfCam.Car.GetChild(4).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[5];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire7")
					{
						MovementOfCam.Car.GetChild(4).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[6];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire8")
					{
						MovementOfCam.Car.GetChild(4).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[7];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire9")
					{
						MovementOfCam.Car.GetChild(4).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[8];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire10")
					{
						MovementOfCam.Car.GetChild(4).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[9];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					// The dragged tire is hidden after its mesh is copied onto the wheel, so the
					// tire looks as if it moved onto the car.
					DragScriptForTire.trans.gameObject.SetActive(false);
					paricleTire1.Play();
					AudioManager.Instance.PlayParticleSound();
					// Clearing oneTime stops later frames from running this branch again while the
					// collider and drag names still match.
					oneTime=false;
					if(isPoints)
					{
						isPoints=false;
						// The int overload of Random.Range excludes its upper bound, so this adds
						// 5 to 9 points.
						PointsManager.currentCollectPoints+=Random.Range(5,10);
					}
				}
			}
			else if(CollisionScript.nameOfCollider=="wheel1Collider")
			{
				// Mirrors the wheel2Collider branch for car child 3, but plays particleTire2
				// instead of paricleTire1.
				if(DragScriptForTire.nameOfDragObj=="Tire1"||DragScriptForTire.nameOfDragObj=="Tire2"||DragScriptForTire.nameOfDragObj=="Tire3"||DragScriptForTire.nameOfDragObj=="Tire4"||DragScriptForTire.nameOfDragObj=="Tire5"||DragScriptForTire.nameOfDragObj=="Tire6"||
				   DragScriptForTire.nameOfDragObj=="Tire7"||DragScriptForTire.nameOfDragObj=="Tire8"||DragScriptForTire.nameOfDragObj=="Tire9"||DragScriptForTire.nameOfDragObj=="Tire10")
				{
					
					DragScriptForTire.isDrag=false;
					AudioManager.Instance.PlayAppriciationVocal();
					AudioManager.Instance.PlayOneShotAudio(TireTapClip);
					if(DragScriptForTire.nameOfDragObj=="Tire1")
					{
						MovementOfCam.Car.GetChild(3).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[0];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire2")
					{
						MovementOfCam.Car.GetChild(3).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[1];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire3")
					{
						MovementOfCam.Car.GetChild(3).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[2];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire4")
					{
						MovementOfCam.Car.GetChild(3).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[3];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire5")
					{
						MovementOfCam.Car.GetChild(3).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[4];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire6")
					{
						MovementOfCam.Car.GetChild(3).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[5];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire7")
					{
						MovementOfCam.Car.GetChild(3).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[6];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire8")
					{
						MovementOfCam.Car.GetChild(3).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[7];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire9")
					{
						MovementOfCam.Car.GetChild(3).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[8];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					else if(DragScriptForTire.nameOfDragObj=="Tire10")
					{
						MovementOfCam.Car.GetChild(3).GetChild(1).gameObject.GetComponent<MeshFilter>().mesh=tiresMat[9];
						StartCoroutine(HideServiceEffect(tirePopUpForActiveFalse));
					}
					DragScriptForTire.trans.gameObject.SetActive(false);
					oneTime=false;
					particleTire2.Play();
					AudioManager.Instance.PlayParticleSound();
					if(isPoints)
					{
						
						isPoints=false;
						PointsManager.currentCollectPoints+=Random.Range(5,10);
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Shrinks the object by 0.7 ten times, 0.1 seconds apart, to about 0.028 of its size over
	/// roughly one second. After one more pause it deactivates the object.
	/// </summary>
	IEnumerator HideServiceEffect(GameObject go)
	{
		
		Vector3 scaleTemp=go.transform.localScale;
		for(int i=0;i<10;i++)
		{
			go.transform.localScale*=0.7f;
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.1f);
		go.SetActive(false);
		// The scale is restored only after deactivation, so the reset is never visible and the
		// object reappears at full size.
		go.transform.localScale=scaleTemp;
	}
}
