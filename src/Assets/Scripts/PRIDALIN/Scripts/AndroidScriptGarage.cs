/*
 * On Escape, the Android back button, loads CarGarage through the assigned _LoadScenes.
 */
using UnityEngine;
using PRIDALIN;


public class AndroidScriptGarage : MonoBehaviour {

    public _LoadScenes loadScene;

    void Update()
    {
        if (InputX.GetKeyUp(KeyCode.Escape))
        {
            loadScene.Load("CarGarage");
        }
    }
}
