/*
 * Reacts to trigger overlaps with a collider named "washing_sponge": entering starts the soap
 * sound through AudioManager, and every physics step while it stays inside plays the bubble
 * particles.
 */
using UnityEngine;

public class ParticlePlayOfWashing : MonoBehaviour
{
    public ParticleSystem bubbleOfWashingParticle;
    public AudioClip SoapWashingClip;

    void OnTriggerEnter(Collider collide)
    {        
        if(collide.name == "washing_sponge")
        {
            AudioManager.Instance.UpdateSound(SoapWashingClip);
        }
    }

    void OnTriggerStay(Collider collide)
    {        
        if(collide.name == "washing_sponge")
        {
            bubbleOfWashingParticle.Play();
        }
    }

}
