/*
 * Runs a drag-to-scroll carousel of ten pooled items along local x. Awake loads the wrap bounds
 * from PlayerPrefs, or seeds them on first run. Each Update that the mouse is held over an object
 * with this object's name turns horizontal mouse movement into a clamped velocity `max`. Every
 * item that passes a bound is wrapped by the bound width, and its two child renderers are shown
 * only inside a fixed window. Items are then eased by `max`, which decays each frame. OnEnable
 * turns on extra items from a stored count, and OnDisable saves the bounds and restores the
 * starting layout.
 */
using UnityEngine;
using PRIDALIN;

public class CircularScrollTire : MonoBehaviour {	
		
float speed;
/// <summary>
/// Multiplier applied to the raw Mouse X reading in maxSpeed, before the ±1.5 clamp.
/// </summary>
public float speeder = 2f;
/// <summary>
/// Code indexes elements 0 to 9 directly, and each element must have at least two children carrying
/// a Renderer.
/// </summary>
public Transform[] PoolObjects = new Transform[10];
/// <summary>
/// Current scroll velocity in local x units. It stays within [-1.5, 1.5], is zeroed on each press
/// and decays by 2% per frame.
/// </summary>
float max;
float extraPosMax; 
float extraPosMin; 
/// <summary>
/// Static, so every instance shares these bounds. They are persisted under "maxValTire" and
/// "minValTire".
/// </summary>
public static float maxPoint;
public static float minPoint;
	
	RaycastHit hit;
	/// <summary>
	/// First run stores -166 and -181 and sets the active count to 0. Later runs read the stored
	/// bounds back.
	/// </summary>
	void Awake () {
	if(PlayerPrefs.HasKey("maxValTire") == false){
		maxPoint =-166f;
		minPoint =-181f;
		PlayerPrefs.SetFloat("maxValTire", maxPoint);
		PlayerPrefs.SetFloat("minValTire", minPoint);
		PlayerPrefs.SetInt("noOfActiveTire", 0);
	}
	else{
		maxPoint = PlayerPrefs.GetFloat("maxValTire");
		minPoint = PlayerPrefs.GetFloat("minValTire");
	}		
}		
		void Update () {
	
			if(InputX.GetMouseButton(0)){
			Ray ray = Camera.main.ScreenPointToRay(InputX.mousePosition);
			if (Physics.Raycast (ray, out hit)) {				
			// The hit is matched by GameObject name, so any same-named object also starts a drag.
			if(hit.collider.gameObject.name == transform.gameObject.name && InputX.GetMouseButton(0)){
			speed = Input.GetAxis("Mouse X");				
			maxSpeed(speed);
				}
			}
			}
			
		// A new press zeroes the velocity, so a click stops any coasting.
		if(InputX.GetMouseButtonDown(0)){
		max = 0;
		}
			foreach(Transform pos in PoolObjects){
				// With the default bounds, extraPosMax is x-15 and extraPosMin is x+15. For
				// example, local x 3 wraps to -12 or 18.
				extraPosMax = pos.localPosition.x - maxPoint+minPoint;
				extraPosMin = pos.localPosition.x - minPoint+maxPoint;
				// The window uses the literals -181 and -166, not minPoint and maxPoint, so
				// changing the stored bounds does not move it.
				if(pos.position.x<-181f){
					pos.GetChild(0).gameObject.GetComponent<Renderer>().enabled =false;
					pos.GetChild(1).gameObject.GetComponent<Renderer>().enabled =false;
			
				}
				else if(pos.position.x >-166f){
					pos.GetChild(0).gameObject.GetComponent<Renderer>().enabled =false;
					pos.GetChild(1).gameObject.GetComponent<Renderer>().enabled =false;
				}
				else{
					pos.GetChild(0).gameObject.GetComponent<Renderer>().enabled =true;
					pos.GetChild(1).gameObject.GetComponent<Renderer>().enabled =true;
				}
				
			// The test uses world x but the shift is applied to local x. They match only when the
			// parent maps local x to world x one to one.
			if(pos.position.x > maxPoint){
			pos.localPosition =new Vector3(extraPosMax, pos.localPosition.y, pos.localPosition.z);
			}
			if(pos.position.x  <minPoint){
			pos.localPosition =new Vector3(extraPosMin, pos.localPosition.y, pos.localPosition.z);
			}
			
			}			
			// Lerp moves each item about max·deltaTime·7 per frame. At 60 fps with max 1.5 that is
			// roughly 0.175 units. Max then falls to 1.47.
			if(max!=0){			
			foreach(Transform pos1 in PoolObjects){
			Vector3 temp= pos1.localPosition;			
			pos1.localPosition =Vector3.Lerp(pos1.localPosition,new Vector3(temp.x+max,temp.y,temp.z ),Time.deltaTime*7F);			
			}
			max -=max* 0.02f;
			}
		
		}
		
	
	
	 /// <summary>
	 /// The new reading wins if it is larger in its own sign direction than the current max. It is
	 /// compared with the already-scaled max. With speeder 2: s=0.4 gives 0.8, then s=0.5 keeps
	 /// 0.8, and s=-0.1 reverses to -0.2. s=1 gives 2, which is clamped to 1.5.
	 /// </summary>
	 void maxSpeed(float s) {
        if (s > 0) {
            if (s > max)
                max = s*speeder;
        } else{
            if (s < max)
                max = s*speeder;
        }
        if (max > 1.5f)
            max = 1.5f;        
		else if(max < -1.5f)
			max = -1.5f;        

    }
	
