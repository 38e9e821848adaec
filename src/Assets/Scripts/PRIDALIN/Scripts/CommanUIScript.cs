/*
 * Turns taps on menu objects into AdsUIManager calls chosen by each object's tag, playing the
 * button sound first. Start caches the tag and the original scale. Objects named shopMenu or
 * MultiLanguage grow by 0.1 on x and y while pressed and return to the cached scale on release.
 * Every handler does nothing while InputX.enabled is false.
 */
using UnityEngine;
using PRIDALIN;

public class CommanUIScript : MonoBehaviour
{

    public AdsUIManager uiScript;
    private string gameObjectTag;
    private Vector3 pos;
    public AudioClip ButtonClip;

    void Start()
    {
        // The scale is cached once, so every release restores the Start scale and overwrites any
        // scale set elsewhere in the meantime.
        pos = transform.localScale;
        gameObjectTag = gameObject.tag;
    }

    void OnMouseDown()
    {
        if (InputX.enabled)
        {
            if (transform.name == "shopMenu")
            {
                // A scale of (1,1,1), for example, becomes (1.1,1.1,1) while held.
                transform.localScale = new Vector3(pos.x + 0.1f, pos.y + 0.1f, pos.z);
            }
            else if (transform.name == "MultiLanguage"){
                transform.localScale = new Vector3(pos.x + 0.1f, pos.y + 0.1f, pos.z);
            }
        }
    }

    void OnMouseUp()
    {
        if (InputX.enabled)
        {

            if (transform.name == "shopMenu")
            {
                transform.localScale = pos;
            }
            else if (transform.name == "MultiLanguage"){
                transform.localScale = pos;
            }
        }
    }

    void OnMouseUpAsButton()
    {
        if (InputX.enabled)
        {
            // OnMouseUpAsButton fires only when the release lands on the same collider, so the
            // scale reset repeats OnMouseUp's.
            if (transform.name == "shopMenu")
            {
                transform.localScale = pos;
            }
            else if (transform.name == "MultiLanguage"){
                transform.localScale = pos;
            }
        }
        if (!InputX.enabled)
        {
            return;
        }
        // An object carries a single tag, so at most one of these branches runs per tap.
        if (gameObjectTag == "RestoreButton")
        {
            AudioManager.Instance.PlayOneShotAudio(ButtonClip);
            uiScript.RestoreButtonPress();
        }

        if (gameObjectTag == "RemoveAdsButton")
        {
            AudioManager.Instance.PlayOneShotAudio(ButtonClip);
            uiScript.RemoveAdsPress();
        }

        if (gameObjectTag == "CloseButton")
        {
            AudioManager.Instance.PlayOneShotAudio(ButtonClip);
            uiScript.ShopCloseButtonPress();
        }

        if (gameObjectTag == "ShopButton")
        {
            AudioManager.Instance.PlayOneShotAudio(ButtonClip);
            uiScript.ShopButtonPress();
        }
        if (gameObjectTag == "LocalizationButton")
        {
            AudioManager.Instance.PlayOneShotAudio(ButtonClip);
            uiScript.LocalizationButtonPress();
        }
        if (gameObjectTag == "MoreButton")
        {
            AudioManager.Instance.PlayOneShotAudio(ButtonClip);
            uiScript.ShowMoreAppPress();
        }
    }
}
