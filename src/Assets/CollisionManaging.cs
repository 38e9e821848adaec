/*
 * While oneTime is true, this checks each frame the last entered collider name from
 * CollisionScript against DragScript's dragged item. The first match either flags which tank was
 * opened, hides the battery popup, or runs the fan-wrench sequence. That match clears oneTime, and
 * this class never sets it back. When DragScript.resetAnim is raised, only one flagged tank gets
 * its close animation, checked in the order fuel, water, oil.
 */
using UnityEngine;
using System.Collections;

public class CollisionManaging : MonoBehaviour {
	public static bool readyFan;
	private GameObject tempClone;
	public Animator fuelAnim;
	public Animator waterAnim;
	public Animator oilAnim;
	public Animator fuelAnimRot;
	public Animator waterAnimRot;
	public Animator oilAnimRot;
	public Animator panuAnim;
	public ParticleSystem panuTaskCompParticle;
	public GameObject panuPointing;
	public GameObject batteryPopup;
	public GameObject panuServicePopupInEngine;
	public AudioClip panuWreachClip;
	public static bool fuel;
	public static bool water;
	public static bool oil;
	public static bool oneTime = true;
		// Use this for initialization
	void Start () {
	// Starts the can rotation animations once, at scene start.
	fuelAnimRot.SetTrigger("rotatePetrolCan");
	waterAnimRot.SetTrigger("rotateWaterCan");
	oilAnimRot.SetTrigger("rotateOilCan");
	}
	
	// Update is called once per frame
	void Update () {
	if(oneTime){
			if(CollisionScript.nameOfCollider=="fuelTankCollide"&&DragScript.nameOfDragObj=="petrol1"){
				fuel = true;
				oneTime = false;
				
				
			}
			else if(CollisionScript.nameOfCollider=="waterTankCollide"&&DragScript.nameOfDragObj=="water_can1"){
				water =true;
				oneTime = false;
			}
			else if(CollisionScript.nameOfCollider=="oilTankCollide"&&DragScript.nameOfDragObj=="oil_can1"){
				oil =true;
				oneTime = false;
			}
			else if(CollisionScript.nameOfCollider=="batteryCollide"&&DragScript.nameOfDragObj=="battery_charger1"){
				oneTime = false;
				batteryPopup.SetActive(false);
			}
			else if(CollisionScript.nameOfCollider=="fanCollide"&&DragScript.nameOfDragObj=="panu1"){
				AudioManager.Instance.PlayOneShotAudio(panuWreachClip);
				// Clears the shared name so this same stale value cannot match the fan branch
				// again.
				CollisionScript.nameOfCollider = null;
				oneTime = false;
				StartCoroutine(effectOfPopupInHide(panuServicePopupInEngine.transform));
				DragScript.isDrag = false;
				DragScript.noDragableWhenHit = true;
				DragScript.trans.position = new  Vector3 (27.75f,3.4f,0.5f);
				panuPointing.SetActive(false);
				panuAnim.SetTrigger("panuRotation");
				
				// Stops the sound after 1.5 s and sets readyFan after 4 s. Nothing here clears
				// readyFan.
				CallBackDelay.Instance.WaitAndCall(1.5f,()=>{AudioManager.Instance.StopUpdateSound();});
				CallBackDelay.Instance.WaitAndCall(4.0f,()=>{readyFan = true;});
			}
		}
		// Each reset closes only the first flagged tank. Any other flags stay set for a later
		// reset.
		if(DragScript.resetAnim){
			DragScript.resetAnim = false;
			if(fuel){
			fuelAnim.SetTrigger("CloseFuel");
			fuel = false;
			}else if(water){
			waterAnim.SetTrigger("CloseWater");
			water = false;
			}else if(oil){
			oilAnim.SetTrigger("CloseOil");
			oil = false;
			}
		}
	}
	/// <summary>
	/// Same shrink as the engine version, but it keeps the current z scale.
	/// </summary>
	IEnumerator effectOfPopupInHide(Transform trans){
		Vector3 scale = trans.localScale;
		for(int i=0;i<10;i++){
		trans.localScale = new Vector3(trans.localScale.x-0.1f,trans.localScale.y-0.1f,trans.localScale.z);
		yield return new WaitForSeconds(0.05f);
		
		}
		trans.gameObject.SetActive(false);
		trans.localScale = scale;
	}
	
}
