/*
 * When the player enters this trigger, it plays a sound, shows the JumpScare object, and removes
 * both that object and this trigger after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JumpscareSC : MonoBehaviour
{

    public GameObject JumpScare;
    public AudioSource JumpScareAudioSource;
    public AudioClip JumpScareClip;

    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            JumpScareAudioSource.PlayOneShot(JumpScareClip);
            JumpScare.SetActive(true);
            StartCoroutine(JStimer());
        }
    }

    IEnumerator JStimer()
    {
        yield return new WaitForSeconds(5f);
        Destroy(JumpScare);
        // Destroying this trigger object also stops it from firing again.
        Destroy(gameObject);
    }
}
