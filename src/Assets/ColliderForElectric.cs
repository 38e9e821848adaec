/*
 * Fills a charge meter while a collider named "ElectricLeadCollide" stays in this trigger.
 * Entering shows the bar and plays a clip. Each stay step adds 0.5% until 100, and then, once per
 * static flag, awards points, plays effects and shrinks the popup. The percentage and flags are
 * static, so they are shared by all instances and are never reset in this class.
 */
using UnityEngine;
using System.Collections;

public class ColliderForElectric : MonoBehaviour {
	public GameObject ProgessBarForEnergyAndPetrol ;
	public GameObject energyPopUp;
	public TextMesh TextForPetrolAndEnergy;
	public ParticleSystem completeEnergyTask;
	public AudioClip PetrolFillClip;
	public static float fillUpPercent = 22;
	public static bool isPoints = true;
	public static bool isFilledUp = true;
	void OnTriggerEnter(Collider collide1){
		if(collide1.name=="ElectricLeadCollide"){
			
			ProgessBarForEnergyAndPetrol.SetActive(true);
			AudioManager.Instance.PlayOneShotAudio(PetrolFillClip);
		
		}
	
	}
	
	void OnTriggerStay(Collider collid2)
	{
		if(collid2.name=="ElectricLeadCollide")
		{
			// This runs once per physics step while in contact. Starting from 22, it takes 156
			// steps to reach 100, where the increment stops.
			if(fillUpPercent<100)
			fillUpPercent +=0.5f;
			else{
				if(isPoints){
					isPoints=false;
					
					// The integer overload of Random.Range excludes its upper bound, so this adds
					// 5 to 9 points.
					PointsManager.currentCollectPoints +=Random.Range(5,10);
					AudioManager.Instance.PlayParticleSound();
					completeEnergyTask.Play();
				}
				if(isFilledUp){					
					isFilledUp= false;
					StartCoroutine(HideServiceEffect(energyPopUp));
				}
			}
		
			TextForPetrolAndEnergy.text =""+fillUpPercent+"%";
		}
		
	}
	
	void OnTriggerExit(Collider collid3)
	{
		if(collid3.name=="ElectricLeadCollide"){
			ProgessBarForEnergyAndPetrol.SetActive(false);
		
		}
		
	}
	
	
	/// <summary>
	/// Ten 0.7 scalings, 0.1 s apart, leave about 2.8% of the size. After about 1.1 s the object is
	/// hidden and its scale is restored, so it reappears full size.
	/// </summary>
	IEnumerator HideServiceEffect (GameObject go){
	Vector3 scaleTemp = go.transform.localScale;
	for(int i=0;i<10;i++){
	go.transform.localScale = go.transform.localScale*0.7f;
	yield return new WaitForSeconds(0.1f);
	
	}
	yield return new WaitForSeconds(0.1f);
	go.SetActive(false);
	go.transform.localScale = scaleTemp;
	}

}
