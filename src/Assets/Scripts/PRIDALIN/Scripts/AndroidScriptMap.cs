using UnityEngine;
using PRIDALIN;


public class AndroidScriptMap : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {

        // Back always loads the UI_SCENE_CARRACING scene.
        if (InputX.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel("UI_SCENE_CARRACING");
        }
    }
}
