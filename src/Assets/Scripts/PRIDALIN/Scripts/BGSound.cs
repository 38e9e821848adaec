using UnityEngine;

public class BGSound : MonoBehaviour
{

    public AudioClip BGAudioClip;

    // Use this for initialization
    void Start()
    {
        // Relies on AudioManager.Instance being set. Awake runs before any Start in the same scene
        // load.
        AudioManager.Instance.PlayBGAudio(BGAudioClip);
    }

}
