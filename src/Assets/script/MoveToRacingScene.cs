/*
 * Acts as a button: it grows by 0.1 while pressed, and a completed click while InputX is enabled
 * plays a sound, briefly shrinks it and then loads UI_SCENE_CARRACING.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class MoveToRacingScene : MonoBehaviour {

	public AudioClip ButtonClip;
	public _LoadScenes loadScene;

	private Vector3 pos;
	
	void Start()
	{
		// Saved once so every press and release returns to the starting scale.
		pos = transform.localScale;
	}
	
	void OnMouseDown()
	{
		transform.localScale = new Vector3(pos.x + 0.1f,pos.y+0.1f,pos.z);
	}
	
	void OnMouseUp()
	{
		transform.localScale = pos;
	}
	
	void OnMouseUpAsButton()
	{
		if(InputX.enabled)
		{
			StartCoroutine(ButtonEffect());
			// Kept off until the coroutine ends, which blocks repeat clicks during the 1.3 s
			// delay.
			transform.gameObject.GetComponent<BoxCollider>().enabled = false;
			AudioManager.Instance.PlayOneShotAudio(ButtonClip);
		}
	}
	
	
	
	IEnumerator ButtonEffect()
	{
		transform.localScale = pos;
		transform.localScale = new Vector3(transform.localScale.x - 0.2f,transform.localScale.y-0.2f,transform.localScale.z);
		yield return new WaitForSeconds(0.3f);
		transform.localScale = new Vector3(transform.localScale.x + 0.2f,transform.localScale.y+0.2f,transform.localScale.z);
		yield return new WaitForSeconds(1);
		transform.gameObject.GetComponent<BoxCollider>().enabled = true;
		loadScene.Load("UI_SCENE_CARRACING");
	}
}
