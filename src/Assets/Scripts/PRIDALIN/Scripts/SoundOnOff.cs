/*
 * Toggles sound on and off, storing the state in PlayerPrefs under "sound", where 0 means on and 1
 * means off. It applies the state to the AudioManager and shows the matching material. Start
 * treats a missing key as on and writes 0; each tap flips the stored value.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class SoundOnOff : MonoBehaviour
{

    public AudioClip ButtonClip;
    public Material SoundOn;
    public Material SoundOff;
    private Vector3 pos;

    void Start()
    {
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 0);
            AudioManager.Instance.Sound_State(true);
            GetComponent<Renderer>().material = SoundOn;
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioManager.Instance.Sound_State(false);
            GetComponent<Renderer>().material = SoundOff;
        }
        else
        {
            AudioManager.Instance.Sound_State(true);
            GetComponent<Renderer>().material = SoundOn;
        }
        // Scale is cached after the material is set; OnMouseDown grows the button by 0.1 on x and
        // y from it.
        pos = transform.localScale;
    }

    void OnMouseDown()
    {
        if (InputX.enabled)
        {
            transform.localScale = new Vector3(pos.x + 0.1f, pos.y + 0.1f, pos.z);
        }
    }

    void OnMouseUp()
    {
        if (InputX.enabled)
        {
            transform.localScale = pos;
        }
    }

    void OnMouseUpAsButton()
    {
        if (InputX.enabled)
        {
            // The coroutine runs its toggle at once, up to its yield, so sound has already flipped
            // before the click plays; when the new state is off the listener volume is 0 and the
            // click is silent.
            StartCoroutine(ScalingOfButton());
            transform.localScale = pos;
            AudioManager.Instance.PlayOneShotAudio(ButtonClip);
        }
    }

    IEnumerator ScalingOfButton()
    {
        // Any stored value other than 0 counts as off here, so the next tap writes 0 and turns
        // sound on.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
            AudioManager.Instance.Sound_State(false);
            GetComponent<Renderer>().material = SoundOff;
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            AudioManager.Instance.Sound_State(true);
            GetComponent<Renderer>().material = SoundOn;
        }
        yield return new WaitForEndOfFrame();
    }
}
