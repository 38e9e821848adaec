/*
 * Scrolls a pool of accessory objects horizontally as an endless carousel. Dragging the mouse over
 * this object's collider sets a velocity, max, which moves every object each frame and decays by 2
 * percent per frame. Objects that cross the maxPoint/minPoint band jump to the other end, and
 * those outside the band are hidden. The band limits and the number of unlocked extras persist in
 * PlayerPrefs; OnEnable applies them and OnDisable saves them and restores the default layout.
 */
using UnityEngine;
using PRIDALIN;

public class CircularScroll : MonoBehaviour {
    float speed ;
    float max;
    public float speeder = 2;
    /// <summary>
    /// The band's world-x limits; their default span of 14 sets how far a wrapped object jumps.
    /// </summary>
    public static float maxPoint = -231.5f;
    public static float minPoint = -245.5f;
	public static bool isPurchased = false;
    public Transform [] PoolObjects;
    void Start()
    {        
    }

	// Update is called once per frame
	void Update () {
		    
        if (InputX.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(InputX.mousePosition);

            if (Physics.Raycast(ray,out hit))
            {
                // Only drags that start over an object named like this one steer the carousel.
                if (hit.collider.gameObject.name == this.transform.gameObject.name)
                {
                    if (InputX.GetMouseButton(0))
                    {
                        speed = Input.GetAxis("Mouse X");
                        maxSpeed(speed);
                    }
                 
                }
            }
        }
        // A fresh press clears any leftover momentum; this check runs after the drag handling in
        // the same frame.
        if (InputX.GetMouseButtonDown(0))
            max = 0;

		foreach (Transform t in PoolObjects) {
			// Shifts by the band width; with the defaults, local x minus 14 or plus 14.
			extraPosMax = t.localPosition.x - maxPoint + minPoint;
			extraPosMin = t.localPosition.x - minPoint + maxPoint;
			// Visibility uses fixed limits equal to the default band values, not maxPoint or
			// minPoint.
			if (t.position.x < -245.5f) {
				t.gameObject.SetActive (false);
			} else if (t.position.x > -231.5f) {
				t.gameObject.SetActive (false);
			} else {
				t.gameObject.SetActive (true);
			}

			if (t.position.x > maxPoint) {
				t.localPosition = new Vector3 (extraPosMax, t.localPosition.y, t.localPosition.z);
			}
			if (t.position.x < minPoint) {
				t.localPosition = new Vector3 (extraPosMin, t.localPosition.y, t.localPosition.z);
			}



		}
  
        if (max != 0)
        {
            foreach (Transform t in PoolObjects)
            {
                Vector3 pos = t.localPosition;
                // Lerp with t = deltaTime × 7 moves each object by about max × 0.117 at 60 frames
                // per second, for example 0.175 units when max is 1.5.
                t.localPosition = Vector3.Lerp(t.localPosition, new Vector3(pos.x + max, pos.y, pos.z), Time.deltaTime * 7);

            }
            // A 2 percent decay per frame shrinks max toward zero without reaching it exactly.
            max = max - max * 0.02f;
        }

	}
	float extraPosMax,extraPosMin;
    RaycastHit hit;
	/// <summary>
	/// Replaces max only when the raw delta is beyond it in the drag direction, scaled by speeder.
	/// With speeder 2, a delta of 0.5 gives 1.0 and a delta of 0.9 gives 1.8, which the clamp cuts
	/// to 1.5.
	/// </summary>
	void maxSpeed(float s){

		if(s > 0){
			if(s > max)
				max = s * speeder;
		}
		else{
			if(s < max)
				max = s * speeder;
		}


		if(max >1.5f)
			max = 1.5f;
		if(max <-1.5f)
			max = -1.5f;
	}

