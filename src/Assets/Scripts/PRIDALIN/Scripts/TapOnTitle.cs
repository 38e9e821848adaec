/*
 * Starts the background music in Start. Each tap on the title plays the title sound and shrinks
 * the title to 80% for 0.2 seconds. The BoxCollider stays disabled during this pulse, so taps in
 * between are ignored and cannot overwrite the saved scale.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class TapOnTitle : MonoBehaviour
{

    public AudioClip TitleClip;
    public AudioClip BGAudioClip;

    void Start()
    {
        AudioManager.Instance.PlayBGAudio(BGAudioClip);
    }

    void OnMouseUpAsButton()
    {
        if (InputX.enabled)
        {
            transform.gameObject.GetComponent<BoxCollider>().enabled = false;
            AudioManager.Instance.TitlePlay();
            StartCoroutine(TitlePopUp());
        }
    }

    IEnumerator TitlePopUp()
    {
        Vector3 scale = transform.localScale;
        transform.localScale = transform.localScale * 0.8f;
        yield return new WaitForSeconds(0.2f);
        transform.localScale = scale;
        transform.gameObject.GetComponent<BoxCollider>().enabled = true;
    }
}
