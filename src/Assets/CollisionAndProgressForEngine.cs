/*
 * Handles engine servicing. While this trigger touches a tank collider and DragScript's dragged
 * item matches it, that fluid's static percentage rises, and its bar and text show. On first
 * passing 100 it plays effects, awards 3 to 6 points and shrinks a service popup. The battery
 * branch differs: it returns the dragged item, blocks dragging, shows one of three bar strings,
 * and wraps past 100 to 1. Any exit stops the sound and hides all bars.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class CollisionAndProgressForEngine : MonoBehaviour {
public GameObject batteryProgress;
public GameObject waterProgress;
public GameObject oilProgress;
public GameObject petrolProgress;
public TextMesh percentOfBatteryText;
public TextMesh percentOfWaterText;
public TextMesh percentOfOilText;
public TextMesh percentOfPetrolText;

public static float waterPercent;
public static float oilPercent;
public static float petrolPercent;
public static float batteryPercent;
public static bool isFilledUpOil = true;
public static bool isFilledUpPetrol = true;
public static bool isFilledUpWater = true;
public PRIDALINAnimationCurve curve;
public ParticleSystem particleForTaskComplete;
public ParticleSystem oilCompleteParticle;
public ParticleSystem waterCompleteParticle;
public ParticleSystem petrolCompleteParticle;
public GameObject[] serviceOfEngine;
public ParticleSystem waterTaskCompParticlce;
public ParticleSystem oilTaskCompParticle;
public ParticleSystem petrolTaskCompParticle;
public AudioClip fillerClip;
public AudioClip batteryClip;

	void Start () {
		// The integer range gives 20 to 29. All four meters start at the same value.
		float startPercent = Random.Range(20,30);
		batteryPercent = startPercent;
		petrolPercent = startPercent;
		oilPercent = startPercent;
		waterPercent = startPercent;
		batteryProgress.SetActive(false);
		waterProgress.SetActive(false);
		oilProgress.SetActive(false);
		petrolProgress.SetActive(false);
	}
	/// <summary>
	/// Static, so it is shared by every instance. Only resetAllProgressBar re-arms it.
	/// </summary>
	static bool isOneTimePopup =true;
	void OnTriggerStay(Collider collid){
		if(collid.name =="fuelTankCollide"&&DragScript.nameOfDragObj=="petrol1"){
			AudioManager.Instance.UpdateSound(fillerClip);
			petrolProgress.SetActive(true);
			// The value is incremented before the check, so the text last reads 100%. The value
			// keeps rising afterward, and the fluid's complete particle is played again on every
			// later stay step.
			petrolPercent +=0.5F;
			if(petrolPercent<=100){
				percentOfPetrolText.text =""+petrolPercent+"%";
			}
			else{
				if(isFilledUpPetrol){			
				isFilledUpPetrol = false;
				petrolTaskCompParticle.Play();
				AudioManager.Instance.PlayParticleSound();
				// serviceOfEngine uses indices 4 petrol, 2 water, 3 oil and 0 battery, so it needs
				// at least five entries.
				StartCoroutine(effectOfPopupInHide(serviceOfEngine[4].transform));
				PointsManager.currentCollectPoints +=Random.Range(3,7);
				}
				petrolCompleteParticle.Play();
				
				
			}
		}
		else if(collid.name=="waterTankCollide"&&DragScript.nameOfDragObj=="water_can1"){
			AudioManager.Instance.UpdateSound(fillerClip);
			waterProgress.SetActive(true);
			waterPercent +=0.5F;
			if(waterPercent<=100){
				percentOfWaterText.text =""+waterPercent+"%";
			}
			else{
				if(isFilledUpWater){
				
				isFilledUpWater = false;
				waterTaskCompParticlce.Play();
				AudioManager.Instance.PlayParticleSound();
				StartCoroutine(effectOfPopupInHide(serviceOfEngine[2].transform));
				PointsManager.currentCollectPoints +=Random.Range(3,7);
				}
				waterCompleteParticle.Play();
				
			}
		}
		else if(collid.name=="oilTankCollide"&&DragScript.nameOfDragObj=="oil_can1"){
			AudioManager.Instance.UpdateSound(fillerClip);
			oilProgress.SetActive(true);
			oilPercent +=0.5F;
			if(oilPercent<=100){
				percentOfOilText.text =""+oilPercent+"%";
			}
			else{
				if(isFilledUpOil){
				
				isFilledUpOil = false;
				oilTaskCompParticle.Play();
				AudioManager.Instance.PlayParticleSound();
				StartCoroutine(effectOfPopupInHide(serviceOfEngine[3].transform));
				PointsManager.currentCollectPoints +=Random.Range(3,7);
				}
				oilCompleteParticle.Play();
				
			}
		}
		else if(collid.name=="batteryCollide"&&DragScript.nameOfDragObj=="battery_charger1"){
			
			AudioManager.Instance.UpdateSound(batteryClip);
			batteryProgress.SetActive(true);
			batteryPercent +=1.5F;	
			
			if(isOneTimePopup){
			isOneTimePopup=false;
			StartCoroutine(effectOfPopupInHide(serviceOfEngine[0].transform));	
			PointsManager.currentCollectPoints +=Random.Range(3,7);
			}
			// Drops the charger by ending the drag, moving DragScript.trans to a fixed point and
			// setting noDragableWhenHit.
			DragScript.isDrag = false;
			DragScript.trans.position = new  Vector3 (30.56f,3.25f,.5f);
			DragScript.noDragableWhenHit = true;
			if(batteryPercent<=100){
				// Up to 33 shows three bars, above 33 up to 66 shows six, and above 66 shows
				// eight. For example, a start of 25 plus 1.5 gives 26.5, which shows "|||".
				if(batteryPercent>33f && batteryPercent<=66){
					percentOfBatteryText.text ="||||||";
				}else if(batteryPercent>66){
					percentOfBatteryText.text ="||||||||";
				}else{
					percentOfBatteryText.text ="|||";
				}
				
				
				
			}	
			else{
				batteryPercent = 1;
			}
		}
	
	}
	void OnTriggerExit(Collider collid) {
		
		AudioManager.Instance.StopUpdateSound();
		batteryProgress.SetActive(false);
		waterProgress.SetActive(false);
		oilProgress.SetActive(false);
		petrolProgress.SetActive(false);
	}
	
	
	/// <summary>
	/// Restores the meters to 1 and re-arms the battery popup. It does not restore the three
	/// isFilledUp flags.
	/// </summary>
	public static void resetAllProgressBar(){
		batteryPercent = 1;
		petrolPercent = 1;
		oilPercent = 1;
		waterPercent = 1;
		isOneTimePopup = true;
	}
	
	
	/// <summary>
	/// Takes 0.1 off x and y ten times, 0.05 s apart, and forces z to 1. It then hides the object
	/// and restores the saved scale.
	/// </summary>
	IEnumerator effectOfPopupInHide(Transform trans){
		Vector3 scale = trans.localScale;
		for(int i=0;i<10;i++){
		trans.localScale = new Vector3(trans.localScale.x-0.1f,trans.localScale.y-0.1f,1);
		yield return new WaitForSeconds(0.05f);
		
		}
		trans.gameObject.SetActive(false);
		trans.localScale = scale;
	}
}