	/// <summary>
	/// Starts a 0.5 drift. A count of n from 1 to 5 activates items 5 to 4+n. Counts above 5
	/// activate all five without placing them, and 0 or below activates none.
	/// </summary>
	void OnEnable () 
	{		
		max = 0.5f;
		int activenum = PlayerPrefs.GetInt("noOfActiveTire");
		switch(activenum){		
			case 1:
			PoolObjects[5].gameObject.SetActive(true);
			PoolObjects[5].localPosition = new Vector3(-13f, 0.5f, 3.77f);
				break;
				
			case 2:
			PoolObjects[5].gameObject.SetActive(true);
			PoolObjects[6].gameObject.SetActive(true);
			PoolObjects[6].localPosition = new Vector3(-16f, 0.5f, 3.77f);
				break;
				
				case 3:
			PoolObjects[5].gameObject.SetActive(true);
			PoolObjects[6].gameObject.SetActive(true);
			PoolObjects[7].gameObject.SetActive(true);
			PoolObjects[7].localPosition = new Vector3(-19f, 0.5f, 3.77f);
				break;
				
				
				case 4:
			PoolObjects[5].gameObject.SetActive(true);
			PoolObjects[6].gameObject.SetActive(true);
			PoolObjects[7].gameObject.SetActive(true);
			PoolObjects[8].gameObject.SetActive(true);
			PoolObjects[8].localPosition = new Vector3(-22f, 0.5f, 3.77f);
				break;
				
				case 5:
			PoolObjects[5].gameObject.SetActive(true);
			PoolObjects[6].gameObject.SetActive(true);
			PoolObjects[7].gameObject.SetActive(true);
			PoolObjects[8].gameObject.SetActive(true);
			PoolObjects[9].gameObject.SetActive(true);
			PoolObjects[9].localPosition = new Vector3(-25f, 0.5f, 3.77f);
				break;
				
				default:
				if(activenum > 5){
			PoolObjects[5].gameObject.SetActive(true);
			PoolObjects[6].gameObject.SetActive(true);
			PoolObjects[7].gameObject.SetActive(true);
			PoolObjects[8].gameObject.SetActive(true);
			PoolObjects[9].gameObject.SetActive(true);
			
				}
			break;
		}			
	}
	
	/// <summary>
	/// Saves the bounds, which stay as loaded unless other code assigns the static fields. Items go
	/// back to 3-unit spacing from x=2 to x=-25, with only the first five visible.
	/// </summary>
	void OnDisable(){
		
		PlayerPrefs.SetFloat("maxValTire", maxPoint);
		PlayerPrefs.SetFloat("minValTire", minPoint);
		PoolObjects[0].localPosition = new Vector3(2f, 0.5f, 3.77f);
		PoolObjects[1].localPosition = new Vector3(-1f, 0.5f, 3.77f);
		PoolObjects[2].localPosition = new Vector3(-4f, 0.5f, 3.77f);
		PoolObjects[3].localPosition = new Vector3(-7f, 0.5f, 3.77f);
		PoolObjects[4].localPosition = new Vector3(-10f, 0.5f, 3.77f);
		
		PoolObjects[5].localPosition = new Vector3(-13f, 0.5f, 3.77f);
		PoolObjects[6].localPosition = new Vector3(-16f, 0.5f, 3.77f);
		PoolObjects[7].localPosition = new Vector3(-19f, 0.5f, 3.77f);
		PoolObjects[8].localPosition = new Vector3(-22f, 0.5f, 3.77f);
		PoolObjects[9].localPosition = new Vector3(-25f, 0.5f, 3.77f);

		PoolObjects[0].GetChild(0).gameObject.GetComponent<Renderer>().enabled =true;		
		PoolObjects[1].GetChild(0).gameObject.GetComponent<Renderer>().enabled =true;
		PoolObjects[2].GetChild(0).gameObject.GetComponent<Renderer>().enabled =true;		
		PoolObjects[3].GetChild(0).gameObject.GetComponent<Renderer>().enabled =true;
		PoolObjects[4].GetChild(0).gameObject.GetComponent<Renderer>().enabled =true;
		
		PoolObjects[5].GetChild(0).gameObject.GetComponent<Renderer>().enabled =false;		
		PoolObjects[6].GetChild(0).gameObject.GetComponent<Renderer>().enabled =false;
		PoolObjects[7].GetChild(0).gameObject.GetComponent<Renderer>().enabled =false;		
		PoolObjects[8].GetChild(0).gameObject.GetComponent<Renderer>().enabled =false;
		PoolObjects[9].GetChild(0).gameObject.GetComponent<Renderer>().enabled =false;
		
		
		PoolObjects[0].GetChild(1).gameObject.GetComponent<Renderer>().enabled =true;		
		PoolObjects[1].GetChild(1).gameObject.GetComponent<Renderer>().enabled =true;
		PoolObjects[2].GetChild(1).gameObject.GetComponent<Renderer>().enabled =true;		
		PoolObjects[3].GetChild(1).gameObject.GetComponent<Renderer>().enabled =true;
		PoolObjects[4].GetChild(1).gameObject.GetComponent<Renderer>().enabled =true;
		
		PoolObjects[5].GetChild(1).gameObject.GetComponent<Renderer>().enabled =false;		
		PoolObjects[6].GetChild(1).gameObject.GetComponent<Renderer>().enabled =false;
		PoolObjects[7].GetChild(1).gameObject.GetComponent<Renderer>().enabled =false;		
		PoolObjects[8].GetChild(1).gameObject.GetComponent<Renderer>().enabled =false;
		PoolObjects[9].GetChild(1).gameObject.GetComponent<Renderer>().enabled =false;
	}
		
	}
