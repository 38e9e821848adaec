/*
 * Starts a race from the play button with a spoken cue and a 3-2-1-Go countdown, then enables the
 * ranking script and the driving script for the scene that is loaded.
 */
using UnityEngine;
using System.Collections;

public class PlayButton : MonoBehaviour {
	
	public RankingCar rankScript;
	public CheckForCarDrive carSelectionScript;
	public CarDriving Map1Script;
	public CarDriving1 Map2Script;
	public CarDriving2 Map3Script;
	public PRIDALIN.PRIDALINAnimationCurve curve;
	public TextMesh OneTwoThreeGoText;
	public Transform PlayBtn;
	public AudioClip playButtonClip;
	public AudioClip timeToGoRacing;
	void OnMouseDown()
	{
		if(PRIDALIN.InputX.enabled)
		{
			StartCoroutine(OneTwoThreeGo());
			AudioManager.Instance.PlayOneShotAudio(playButtonClip);
		}
	}
	IEnumerator OneTwoThreeGo()
	{
		AudioManager.Instance.VocalClip(0);
		// Hiding the button, disabling its collider and turning off the selection script stop
		// further clicks and selection changes during the countdown.
		this.transform.gameObject.GetComponent<Renderer>().enabled = false;
		this.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
		carSelectionScript.enabled = false;
		yield return new WaitForSeconds(0.5f);
		// Each number shows for 0.8 s, so with the 0.5 s pauses before and after, driving starts
		// about 3.4 s after the click.
		for(int i = 3; i > 0; i--)
		{
			OneTwoThreeGoText.text = "" + i;
			yield return new WaitForSeconds(0.8f);

		}
		OneTwoThreeGoText.text = "Go";
		yield return new WaitForSeconds(0.5f);
		OneTwoThreeGoText.text = "";
		rankScript.enabled = true;
		carSelectionScript.enabled = false;
		RankingCar.isTextCountingAndPrint = true;
		// For Map3, enabling CarDriving2 runs its OnEnable, which builds the touch areas and sets
		// the fixed step before its first FixedUpdate.
		if(Application.loadedLevelName == "Map1")
		{
			Map1Script.enabled = true;
		}
		else if(Application.loadedLevelName == "Map2")
		{
			Map2Script.enabled = true;
		}
		else if(Application.loadedLevelName == "Map3")
		{
			Map3Script.enabled = true;
		}
	}
}
