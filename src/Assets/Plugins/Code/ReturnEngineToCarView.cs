/*
 * Returns from the engine view. Each time the object is enabled, it fades fadeMaterial alpha down
 * from 1. A click, if InputX is enabled, pulses the button and after about a second switches from
 * the engine camera back to the main camera. It then re-enables InputX and shows the main-screen
 * buttons, reversing the swap made by MovementOfCam's EngineOption branch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;

public class ReturnEngineToCarView : MonoBehaviour
{
    public GameObject camForEngine,mainCamera,CarRacingViewButton, SetActiveTrueMainScreenButton;
    public AudioClip ButtonClip;
    public Material fadeMaterial;
    private Vector3 pos;
    private void OnEnable()
    {
        StartCoroutine(fadeMat());
    }

    void Start()
    {
        // Resting scale; the press and release scaling act whether or not InputX is enabled.
        pos = transform.localScale;
    }



    void OnMouseDown()
    {
        transform.localScale = new Vector3(pos.x + .1f, pos.y + .1f, pos.z);
    }

    void OnMouseUp()
    {
        transform.localScale = pos;
    }

    void OnMouseUpAsButton()
    {
        transform.localScale = pos;
        if (InputX.enabled == true)
        {
            StartCoroutine(ScalingOfButton(transform));
            // The collider stays off until the pulse ends, so repeat clicks are ignored.
            transform.gameObject.GetComponent<BoxCollider>().enabled = false;
            AudioManager.Instance.PlayOneShotAudio(ButtonClip);
        }
    }

    /// <summary>
    /// Shows the button at 0.9 of its size, then at 0.9 × 1.2 = 1.08, for 0.05 s each, then
    /// restores it and waits one second before switching views.
    /// </summary>
    IEnumerator ScalingOfButton(Transform trans)
    {
        Vector3 tempScale = trans.localScale;
        trans.localScale = trans.localScale * 0.9f;
        yield return new WaitForSeconds(.05f);
        trans.localScale = trans.localScale * 1.2f;
        yield return new WaitForSeconds(.05f);
        trans.localScale = tempScale;
        yield return new WaitForSeconds(1);
        transform.gameObject.GetComponent<BoxCollider>().enabled = true;
        camForEngine.SetActive(false);
        mainCamera.SetActive(true);
        InputX.enabled = true;
        CarRacingViewButton.SetActive(true);
        SetActiveTrueMainScreenButton.SetActive(true);

    }



    /// <summary>
    /// Alpha starts at 1 and drops by 0.1 ten times, 0.1 s apart.
    /// </summary>
    IEnumerator fadeMat()
    {

        Color c = fadeMaterial.color;
        c.a = 1;
        for (int i = 0; i < 10; i++)
        {
            c.a = c.a - .1f;
            fadeMaterial.color = c;
            yield return new WaitForSeconds(.1f);
        }

    }

}
