/*
 * Switches footstep loops by enabling one AudioSource at a time. While W, A, S or D is held, Left
 * Shift selects the sprint sound and otherwise the walk sound plays. With no movement key held,
 * both are off.
 */
using UnityEngine;

public class Footstep : MonoBehaviour
{
    public AudioSource footstepSound;

    public AudioSource SprintSound;
    

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.W) || 
        Input.GetKey(KeyCode.S) ||
        Input.GetKey(KeyCode.A) ||
        Input.GetKey(KeyCode.D))
        {
            if(Input.GetKey(KeyCode.LeftShift)){
                footstepSound.enabled = false;

                SprintSound.enabled = true;
            }else{
                footstepSound.enabled = true;

                SprintSound.enabled = false;
            }
           

           
        }else{
           footstepSound.enabled = false;

            SprintSound.enabled = false;

        }
    }
}
