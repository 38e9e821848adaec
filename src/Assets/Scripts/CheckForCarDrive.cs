/*
 * Runs the car-selection screen: tapping a car's image turns that car on or off, and the play
 * button grows into view while at least one car is chosen. OnEnable resets every car to unselected
 * and shows all selection and run buttons. Update casts a ray from the camera on each click and
 * matches the hit collider by name. OnDisable runs when PlayButton turns this component off and
 * hides the run buttons of cars left unselected.
 */
using UnityEngine;
using PRIDALIN;

public class CheckForCarDrive : MonoBehaviour
{
	Ray ray;
	RaycastHit hit;
	public Camera cam;
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public GameObject car4;
	public GameObject playButton;
	public GameObject Car1SelBtn;
	public GameObject Car2SelBtn;
	public GameObject Car3SelBtn;
	public GameObject Car4SelBtn;
	public GameObject[] carRunButtons;
	public PRIDALIN.PRIDALINAnimationCurve curve;
	public GameObject[] progreessbarOff;

	bool car1Enabled = false;
	bool car2Enabled = false;
	bool car3Enabled = false;
	bool car4Enabled = false;
	/// <summary>
	/// Number of selected cars, public and static so other scripts can read it; each toggle adds or
	/// removes one.
	/// </summary>
	public static int inMapCars = 0;
	
	void OnEnable()
	{
		inMapCars = 0;

		car1Enabled = car2Enabled = car3Enabled = car4Enabled = false;
		car1.SetActive(false);
		car2.SetActive(false);
		car3.SetActive(false);
		car4.SetActive(false);
		// The play button starts at zero scale, so it stays hidden until Update sees a selected
		// car.
		playButton.transform.localScale = Vector3.zero;
		playButton.GetComponent<Renderer>().enabled = true;
		playButton.GetComponent<BoxCollider>().enabled = true;
		playButton.transform.localScale = Vector3.zero;
		foreach(GameObject one in carRunButtons)
			one.SetActive(true);
		Car1SelBtn.SetActive(true);
		Car2SelBtn.SetActive(true);
		Car3SelBtn.SetActive(true);
		Car4SelBtn.SetActive(true);
		Car1SelBtn.GetComponent<Renderer>().enabled = true;
		Car2SelBtn.GetComponent<Renderer>().enabled = true;
		Car3SelBtn.GetComponent<Renderer>().enabled = true;
		Car4SelBtn.GetComponent<Renderer>().enabled = true;
		// Vocal clip 1 plays one second after the screen opens.
		Invoke("selectCarSound",1);

		for (int i = 0; i < progreessbarOff.Length; i++) {
			progreessbarOff[i].SetActive(false);
		}
	}
	public AudioClip CarSelClip;
	void selectCarSound() {
		AudioManager.Instance.VocalClip(1);
	}


	void Update ()
	{
		if (InputX.GetMouseButtonDown(0))
		{
			ray = cam.ScreenPointToRay(InputX.mousePosition);
		    // Only colliders named Car_1_Image to Car_4_Image respond; any other hit does nothing.
		    if (Physics.Raycast(ray, out hit))
		    {
				string hitName = hit.collider.name;
				Transform hitTransform = hit.collider.transform;
				if(hitName == "Car_1_Image")
				{
					AudioManager.Instance.PlayOneShotAudio(CarSelClip); 

					if(car1Enabled)
					{
						car1Enabled = false;
						inMapCars--;
						car1.SetActive(false);
						// The image's renderer is hidden while its car is chosen and shown again
						// when the car is deselected, so the image reflects the selection state.
						hitTransform.gameObject.GetComponent<Renderer>().enabled = true;
					}
					else
					{
						car1Enabled = true;
						inMapCars++;
						car1.SetActive(true);
						hitTransform.gameObject.GetComponent<Renderer>().enabled = false;
					}
				}
				else if(hitName == "Car_2_Image")
				{
					AudioManager.Instance.PlayOneShotAudio(CarSelClip);
					if(car2Enabled)
					{
						car2Enabled = false;
						inMapCars--;
						car2.SetActive(false);
						hitTransform.gameObject.GetComponent<Renderer>().enabled = true;
					}
					else
					{
						car2Enabled = true;
						inMapCars++;
						car2.SetActive(true);
						hitTransform.gameObject.GetComponent<Renderer>().enabled = false;
					}
				}
				else if(hitName == "Car_3_Image")
				{
					AudioManager.Instance.PlayOneShotAudio(CarSelClip);
					if(car3Enabled)
					{
						car3.SetActive(false);
						inMapCars--;
						hitTransform.gameObject.GetComponent<Renderer>().enabled = true;
						car3Enabled = false;
					}
					else
					{
						car3Enabled = true;
						car3.SetActive(true);
						inMapCars++;
						hitTransform.gameObject.GetComponent<Renderer>().enabled = false;
					}
				}
				else if(hitName == "Car_4_Image")
				{
					AudioManager.Instance.PlayOneShotAudio(CarSelClip);
					if(car4Enabled)
					{
						car4.SetActive(false);
						inMapCars--;
						hitTransform.gameObject.GetComponent<Renderer>().enabled = true;
						car4Enabled = false;
					}
					else
					{
						car4Enabled = true;
						car4.SetActive(true);
						inMapCars++;
						hitTransform.gameObject.GetComponent<Renderer>().enabled = false;
					}
				}
		    }
		}
		// Runs every frame, not only on clicks: it scales the button to (2,2,1) when one or more
		// cars are chosen and to zero when none are, each over 0.2 s on the shared curve.
		if(car1Enabled || car2Enabled || car3Enabled || car4Enabled)
		{
			Animation2D.DoAnimate(playButton.transform, new Vector3(2,2,1), Animation2D.AnimationMode.LocalScale, false, 0, curve, 0.2f, Vector3.one);
		}
		else
		{
			Animation2D.DoAnimate(playButton.transform, Vector3.zero, Animation2D.AnimationMode.LocalScale, false, 0, curve, 0.2f, Vector3.one);
		}
	}

	void OnDisable()
	{
		// carRunButtons follow car order, index 0 for car1 through 3 for car4; only the run
		// buttons of chosen cars stay active for the race.
		if(!car1Enabled){
			carRunButtons[0].SetActive(false);
		}
		if(!car2Enabled){
			carRunButtons[1].SetActive(false);
		}
		if(!car3Enabled){
			carRunButtons[2].SetActive(false);
		}
		if(!car4Enabled){
			carRunButtons[3].SetActive(false);
		}
		Car1SelBtn.SetActive(false);
		Car2SelBtn.SetActive(false);
		Car3SelBtn.SetActive(false);
		Car4SelBtn.SetActive(false);
	}
}
