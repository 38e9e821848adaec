/*
 * Makes the Escape key, Android's back button, close the purchase menu if it is open and otherwise
 * load MainScreen; each press does only one of these.
 */
using UnityEngine;
using PRIDALIN;


public class AndroidScript : MonoBehaviour
{

    public _LoadScenes loadScene;
    public GameObject purchaseMenu;

    void Update()
    {
        if (InputX.GetKeyUp(KeyCode.Escape))
        {
            if (purchaseMenu.activeSelf)
            {
                purchaseMenu.SetActive(false);
            }
            else
            {
                Application.LoadLevel("MainScreen");
            }
        }
    }
}
