/*
 * Acts as a back button: it grows while pressed, and a completed click disables its collider,
 * plays a sound, runs a shrink-grow bounce and about a second later loads MainScreen.
 */
using UnityEngine;
using System.Collections;

public class BackToMainScreen : MonoBehaviour 
{
	public _LoadScenes loadScene;
	public AudioClip ButtonClip;	
	Vector3 pos;
	void Start () 
	{
		pos = transform.localScale;
	}

	void OnMouseDown()
	{
		transform.localScale = new Vector3(pos.x + 0.1f, pos.y + 0.1f, pos.z);
	}
	void OnMouseUp()
	{
		transform.localScale = pos;
	}
	void OnMouseUpAsButton()
	{
		StartCoroutine(ScalingOfButton(transform));
		transform.gameObject.GetComponent<BoxCollider>().enabled =  false;
		AudioManager.Instance.PlayOneShotAudio(ButtonClip);
	}

	IEnumerator ScalingOfButton(Transform trans)
	{
		// Undo the press enlargement first so tempScale captures the resting size.
		transform.localScale = pos;
		Vector3 tempScale = trans.localScale;
		trans.localScale *= 0.9f;		
		yield return new WaitForSeconds(0.05f);		
		trans.localScale *= 1.2f;
		yield return new WaitForSeconds(0.05f);
		trans.localScale = tempScale;
		yield return new WaitForSeconds(1f);
		transform.gameObject.GetComponent<BoxCollider>().enabled =  true;
		PRIDALINExitPopupInteraction.HomeViewStarted();		
		Application.LoadLevel("MainScreen");
	}
}
