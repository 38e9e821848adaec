/*
 * Plays all game audio through the static Instance, using separate sources for background music,
 * effects, voice lines, ambience, four cars and one extra looping channel. Most play methods stop
 * their source, set loop and clip, then play, so a new clip replaces the old one. The car, Other,
 * VocalClip and TitlePlay methods instead do nothing while their source is already playing. Muting
 * goes through AudioListener.volume, which silences every source at once, and each scene load
 * stops voice and effects.
 */
using UnityEngine;
using PRIDALIN.Promotion;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource audioSource_BG;

    public AudioSource audioSource_SFX, audioSource_Vocal, audioSource_Ambience, Other;

    public AudioSource Car1, Car2, Car3, Car4;

    public AudioClip[] AppriciationVocal;

    public AudioClip[] VocalSound;
    public AudioClip CarRunAudio;
    public AudioClip titileClip;
    public AudioClip buttonClip, particleClip;

    public bool SoundState = true;

    void Awake()
    {
        // The first instance becomes Instance; later instances leave it unchanged and are not
        // destroyed.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Background music plays at a fifth of full volume.
        audioSource_BG.volume = 0.2f;
        // Passes buttonClip and 1 to the promotion config, the same call AdsUIManager makes with
        // its own clip.
        PRIDALINPromotionExtraConfig.Instance.SetConfig(buttonClip, 1f);
    }

    public void PlayOneShotAudio(AudioClip _audioClip)
    {
        audioSource_SFX.loop = false;
        // PlayOneShot layers over whatever is already on this source and does not loop, so several
        // effects can overlap; loop is still cleared here for later Play calls.
        audioSource_SFX.PlayOneShot(_audioClip, 1.0f);
    }

    public void StopClip()
    {
   
        audioSource_SFX.Stop();
    }

    public void PlayLoopableAudio(AudioClip _audioClip)
    {
      
        // The SFX source is shared with one-shots and TitlePlay, so starting a loop first stops
        // whatever is on it.
        audioSource_SFX.Stop();
        audioSource_SFX.loop = true;
        audioSource_SFX.clip = _audioClip;
        audioSource_SFX.Play();
    }

    public void StopLoopableAudio()
    {
   
        audioSource_SFX.Stop();
        // Clearing loop keeps the next clip started with Play on this source from repeating.
        audioSource_SFX.loop = false;
    }

    public void PlayBGAudio(AudioClip _audioClip)
    {

        audioSource_BG.Stop();
        audioSource_BG.loop = true;
        audioSource_BG.clip = _audioClip;
        audioSource_BG.Play();
    }

    public void PlayVocalAudio(AudioClip _audioClip)
    {
      
        audioSource_Vocal.Stop();
        audioSource_Vocal.loop = false;
        audioSource_Vocal.clip = _audioClip;
        audioSource_Vocal.Play();
    }

    public void PlayAmbienceBGAudio(AudioClip _audioClip)
    {
     
        audioSource_Ambience.Stop();
        // Ambience volume is set back to 0.3 on every call.
        audioSource_Ambience.volume = 0.3f;
        audioSource_Ambience.loop = true;
        audioSource_Ambience.clip = _audioClip;
        audioSource_Ambience.Play();
    }

    public void PlayAppriciationVocal()
    {
        // Integer Random.Range excludes the maximum, so index runs from 0 to Length-1; with an
        // empty array Range returns 0 and the indexing throws.
        int index = Random.Range(0, AppriciationVocal.Length);
        audioSource_Vocal.Stop();
        audioSource_Vocal.loop = false;
        audioSource_Vocal.clip = AppriciationVocal[index];
        audioSource_Vocal.Play();
    }

    /// <summary>
    /// Volume is set on the global listener, which also mutes sound played by other components;
    /// SoundState records the last choice.
    /// </summary>
    public void Sound_State(bool value)
    {
        if (value)
        {
            SoundState = true;
            AudioListener.volume = 1f;
        }
        else if (!value)
        {
            SoundState = false;
            AudioListener.volume = 0f;
        }
    }

    /// <summary>
    /// Runs after each scene load; background, ambience, car and Other sources keep playing.
    /// </summary>
    void OnLevelWasLoaded()
    {
        audioSource_Vocal.Stop();
        audioSource_SFX.Stop();
    }

    public void Car1Sound()
    {
        // The loop starts only when the source is idle, so calling this every frame keeps one
        // continuous engine sound instead of restarting it.
        if (!Car1.isPlaying)
        {
            Car1.loop = true;
            Car1.clip = CarRunAudio;
            Car1.Play();
        }
    }

    public void Car2Sound()
    {
        if (!Car2.isPlaying)
        {
            Car2.loop = true;
            Car2.clip = CarRunAudio;
            Car2.Play();
        }
    }

    public void Car3Sound()
    {
        if (!Car3.isPlaying)
        {
            Car3.loop = true;
            Car3.clip = CarRunAudio;
            Car3.Play();
        }
    }

    public void Car4Sound()
    {
        if (!Car4.isPlaying)
        {
            Car4.loop = true;
            Car4.clip = CarRunAudio;
            Car4.Play();
        }
    }

    public void StopCar1Sound()
    {
        Car1.Stop();
    }

    public void StopCar2Sound()
    {
        Car2.Stop();
    }
    public void StopCar3Sound()
    {
        Car3.Stop();
    }
    public void StopCar4Sound()
    {
        Car4.Stop();
    }

    public void UpdateSound(AudioClip _clip)
    {
        // A different _clip is ignored while Other is playing; call StopUpdateSound first to
        // switch clips.
        if(!Other.isPlaying){
            Other.loop = true;
            Other.clip = _clip;
            Other.Play();
        }
    }

    public void StopUpdateSound()
    {
        Other.Stop();
    }

    public void VocalClip(int index)
    {
        // While a voice line is playing, new requests are dropped rather than queued; index must
        // lie within VocalSound.
        if(!audioSource_Vocal.isPlaying){
            audioSource_Vocal.loop = false;
            audioSource_Vocal.clip = VocalSound[index];
            audioSource_Vocal.Play();
        }
    }

    public void TitlePlay()
    {
        // Skipped whenever the SFX source is busy, for example with a loop started by
        // PlayLoopableAudio.
        if (!audioSource_SFX.isPlaying)
        {

            audioSource_SFX.Stop();
            audioSource_SFX.loop = false;
            audioSource_SFX.clip = titileClip;
            audioSource_SFX.Play();
        }
    }

    public void stopVocal()
    {
        audioSource_Vocal.Stop();
    }

    public void PlayParticleSound()
    {
        audioSource_SFX.loop = false;
        audioSource_SFX.PlayOneShot(particleClip, 1.0f);
    }
}
