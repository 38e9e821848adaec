/*
 * Turns a click on a map image into a scene load. When input is enabled, the click disables the
 * collider so it cannot fire twice, plays a sound and the matching map's particles, and loads
 * Map1, Map2 or Map3 one second later.
 */
using UnityEngine;
using System.Collections;

public class MoveToMap : MonoBehaviour
{
	public ParticleSystem map1Particle;
	public ParticleSystem map2Particle;
	public ParticleSystem map3Particle;
	public _LoadScenes loadScene;
	public AudioClip buttonClip;
	void OnMouseUpAsButton()
	{
		if(PRIDALIN.InputX.enabled)
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
		 	StartCoroutine(CallMap());
		}
	}
	IEnumerator CallMap()
	{
		AudioManager.Instance.PlayOneShotAudio(buttonClip);
		// The map is chosen by the object's name; any other name plays only the click sound.
		if(transform.name == "Map1ImgForUI")
		{
			map1Particle.Play();
			yield return new WaitForSeconds(1);
			loadScene.Load("Map1");
		}
		else if(transform.name == "Map2ImgForUI")
		{
			map2Particle.Play();
			yield return new WaitForSeconds(1);
			loadScene.Load("Map2");
		}
		else if(transform.name == "Map3ImgForUI")
		{
			map3Particle.Play();
			yield return new WaitForSeconds(1);
			loadScene.Load("Map3");
		}
	}
}
