/*
 * Fades this object's material alpha on trigger entry: by 0.5 for washingBrush1, or by 0.2 for
 * washing_sponge, which also starts water particles that stop on any trigger exit.
 */
using UnityEngine;

public class AlphaDecrease : MonoBehaviour {

	private Color c;
	public ParticleSystem waterSpoon;
	// Use this for initialization
	void Start () 
	{
		waterSpoon.Stop();
	}
	
	void OnTriggerEnter(Collider col)
	{
		c = transform.gameObject.GetComponent<Renderer>().material.color;
		if(col.gameObject.name == "washingBrush1")
		{
			c.a -= 0.5f;
			transform.gameObject.GetComponent<Renderer>().material.color = c;
		}
		else if(col.gameObject.name == "washing_sponge")
		{
			waterSpoon.Play();
			c.a -=0.2f;
			transform.gameObject.GetComponent<Renderer>().material.color = c;
		}
	}
	void OnTriggerExit()
	{
		waterSpoon.Stop();
	}
}
