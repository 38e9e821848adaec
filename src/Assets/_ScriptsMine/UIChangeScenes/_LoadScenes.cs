/*
 * Before starting the asynchronous scene load, it stops vocals, disables input, shows this object
 * and starts an interstitial.
 */
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Ads;

public class _LoadScenes:MonoBehaviour
{
	public Transform LoadingImage ;
	
	public void Load(string scene)
	{
		AudioManager.Instance.stopVocal();
		InputX.enabled=false;
		gameObject.SetActive(true);
		PRIDALINAdmanager.Instance.StartInterstitial();
		Application.LoadLevelAsync(scene);
	}
}
