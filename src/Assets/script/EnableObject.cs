using UnityEngine;

/// <summary>
/// While this object is active, the garage UI, scrollers, camera movement and service handler are
/// off. OnDisable restores them.
/// </summary>
public class EnableObject : MonoBehaviour 
{

	public GameObject accessoriesScrollScript;
	public GameObject tireScrollScript;
	public GameObject returnToGarage;
	public GameObject UIParentOfButton;
	public MovementOfCam cameraMovementScript;
	public ServiceHandler serviceHandlerScript;

	public GameObject[] serviceOfEngine ;
	public GameObject servicePopupForEngine;
	private int isServiceActive;

	/// <summary>
	/// Disable scrollbar script for opening and closing of accesories....
	/// make closing button active....
	/// Disable UI Of game...
	/// disable camera movement script....
	/// Disable Service handler script....
	/// </summary>
	void OnEnable() 
	{
		accessoriesScrollScript.SetActive (false);
		tireScrollScript.SetActive (false);
		returnToGarage.SetActive (true);
		UIParentOfButton.SetActive (false);
		cameraMovementScript.enabled = false;
		serviceHandlerScript.enabled = false;
		

	}

	/// <summary>
	/// /On disable set all values to normal which are passed from OnEnable method
	/// </summary>
	void OnDisable() 
	{
		// Recounted from zero on every disable.
		isServiceActive = 0;
		///Check if any engine service is unchecked or not...
		for(int i =0 ;i<5;i++)			
		{
			// Only the first five entries are read, so serviceOfEngine needs at least five
			// elements.
			if(serviceOfEngine[i].activeSelf)
			{
				isServiceActive++;
			}
		}
		///if all is checked then popup is disables....
		if(isServiceActive ==0)
		{
			// Hidden only when none of the five is active; otherwise the popup is left as it is.
			servicePopupForEngine.SetActive(false);
		}

		accessoriesScrollScript.SetActive (true);
		tireScrollScript.SetActive (true);
		returnToGarage.SetActive (false);
		UIParentOfButton.SetActive (true);
		cameraMovementScript.enabled = true;
		serviceHandlerScript.enabled = true;

	}
	
}
