/*
 * Acts as the play button. A press enlarges it and a release restores it; a full click plays
 * particles and a sound, pulses the button, then ends the home view and loads the "CarGarage"
 * scene. Press, release and click effects apply only while InputX.enabled is true, though the
 * click always restores the resting scale first.
 */
using System.Collections;
using UnityEngine;
using PRIDALIN;

public class PlayButtonPlayScreen : MonoBehaviour
{
    public ParticleSystem ButtonParticle;
    public AudioClip PlayButtonClip;
    public _LoadScenes loadScene;
    private Vector3 pos;
    void Start()
    {
        // Resting scale, used by every press and release.
        pos = transform.localScale;
    }

    void OnMouseDown()
    {
        if (InputX.enabled == true)
        {
            // Grows x and y by 0.1 and leaves z unchanged.
            transform.localScale = new Vector3(pos.x + .1f, pos.y + .1f, pos.z);
        }
    }

    void OnMouseUp()
    {
        if (InputX.enabled == true)
        {
            transform.localScale = pos;
        }
    }

    void OnMouseUpAsButton()
    {
        // Reset before the check, so ScalingOfButton's tempScale starts from the resting scale.
        transform.localScale = pos;
        if (InputX.enabled == true)
        {
            ButtonParticle.Play();
            StartCoroutine(ScalingOfButton(transform));
            AudioManager.Instance.PlayOneShotAudio(PlayButtonClip);
        }
    }

    /// <summary>
    /// The collider is off for the whole pulse, so repeat clicks are ignored. The button shows at
    /// 0.5 of its size for 0.1 s, then at 0.55 for 0.1 s, then restored for 0.2 s, and only then
    /// does the scene load.
    /// </summary>
    IEnumerator ScalingOfButton(Transform trans)
    {
        transform.gameObject.GetComponent<BoxCollider>().enabled = false;
        Vector3 tempScale = trans.localScale;
        trans.localScale = trans.localScale * 0.5f;
        yield return new WaitForSeconds(0.1f);
        trans.localScale = trans.localScale * 1.1f;
        yield return new WaitForSeconds(.1f);
        trans.localScale = tempScale;
        yield return new WaitForSeconds(.2f);
        transform.gameObject.GetComponent<BoxCollider>().enabled = true;
        PRIDALINExitPopupInteraction.HomeViewEnded();
        loadScene.Load("CarGarage");
    } 
}
