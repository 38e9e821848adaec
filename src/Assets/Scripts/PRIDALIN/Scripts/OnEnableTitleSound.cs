/*
 * One second after Start, asks the AudioManager to play the title clip.
 */
using UnityEngine;

public class OnEnableTitleSound : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("TitlePlay", 1f);
    }

    void TitlePlay()
    {
        AudioManager.Instance.TitlePlay();
    }
}