    /// <summary>
    /// On first run it stores the default limits and a zero unlock count; otherwise it loads the
    /// saved limits. It then gives the carousel a starting drift of 0.5.
    /// </summary>
    void OnEnable()
    {
        if (PlayerPrefs.HasKey("maxValAccessories") == false)
        {
			PlayerPrefs.SetFloat("maxValAccessories",maxPoint);
            PlayerPrefs.SetFloat("minValAccessories",minPoint);
			PlayerPrefs.SetInt ("noOfActiveAccessories", 0);
        }
        else
        {
            maxPoint = PlayerPrefs.GetFloat("maxValAccessories");
            minPoint = PlayerPrefs.GetFloat("minValAccessories");
        }
        max = 0.5f;
		// With n unlocked, renderers 7 to 6+n are shown and the newest one is placed at x = -5 -
		// 2n, for example -9 for n = 2. PoolObjects needs at least 12 entries.
		int noOfActive = PlayerPrefs.GetInt ("noOfActiveAccessories");
		switch (noOfActive)
		{
		case 1 :
			PoolObjects [7].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [7].localPosition = new Vector3 (-7f, 1f, 18f);
			break;
		case 2 :
			PoolObjects [7].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [8].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [8].localPosition = new Vector3 (-9f, 1f, 18f);
			break;
		case 3 :
			PoolObjects [7].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [8].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [9].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [9].localPosition = new Vector3 (-11f, 1f, 18f);
			break;
		case 4 :
			PoolObjects [7].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [8].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [9].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [10].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [10].localPosition = new Vector3 (-13f, 1f, 18f);
			break;
		case 5 :
			PoolObjects [7].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [8].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [9].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [10].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [11].gameObject.GetComponent<Renderer> ().enabled = true;
			PoolObjects [11].localPosition = new Vector3 (-15f, 1f, 18f);
			break;
		// More than five shows all five extras without moving any of them; zero or a negative
		// count shows none.
		default :
			if (noOfActive > 5) {
				PoolObjects [7].gameObject.GetComponent<Renderer> ().enabled = true;
				PoolObjects [8].gameObject.GetComponent<Renderer> ().enabled = true;
				PoolObjects [9].gameObject.GetComponent<Renderer> ().enabled = true;
				PoolObjects [10].gameObject.GetComponent<Renderer> ().enabled = true;
				PoolObjects [11].gameObject.GetComponent<Renderer> ().enabled = true;
			}
			break;
		}
    }

    /// <summary>
    /// Saves the limits, then restores the default layout: slots at x 7 down to -15 in steps of 2,
    /// the first seven active and the five extras hidden until OnEnable reveals them.
    /// </summary>
    void OnDisable()
    {
        PlayerPrefs.SetFloat("maxValAccessories", maxPoint);
        PlayerPrefs.SetFloat("minValAccessories", minPoint);

		PoolObjects [0].localPosition = new Vector3 (7f, 0.92f, 18.24f);
		PoolObjects [2].localPosition = new Vector3 (5f, 0.7f, 17.78f);
		PoolObjects [1].localPosition = new Vector3 (3f, 0.45f, 17.08f);
		PoolObjects [4].localPosition = new Vector3 (1f, 1.7f, 18.75f);
		PoolObjects [6].localPosition = new Vector3 (-1f, 0.82f, 18f);
		PoolObjects [5].localPosition = new Vector3 (-3f, 0.3f, 17.8f);
		PoolObjects [3].localPosition = new Vector3 (-5f, 1.3f, 17.7f);
		PoolObjects [7].localPosition = new Vector3 (-7f, 1f, 18f);
		PoolObjects [8].localPosition = new Vector3 (-9f, 1f, 18f);
		PoolObjects [9].localPosition = new Vector3 (-11f, 1f, 18f);
		PoolObjects [10].localPosition = new Vector3 (-13f, 1f, 18f);
		PoolObjects [11].localPosition = new Vector3 (-15f, 1f, 18f);

		PoolObjects [0].gameObject.SetActive (true);
		PoolObjects [1].gameObject.SetActive (true);
		PoolObjects [2].gameObject.SetActive (true);
		PoolObjects [3].gameObject.SetActive (true);
		PoolObjects [4].gameObject.SetActive (true);
		PoolObjects [5].gameObject.SetActive (true);
		PoolObjects [6].gameObject.SetActive (true);

		PoolObjects [7].gameObject.GetComponent<Renderer> ().enabled =false;
		PoolObjects [8].gameObject.GetComponent<Renderer> ().enabled =false;
		PoolObjects [9].gameObject.GetComponent<Renderer> ().enabled =false;
		PoolObjects [10].gameObject.GetComponent<Renderer> ().enabled =false;
		PoolObjects [11].gameObject.GetComponent<Renderer> ().enabled =false;



    }
}
