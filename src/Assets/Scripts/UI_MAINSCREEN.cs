/*
 * Settings toggle button on the main screen. Start shrinks it and three linked buttons by 0.1; a
 * press grows it, and a completed click plays a sound, runs a bounce and toggles the static
 * isOpenSetting flag. Opening slides the three buttons to stacked local positions and enables
 * their colliders after 0.5 s; closing disables their colliders at once and slides them back.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class UI_MAINSCREEN : MonoBehaviour {
	
	public Transform shopBtn;
	public Transform SoundBtn;
	public Transform multiLangBtn;
	public PRIDALINAnimationCurve curve;
	public AudioClip ButtonClip;

	bool SettinBtn = true;
	
	public static bool isOpenSetting = false;
	Vector3 pos;
	void Start () 
	{
		pos = transform.localScale;
		// The resting size is pos minus 0.1; release restores it and a press shows pos plus 0.1.
		transform.localScale = new Vector3(pos.x - 0.1f, pos.y - 0.1f, pos.z);
		shopBtn.localScale = new Vector3(shopBtn.localScale.x - 0.1f, shopBtn.localScale.y - 0.1f, 1);
		multiLangBtn.localScale = new Vector3(multiLangBtn.localScale.x - 0.1f, multiLangBtn.localScale.y - 0.1f, 1);
		SoundBtn.localScale = new Vector3(SoundBtn.localScale.x - 0.1f, SoundBtn.localScale.y - 0.1f, 1);
	}

	void OnMouseDown()
	{
		// Each mouse handler does nothing while InputX is disabled.
		if (InputX.enabled)
		{
			transform.localScale = new Vector3(pos.x + 0.1f, pos.y + 0.1f, pos.z);	
		}		
	}
	void OnMouseUpAsButton()
	{
		if (InputX.enabled)
		{
			// The collider stays off until ScalingOfButton re-enables it after about 0.5 s, which
			// blocks double toggles.
			transform.gameObject.GetComponent<BoxCollider>().enabled =  false;
			StartCoroutine(ScallingEffect());
			AudioManager.Instance.PlayOneShotAudio(ButtonClip);
		}
	}

	void OnMouseUp()
	{
		if (InputX.enabled)
		{
			transform.localScale = new Vector3(pos.x - 0.1f, pos.y - 0.1f, pos.z);			
		}
	}

	IEnumerator ScallingEffect()
	{
		transform.localScale = new Vector3(pos.x - 0.1f, pos.y - 0.1f, pos.z);
		StartCoroutine(ScalingOfButton(transform));

		yield return new WaitForEndOfFrame();
		
		if (!isOpenSetting)
		{
			isOpenSetting = true;
			CallBackDelay.Instance.WaitAndCall(0.5f, ()=>{				
				shopBtn.gameObject.GetComponent<BoxCollider>().enabled =  true;
				SoundBtn.gameObject.GetComponent<BoxCollider>().enabled =  true;
				multiLangBtn.gameObject.GetComponent<BoxCollider>().enabled =  true;
			});
			// Target local y values of -1.5, -3 and -4.5 stack the buttons 1.5 units apart, all on
			// the same 0.5 s curve.
			Animation2D.DoAnimate(multiLangBtn, new Vector3(0, -1.5f, 0), Animation2D.AnimationMode.LocalPosition, false, 0.0f, curve, 0.5f, Vector3.one);
			Animation2D.DoAnimate(shopBtn, new Vector3(0, -3f, 0), Animation2D.AnimationMode.LocalPosition, false, 0.0f, curve, 0.5f, Vector3.one);
			Animation2D.DoAnimate(SoundBtn, new Vector3(0, -4.5f, 0), Animation2D.AnimationMode.LocalPosition, false, 0.0f, curve, 0.5f, Vector3.one);
			SettinBtn = false;
		}
		else
		{
			SettinBtn = true;
			isOpenSetting = false;				
			// Colliders turn off at once on close, so the buttons cannot be tapped while they
			// slide back to y 0.17.
			shopBtn.gameObject.GetComponent<BoxCollider>().enabled =  false;
			SoundBtn.gameObject.GetComponent<BoxCollider>().enabled =  false;
			multiLangBtn.gameObject.GetComponent<BoxCollider>().enabled =  false;
			Animation2D.DoAnimate(multiLangBtn, new Vector3(0, 0.17f, 0), Animation2D.AnimationMode.LocalPosition, false, 0.0f, curve, 0.5f, Vector3.one);
			Animation2D.DoAnimate(shopBtn, new Vector3(0, 0.17f, 0), Animation2D.AnimationMode.LocalPosition, false, 0.0f, curve, 0.5f, Vector3.one);
			Animation2D.DoAnimate(SoundBtn, new Vector3(0, 0.17f, 0), Animation2D.AnimationMode.LocalPosition, false, 0.0f, curve, 0.5f, Vector3.one);
		}
	}

	//=====SCALING==================================
	IEnumerator ScalingOfButton(Transform trans)
	{
		Vector3 tempScale = trans.localScale;
		// Scaling by 0.7 and then 1.1 dips to 70% and rebounds to 77% before tempScale is
		// restored.
		trans.localScale *= 0.7f;
		yield return new WaitForSeconds(0.1f);
		
		trans.localScale *= 1.1f;
		yield return new WaitForSeconds(0.1f);
		trans.localScale = tempScale;
		yield return new WaitForSeconds(0.3f);
		transform.gameObject.GetComponent<BoxCollider>().enabled =  true;
	}
}
