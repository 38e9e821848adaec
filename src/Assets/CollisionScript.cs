/*
 * Records the name of the last entered trigger in static nameOfCollider, which CollisionManaging
 * reads, and sets TireChangeScript.oneTime. While inside a named tank trigger, it shortens the
 * matching particle lifetime, and exit restores it to 1.
 */
using UnityEngine;

public class CollisionScript : MonoBehaviour {
	
public ParticleSystem petrolParticle;
public ParticleSystem waterParticle;
public ParticleSystem oilParticle;
public static string nameOfCollider = null;
public static string nameOfTagCollider;

	
void OnTriggerEnter(Collider col){
// This is not cleared on exit, so it holds the most recently entered name.
nameOfCollider = col.gameObject.name;
TireChangeScript.oneTime = true;
}
	void OnTriggerStay(Collider collid){
		
		if( collid.name=="fuelTankCollide"){
			petrolParticle.startLifetime= 0.27f;
		}
		else if( collid.name=="waterTankCollide"){
			waterParticle.startLifetime= 0.3f;
		}
		else if( collid.name=="oilTankCollide"){
			oilParticle.startLifetime= 0.25f;
		}
		else if( collid.name=="fuelTankCollide1"){
			petrolParticle.startLifetime= 0.35f;
		}
		else if( collid.name=="waterTankCollide1"){
			waterParticle.startLifetime= 0.38f;
		}
		// Any stayed collider sets this, including untargeted ones. It is not cleared on exit.
		nameOfTagCollider= collid.tag;
		
		
		
	}
	
	void OnTriggerExit(Collider collid){
		if( collid.name=="fuelTankCollide"||collid.name=="fuelTankCollide1"){
			petrolParticle.startLifetime= 1f;
		}
		else if( collid.name=="waterTankCollide"||collid.name=="waterTankCollide1"){
			waterParticle.startLifetime= 1f;
		}
		else if( collid.name=="oilTankCollide"){
			oilParticle.startLifetime= 1f;
		}
	}
	
}
