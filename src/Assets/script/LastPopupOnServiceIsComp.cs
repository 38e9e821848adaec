/*
 * After ChainPull raises its last-popup flag, checks AllServices every 0.5 s until none is active,
 * then pulses lastPopUp for as long as isPopUpCountinues stays true.
 */
using UnityEngine;
using System.Collections;

public class LastPopupOnServiceIsComp : MonoBehaviour {

	public GameObject[] AllServices;
	public static bool isPopUpCountinues = false;
	public Transform lastPopUp;
	public AudioClip almostDoneVocal;
	void FixedUpdate()
	{
		if(ChainPull.isServiceCheckForLastPopUp)
		{
			ChainPull.isServiceCheckForLastPopUp = false;
			isPopUpCountinues = true;
			InvokeRepeating("callCoroutine",0,0.5f);
		}
	}

	void callCoroutine()
	{
		int check = 0;
		for(int i = 0 ; i<AllServices.Length;i++)
		{
			if(AllServices[i].activeSelf)
			{
				check++;
			}
		}
		// An empty AllServices array also leaves check at 0, so the pulse starts on the first
		// poll.
		if(check == 0)
		{
			StartCoroutine(CheckContinuesForServiceOver());
		}
	}

	IEnumerator CheckContinuesForServiceOver()
	{
		// Cancelled first so later polls cannot start a second pulse coroutine.
		CancelInvoke("callCoroutine");
		while(isPopUpCountinues)
		{
			Vector3 tempScale = lastPopUp.localScale;
			lastPopUp.gameObject.GetComponent<BoxCollider>().enabled = false;
            // A cycle halves the scale for 0.2 s, doubles it back for 0.3 s, restores the saved
            // scale and collider, then waits 3 s; scale 1 goes 0.5, 1, 1.
            lastPopUp.localScale = lastPopUp.localScale*0.5f;
			yield return new WaitForSeconds(0.2f);
			lastPopUp.localScale = lastPopUp.localScale*2;
			yield return new WaitForSeconds(0.3f);
			lastPopUp.localScale = tempScale;
			lastPopUp.gameObject.GetComponent<BoxCollider>().enabled = true;
			yield return new WaitForSeconds(3f);
		}
	}
}
