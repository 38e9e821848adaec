/*
 * Each frame until done, checks whether all three dust overlays have alpha below zero; it then
 * shrinks and hides the washing setup, plays a vocal clip, adds 5 to 9 points, and plays
 * completion particles only while the static isWashed flag is still true.
 */
using UnityEngine;
using System.Collections;

public class CarWashCompletion : MonoBehaviour
{
	public GameObject[] dustPngCompletion;
	public ParticleSystem completeWashParticle;
	public GameObject setActiveFalseCarwash;
	public static bool completeCarWash;
	public static bool isWashed = true;
	
	private float dust1Alpha;
	private float dust2Alpha;
	private float dust3Alpha;
	
	void Update()
	{
		if(!completeCarWash)
		{
			dust1Alpha = dustPngCompletion[0].GetComponent<Renderer>().material.color.a;
			dust2Alpha = dustPngCompletion[1].GetComponent<Renderer>().material.color.a;
			dust3Alpha = dustPngCompletion[2].GetComponent<Renderer>().material.color.a;
			
			if(dust1Alpha <0 && dust2Alpha<0 && dust3Alpha<0)
			{
				StartCoroutine(HideServiceEffect(setActiveFalseCarwash));
				
				completeCarWash = true;
				AudioManager.Instance.VocalClip(9);
				PointsManager.currentCollectPoints += Random.Range(5,10);
        		if(isWashed)
		        {
			        isWashed = false;
			        AudioManager.Instance.PlayParticleSound();
			        completeWashParticle.Play();
		        }		
			}
		}		
	}
	
	IEnumerator HideServiceEffect(GameObject go)
	{
		Vector3 scaleTemp = go.transform.localScale;
		// Ten steps of ×0.7 leave about 2.8% of the scale over roughly a second; the scale is
		// restored after hiding.
		for(int i=0;i<10;i++)
		{
			go.transform.localScale *= 0.7f;
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.1f);
		go.SetActive(false);
		go.transform.localScale = scaleTemp;
	}
}
