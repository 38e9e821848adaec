/*
 * Drives up to four cars around a closed loop of waypoints while the player holds a finger on each
 * car's on-screen button. On each fixed step, a touch inside a car's screen rectangle speeds that
 * car up and moves it toward its current waypoint. With no touch there, the car slows and coasts.
 * If a car's speed goes over 1 it crashes: a coroutine plays an explosion, animates the car, puts
 * it back where it crashed and blinks it, while a static flag blocks input for that car. OnEnable
 * must run first, because it builds the touch rectangles and sets the fixed time step that all the
 * speed arithmetic relies on.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class CarDriving2 : MonoBehaviour
{
	/// <summary>
	/// Waypoints of the loop, visited in array order; each car keeps its own index into it and
	/// wraps back to 0 after the last one.
	/// </summary>
	public Transform[] roadsPoint;
	/// <summary>
	/// Quads whose screen rectangles become the touch areas: car1 uses element 2, car2 element 3,
	/// car3 element 0 and car4 element 1.
	/// </summary>
	public GameObject[] buttons;

	public Transform car1;
	public Transform car2;
	public Transform car3;
	public Transform car4;
	public Camera cam;
	public PRIDALINAnimationCurve curve;

	public Rect rectCar1, rectCar2, rectCar3, rectCar4;

	/// <summary>
	/// Set while a car's crash coroutine runs, and touches on that car are ignored until it clears;
	/// being static, the flags are shared by every instance of this class.
	/// </summary>
	public static bool isCrashCar1, isCrashCar2, isCrashCar3, isCrashCar4;
	/// <summary>
	/// Materials whose _CutOff property is set to the matching car's speed at the end of each fixed
	/// step.
	/// </summary>
	public Material filler1, filler2, filler3, filler4;

	/// <summary>
	/// Index of the waypoint each car is currently heading for.
	/// </summary>
	int mover1, mover2, mover3, mover4;
	float speed1, speed2, speed3, speed4;

	Vector3 car1PosAfterspeed, car1Rotation;
	Vector3 car2PosAfterSpeed, car2Rotation;
	Vector3 car3PosAfterSpeed, car3Rotation;
	Vector3 car4PosAfterSpeed, car4Rotation;
	
	/// <summary>
	/// s1 to s4 count, for each fixed step, the touches that did not drive the matching car; count
	/// holds that step's touch total.
	/// </summary>
	int i , s1, s2, s3, s4, count;
	/// <summary>
	/// Multipliers on speed: speed plus multiplier stays 2 through every change below, so the
	/// distance per step is speed times (2 minus speed).
	/// </summary>
	float Car1Speeder, Car2Speeder, Car3Speeder ,Car4Speeder;
	public AudioClip BlastCarClip;

	void OnEnable()
	{	
		speed1 = speed2 = speed3 = speed4 = 0;	
		
		Car1Speeder = Car2Speeder = Car3Speeder = Car4Speeder = 2.0f;

		mover1 = mover2 = mover3 = mover4 = 0;
		// Touch rectangles are built only for cars active at enable time; the others keep whatever
		// rectangle they already held.
		if(car1.gameObject.activeSelf)
			rectCar1 = ScreenX.FindRectFromQuad(buttons[2].transform, cam);
		if(car2.gameObject.activeSelf)
			rectCar2 = ScreenX.FindRectFromQuad(buttons[3].transform, cam);
		if(car3.gameObject.activeSelf)
			rectCar3 = ScreenX.FindRectFromQuad(buttons[0].transform, cam);
		if(car4.gameObject.activeSelf)
			rectCar4 = ScreenX.FindRectFromQuad(buttons[1].transform, cam);
		isCrashCar4 = isCrashCar3 = isCrashCar2 = isCrashCar1 = false;
		// With a 0.05 s step, Time.deltaTime inside FixedUpdate is 0.05, so each held step adds
		// 0.05 - 0.04 = 0.01 to speed and each released step removes 0.05 - 0.03 = 0.02.
		Time.fixedDeltaTime = 0.05f;
	}

	void FixedUpdate()
	{	
		// Taken once so the coast checks below can tell whether every touch in this step missed a
		// given car.
		count = InputX.touchCount;
		// Each touch is tested against all four rectangles, so two fingers on one rectangle add
		// speed twice in the same step.
		for(i =0 ;i<InputX.touchCount; i++)
		{
			Touch tc = Input.GetTouch(i);			

			if((rectCar1.Contains(tc.position))  && !isCrashCar1)
			{
				AudioManager.Instance.Car1Sound();
				// Held from rest, speed climbs by 0.01 per step and passes 1 after about 100
				// steps, roughly five seconds.
				speed1 += ((Time.deltaTime) - .04f) ;
				Car1Speeder -= ((Time.deltaTime) - .04f);

				// Distance this step is speed times multiplier, e.g. 0.5 * 1.5 = 0.75 units at
				// speed 0.5, and 1.0 unit just before a crash.
				car1.position = Vector3.MoveTowards(car1.position, roadsPoint[mover1].position,	 speed1 * Car1Speeder);
				car1.LookAt(roadsPoint[mover1]);

				// MoveTowards lands exactly on the target once it is within the step distance, so
				// this equality is what moves the car on to the next waypoint.
				if(car1.position == roadsPoint[mover1].position)
				{
					mover1 = mover1 + 1;
					if(mover1 == roadsPoint.Length)
						mover1 = 0;
				}
				// Going over 1 counts as a crash: the pose is captured, speed and multiplier are
				// reset, and the crash coroutine takes over.
				if(speed1 > 1f)
				{	
					AudioManager.Instance.StopCar1Sound();
					car1PosAfterspeed = car1.position;
					car1Rotation = car1.eulerAngles;

					speed1 = 0;
					Car1Speeder = 2.0f;
					StartCoroutine(RotationAndHightlightingCar1(2, car1, car1PosAfterspeed, car1Rotation));
				}
			}
			else s1++;
			
			Touch tc1 = Input.GetTouch(i);

			if((rectCar2.Contains(tc1.position))  && !isCrashCar2)
			{
				AudioManager.Instance.Car2Sound();
				speed2 += ((Time.deltaTime) - .04f);
				Car2Speeder -= ((Time.deltaTime) - .04f);
				
				car2.position = Vector3.MoveTowards(car2.position, roadsPoint[mover2].position,	speed2 * Car2Speeder);
				car2.LookAt(roadsPoint[mover2]);

				if(car2.position == roadsPoint[mover2].position)
				{
				
					mover2 = mover2 + 1;
					if(mover2 == roadsPoint.Length)
						mover2 = 0;
				}
				if(speed2 > 1f)
				{
					AudioManager.Instance.StopCar2Sound();
					car2PosAfterSpeed = car2.position;
					car2Rotation = car2.eulerAngles;
					StartCoroutine(RotationAndHightlightingCar2(3, car2, car2PosAfterSpeed, car2Rotation));
					speed2 = 0;
					Car2Speeder = 2.0f;
				}
			}
			else s2++;
			Touch tc2 = Input.GetTouch(i);

			if((rectCar3.Contains(tc2.position))  && !isCrashCar3)
			{
				AudioManager.Instance.Car3Sound();
				speed3 += ((Time.deltaTime) - .04f) ;
				Car3Speeder -= ((Time.deltaTime) - .04f);
				
				car3.position = Vector3.MoveTowards(car3.position, roadsPoint[mover3].position,	speed3 * Car3Speeder);
				car3.LookAt(roadsPoint[mover3]);

				if(car3.position == roadsPoint[mover3].position)
				{
					mover3 = mover3 + 1;
					if(mover3 == roadsPoint.Length)
						mover3 = 0;
				}
				if(speed3 > 1f)
				{
					AudioManager.Instance.StopCar3Sound();
					car3PosAfterSpeed = car3.position;
					car3Rotation = car3.eulerAngles;
					StartCoroutine(RotationAndHightlightingCar3(0, car3, car3PosAfterSpeed, car3Rotation));
					speed3 = 0;
					Car3Speeder = 2.0f ;
				}
			}
			else s3++;

			Touch tc3 = Input.GetTouch(i);

			if((rectCar4.Contains(tc3.position))  && !isCrashCar4)
			{
				AudioManager.Instance.Car4Sound();
				speed4 += ((Time.deltaTime) - .04f) ;
				Car4Speeder -= ((Time.deltaTime) - .04f);
				
				car4.position = Vector3.MoveTowards(car4.position, roadsPoint[mover4].position,	speed4 * Car4Speeder);
				car4.LookAt(roadsPoint[mover4]);

				if(car4.position == roadsPoint[mover4].position)
				{
					mover4 = mover4 + 1;
					if(mover4 == roadsPoint.Length)
						mover4 = 0;
				}
				if(speed4 > 1f)
				{
					AudioManager.Instance.StopCar4Sound();
					car4PosAfterSpeed = car4.position;
					car4Rotation = car4.eulerAngles;
					StartCoroutine(RotationAndHightlightingCar4(1, car4, car4PosAfterSpeed, car4Rotation));
					speed4 = 0;
					Car4Speeder = 2.0f;
				}
			}
			else s4++;
		}		
		
		// Coasting runs only when none of this step's touches drove car 1, including the case with
		// no touches at all, where 0 >= 0 holds.
		if(s1 >= count)
		if(speed1 > 0)
		{
			// Coasting slows by 0.02 per step, twice the acceleration rate, so a car at speed 1
			// stops in about 50 steps.
			speed1 -= ((Time.deltaTime) - .03f);
			Car1Speeder += ((Time.deltaTime) - .03f );
			AudioManager.Instance.StopCar1Sound();
			// Mathf.Max stops the last step from moving the car backwards when speed has just
			// dropped below zero.
			car1.position = Vector3.MoveTowards(car1.position, roadsPoint[mover1].position,	Mathf.Max(speed1, 0f) * Car1Speeder );
			car1.LookAt(roadsPoint[mover1]);
			
			if(car1.position == roadsPoint[mover1].position)
			{
				mover1 = mover1 + 1;
				if(mover1 == roadsPoint.Length)
					mover1 = 0;
			}
			// A drop below zero is set back to rest, which restores the starting multiplier of 2.
			if(speed1 < 0)
			{
				speed1 = 0;
				Car1Speeder = 2.0f;
			}		
		}
		
		// Cars 2 to 4 repeat the same coasting logic with their own counters and fields.
		if(s2>= count)
		if(speed2 > 0)
		{
			speed2 -= ((Time.deltaTime) - .03f) ;
			Car2Speeder += ((Time.deltaTime) - .03f );
			AudioManager.Instance.StopCar2Sound();

			car2.position = Vector3.MoveTowards(car2.position, roadsPoint[mover2].position, Mathf.Max(speed2, 0f) * Car2Speeder);
			car2.LookAt(roadsPoint[mover2]);
			
			if(car2.position == roadsPoint[mover2].position)
			{
				mover2 = mover2 + 1;
				if(mover2 == roadsPoint.Length)
					mover2 = 0;
			}
			if(speed2 < 0)
			{
				speed2 = 0;
				Car2Speeder = 2.0f;
			}		
		}
		if(s3 >= count)
		if(speed3 > 0)
		{
			speed3 -= ((Time.deltaTime) - .03f);
			Car3Speeder += ((Time.deltaTime) - .03f );
			AudioManager.Instance.StopCar3Sound();
			
			car3.position = Vector3.MoveTowards(car3.position, roadsPoint[mover3].position,	Mathf.Max(speed3, 0f) * Car3Speeder);
			car3.LookAt(roadsPoint[mover3]);
			
			if(car3.position == roadsPoint[mover3].position)
			{
				mover3 = mover3 + 1;
				if(mover3 == roadsPoint.Length)
					mover3 = 0;
			}
			if(speed3 < 0)
			{
				speed3 = 0;
				Car3Speeder = 2.0f;
			}
		}
		if(s4 >= count)
		if(speed4 > 0)
		{
			speed4 -= ((Time.deltaTime) - .03f);
			Car4Speeder += ((Time.deltaTime) - .03f );
			AudioManager.Instance.StopCar4Sound();
			
			car4.position = Vector3.MoveTowards(car4.position, roadsPoint[mover4].position,	Mathf.Max(speed4, 0f) * Car4Speeder);
			car4.LookAt(roadsPoint[mover4]);
			
			if(car4.position == roadsPoint[mover4].position)
			{
				mover4 = mover4 + 1;
				if(mover4 == roadsPoint.Length)
					mover4 = 0;
			}
			if(speed4 < 0)
			{
				speed4 = 0;
				Car4Speeder = 2.0f;
			}
		}
		// Counters are cleared so the next step counts from zero.
		s1=s2=s3=s4=0;
		// _CutOff follows speed, from 0 at rest to about 1 just before a crash.
		filler1.SetFloat("_CutOff", speed1);
		filler2.SetFloat("_CutOff", speed2);
		filler3.SetFloat("_CutOff", speed3);
		filler4.SetFloat("_CutOff", speed4);
	}

	/// <summary>
	/// Plays the explosion clip and hands the car to Animation2D twice, in Position and then
	/// EulerAngles mode, with the shared curve. After 2 s it restores the pose captured at the
	/// crash and blinks the car three times before clearing the flag, so the car is locked for
	/// about 3.2 s.
	/// </summary>
	IEnumerator RotationAndHightlightingCar1(int btn, Transform car, Vector3 carPos, Vector3 carRot)
	{
		AudioManager.Instance.PlayOneShotAudio(BlastCarClip);
		Vector3 pos = car.position;

		// StartCoroutine runs this method up to its first yield at once, so the flag is already
		// set for any later touch in the same FixedUpdate.
		isCrashCar1 = true;
		Animation2D.DoAnimate(car, pos, Animation2D.AnimationMode.Position, false, 0, curve, 1, Vector3.one);
		pos.y = pos.y * 0.9f;
		Animation2D.DoAnimate(car, pos, Animation2D.AnimationMode.EulerAngles, false, 0, curve, 1, Vector3.one);
		yield return new WaitForSeconds(2f);
		// Puts back the pose stored when the crash began, undoing what the animations changed.
		car.position = carPos;
		car.eulerAngles = carRot;
		// Three off-on cycles of 0.2 s each add 1.2 s after the 2 s wait.
		for(int i=0; i<3; i++)
		{
			car.gameObject.SetActive(false);
			yield return new WaitForSeconds(.2f);
			car.gameObject.SetActive(true);
			yield return new WaitForSeconds(.2f);
		}
		isCrashCar1 = false;
	}

	/// <summary>
	/// Same sequence as the car 1 version, but uses isCrashCar2; the car 3 and car 4 versions
	/// follow the same pattern.
	/// </summary>
	IEnumerator RotationAndHightlightingCar2(int btn, Transform car, Vector3 carPos, Vector3 carRot)
	{
		AudioManager.Instance.PlayOneShotAudio(BlastCarClip);
		Vector3 pos = car.position;

		isCrashCar2 = true;
		Animation2D.DoAnimate(car, pos, Animation2D.AnimationMode.Position, false, 0, curve, 1, Vector3.one);
		pos.y = pos.y * 0.9f;
		Animation2D.DoAnimate(car, pos, Animation2D.AnimationMode.EulerAngles, false, 0, curve, 1, Vector3.one);
		yield return new WaitForSeconds(2f);
		car.position = carPos;
		car.eulerAngles = carRot;
		for(int i=0; i<3; i++)
		{
			car.gameObject.SetActive(false);
			yield return new WaitForSeconds(.2f);
			car.gameObject.SetActive(true);
			yield return new WaitForSeconds(.2f);
		}
		isCrashCar2 = false;
	}

	IEnumerator RotationAndHightlightingCar3(int btn, Transform car, Vector3 carPos, Vector3 carRot)
	{
		AudioManager.Instance.PlayOneShotAudio(BlastCarClip);
		Vector3 pos = car.position;

		isCrashCar3 = true;
		Animation2D.DoAnimate(car, pos, Animation2D.AnimationMode.Position, false, 0, curve, 1, Vector3.one);
		pos.y = pos.y * 0.9f;
		Animation2D.DoAnimate(car, pos, Animation2D.AnimationMode.EulerAngles, false, 0, curve, 1, Vector3.one);
		yield return new WaitForSeconds(2f);
		car.position = carPos;
		car.eulerAngles = carRot;
		for(int i=0; i<3; i++)
		{
			car.gameObject.SetActive(false);
			yield return new WaitForSeconds(.2f);
			car.gameObject.SetActive(true);
			yield return new WaitForSeconds(.2f);
		}
		isCrashCar3 = false;
	}

	IEnumerator RotationAndHightlightingCar4(int btn, Transform car, Vector3 carPos, Vector3 carRot)
	{
		AudioManager.Instance.PlayOneShotAudio(BlastCarClip);
		Vector3 pos = car.position;

		isCrashCar4 = true;
		Animation2D.DoAnimate(car, pos, Animation2D.AnimationMode.Position, false, 0, curve, 1, Vector3.one);
		pos.y = pos.y * 0.9f;
		Animation2D.DoAnimate(car, pos, Animation2D.AnimationMode.EulerAngles, false, 0, curve, 1, Vector3.one);
		yield return new WaitForSeconds(2f);
		car.position = carPos;
		car.eulerAngles = carRot;
		for(int i=0; i<3; i++)
		{
			car.gameObject.SetActive(false);
			yield return new WaitForSeconds(.2f);
			car.gameObject.SetActive(true);
			yield return new WaitForSeconds(.2f);
		}
		isCrashCar4 = false;
	}

}
