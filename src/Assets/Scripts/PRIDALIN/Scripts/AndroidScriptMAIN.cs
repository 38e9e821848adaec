/*
 * On Escape, the Android back button, and only while MainScreen is the loaded scene, hands control
 * to the exit popup's HomeViewStarted.
 */
using UnityEngine;
using PRIDALIN;

public class AndroidScriptMAIN : MonoBehaviour
{
    public Transform shopBtn;
    public Transform SoundBtn;
    public Transform multiLangBtn;
    public PRIDALINAnimationCurve curve;
	
    // Update is called once per frame
    void Update()
    {
        if (InputX.GetKeyUp(KeyCode.Escape)&&Application.loadedLevelName=="MainScreen")
        {
            PRIDALINExitPopupInteraction.HomeViewStarted();
         }
    }
}
