/*
 * When this trigger meets a Trap-tagged object, removes 50 from Combat.Health, plays the trap
 * sound and destroys the trap so it hurts once.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
  public AudioSource TrapSFXAudioSource;
  public AudioClip TrapSFXAudioClip;
  void OnTriggerEnter(Collider other){
        if(other.transform.tag == "Trap")
        {
            Combat.Health = Combat.Health -50;

             TrapSFXAudioSource.PlayOneShot(TrapSFXAudioClip);
            Destroy(other.gameObject);

        }
    }
}
