/*
 * Press-scaled button: if input is enabled when the tap is released over it, it plays a click and
 * bounces for about 0.6 seconds. It then loads "CarGarage" through _LoadScenes.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class BackToGarageFromRacing : MonoBehaviour 
{
	public AudioClip ButtonClip;
	public _LoadScenes loadScene;
	Vector3 pos;
	void Start()
	{
		pos=transform.localScale;
	}
	void OnMouseDown()
	{
		transform.localScale=new Vector3(pos.x+0.1f,pos.y+0.1f,pos.z);
	}
	void OnMouseUp()
	{
		transform.localScale=pos;
	}
	void OnMouseUpAsButton()
	{
		transform.localScale=pos;
		if(InputX.enabled)
		{
			AudioManager.Instance.PlayOneShotAudio(ButtonClip);
			StartCoroutine(ButtonEffect());
			// The collider is disabled until the bounce ends, which blocks repeated taps from
			// starting the load twice.
			GetComponent<BoxCollider>().enabled=false;
		}
	}
	IEnumerator ButtonEffect()
	{
		transform.localScale=new Vector3(transform.localScale.x -0.2f , transform.localScale.y-0.2f, transform.localScale.z) ;
		yield return new WaitForSeconds(0.3f);
		transform.localScale=new Vector3(transform.localScale.x+0.2f , transform.localScale.y+0.2f, transform.localScale.z) ;
		yield return new WaitForSeconds(0.3f);
		GetComponent<BoxCollider>().enabled=true;
		loadScene.Load("CarGarage");
	}
}
