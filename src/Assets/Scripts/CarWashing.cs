/*
 * Drags a brush or sponge over the car. A press raycasts for either tool and records it; while
 * dragging, the brush slides along x with a mirrored second brush, spinning and emitting
 * particles, and the sponge follows the pointer inside a box. Release stops sound and particles,
 * returns the tools, and pauses input for 0.3 s.
 */
using UnityEngine;
using PRIDALIN;

public class CarWashing : MonoBehaviour
{
	private bool isDrag;
	
	public Transform brush1;
	public Transform brush2;
	public Transform sponge;
	public PRIDALINAnimationCurve curve;
	
	public ParticleSystem particleForBrush1;
	public ParticleSystem particleForBrush2;
	public GameObject carCollider;
	private Transform trans;
	
	/// <summary>
	/// Start positions captured in OnEnable; on release the tools and particle anchors return here.
	/// </summary>
	private Vector3 tempBrush1;
	private Vector3 tempBrush2;
	private Vector3 tempSponge;

	private Vector3 particleForBrush1Temp;
	private Vector3 particleForBrush2Temp;
	
	//Mouse movements variables
	private string nameOfHitObj;
	private Ray ray;
	private RaycastHit hit;
	
	private Vector3 movePos;
	
	public Transform rotationParticle1;
	public Transform rotationParticle2;
	
	public AudioClip TapClip;
	public AudioClip washingClip;
	public AudioClip soapClip;
	/// <summary>
	/// True until the brush vocal clip plays; reset on release, so the clip plays once per brush
	/// drag.
	/// </summary>
	private bool isWipe = true;
	
	void OnEnable()
	{
		carCollider.SetActive(true);	
		tempBrush1 = brush1.position;
		tempBrush2 = brush2.position;
		tempSponge = sponge.position;
		particleForBrush1Temp = rotationParticle1.position;
		particleForBrush2Temp = rotationParticle2.position;
	}
	
	
	void Update()
	{
		if(InputX.GetMouseButtonDown(0) && !isDrag)
		{
			ray = Camera.main.ScreenPointToRay(InputX.mousePosition);
			if(Physics.Raycast(ray, out hit, 50))
			{
				if(hit.collider.gameObject.name == "washingBrush1" || hit.collider.gameObject.name == "washing_sponge")
				{
					AudioManager.Instance.PlayOneShotAudio(TapClip);
					isDrag = true;
					nameOfHitObj = hit.collider.gameObject.name;
					trans = hit.collider.gameObject.transform;
				}
			}
		}
		else if(InputX.GetMouseButtonUp(0))
		{
			isWipe = true;
			AudioManager.Instance.StopUpdateSound();
			isDrag = false;
			// Input stays disabled until the 0.3 s callback below, so no new drag can start during
			// the first 0.3 s of the 0.5 s return animation.
			InputX.enabled = false;
			particleForBrush1.Stop();
			particleForBrush2.Stop();
			
			//Set Brush to initial position
			brush1.rotation = Quaternion.identity;
			Animation2D.DoAnimate(brush1, tempBrush1, Animation2D.AnimationMode.Position, false, 0.0f, curve, 0.5f, Vector3.one);
			
			brush2.rotation = Quaternion.identity;
			Animation2D.DoAnimate(brush2, tempBrush2, Animation2D.AnimationMode.Position, false, 0.0f, curve, 0.5f, Vector3.one);
			CallBackDelay.Instance.WaitAndCall(0.3f, ()=>{
				InputX.enabled = true;
				rotationParticle1.position = particleForBrush1Temp;
				rotationParticle2.position = particleForBrush2Temp;
			});
			
			sponge.position = tempSponge;
		}
		
		if(isDrag)
		{
			if(nameOfHitObj == "washingBrush1")
			{
				if(isWipe)
				{
					isWipe = false;
					AudioManager.Instance.VocalClip(11);
				}
				
				AudioManager.Instance.UpdateSound(washingClip);
				particleForBrush1.Play();
				particleForBrush2.Play();
				movePos = InputX.mousePosition;
				// Projected at depth 20, then fixed at z 13 and at the brush's own height, so the
				// brush only moves along x, clamped to [-315, -293].
				movePos.z = 20;
				movePos = Camera.main.ScreenToWorldPoint(movePos);
				movePos.z = 13;
				movePos.y = brush1.position.y;
				if(movePos.x < -315)
				{
					movePos.x = -315;
				}
				else if(movePos.x >-293)
				{
					movePos.x = -293;
				}
				brush1.position = movePos;
				// brush2 mirrors brush1: its x is 2*(tempBrush1.x - 10) - movePos.x. With a start
				// of -300, a pointer at -310 gives m = 0 and brush2 at -310; a pointer at -305
				// gives m = -5 and brush2 at -315.
				float m = (tempBrush1.x)-movePos.x-10;
				brush2.position = new Vector3((movePos.x+m+m),movePos.y,2);
				
				brush1.Rotate(0,20,0);
				brush2.Rotate(0,20,0);
				
				rotationParticle1.position = movePos;
				rotationParticle2.position = new Vector3((movePos.x+m+m),movePos.y,2);
			}
			else if(nameOfHitObj == "washing_sponge")
			{
				movePos = InputX.mousePosition;
				movePos.z = 20;
				movePos = Camera.main.ScreenToWorldPoint(movePos);
				movePos.z = 12.5f;
				// The sponge sits one unit above the pointer, then is clamped to y 1..5 and x
				// -313..-296.
				movePos.y +=1;
				if(movePos.y <1)
				{
					movePos.y = 1;
				}
				else if(movePos.y > 5)
				{
					movePos.y = 5;
				}
				if(movePos.x > -296)
				{
					movePos.x = -296;
				}
				else if(movePos.x < -313)
				{
					movePos.x = -313;
				}
				trans.position = movePos;
			}
		}		
	}
	void OnDisable()
	{
		carCollider.SetActive(false);	
	}
}
