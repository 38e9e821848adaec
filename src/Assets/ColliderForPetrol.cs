/*
 * Mirrors the electric filler for a collider named "PetrolLeadCollide". It differs in the audio:
 * the fill clip plays on entry only while below 100, and it is stopped when full and on exit. The
 * fill clip is also stopped on every stay step at 100, not only the first. Completion awards 5 to
 * 9 points once, plays a vocal clip and particles, and shrinks the petrol popup once. All progress
 * state is static and shared.
 */
using UnityEngine;
using System.Collections;

public class ColliderForPetrol : MonoBehaviour {
	public GameObject ProgessBarForEnergyAndPetrol ;
	public GameObject petrolPopUp;
	public TextMesh TextForPetrolAndEnergy;
	public ParticleSystem particlePetrolEnergyTaskComp;
	public AudioClip PetrolFillClip;
	public static float fillUpPercent = 22;
	public static bool isPoints = true;
	public static bool isFilledUp = true;
	void OnTriggerEnter(Collider collide1){
		if(collide1.name=="PetrolLeadCollide"){
			
			ProgessBarForEnergyAndPetrol.SetActive(true);
		
			// A refill attempt after reaching 100 shows the bar silently.
			if(fillUpPercent<100)
			AudioManager.Instance.PlayOneShotAudio(PetrolFillClip);
		
		}
	
	}
	
	void OnTriggerStay(Collider collid2)
	{
		if(collid2.name=="PetrolLeadCollide")
		{
			if(fillUpPercent<100)
			fillUpPercent +=0.5f;
			else{
				AudioManager.Instance.StopClip();
				if(isPoints){
					isPoints=false;
					
					PointsManager.currentCollectPoints +=Random.Range(5,10);
					AudioManager.Instance.VocalClip(21);
					particlePetrolEnergyTaskComp.Play();
				}
				if(isFilledUp){
					
					isFilledUp= false;
					StartCoroutine(HideServiceEffect(petrolPopUp));
				}
			}
		
			// Past completion the text stays at "100%", because the value stops increasing there.
			TextForPetrolAndEnergy.text =""+fillUpPercent+"%";
		}
		
	}
	
	
	
	void OnTriggerExit(Collider collid3)
	{
		if(collid3.name=="PetrolLeadCollide"){
			ProgessBarForEnergyAndPetrol.SetActive(false);
			AudioManager.Instance.StopClip();
		}
		
	}
	
	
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
