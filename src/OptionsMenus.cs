/*
 * Escape shows DeadPanel and freezes time with timeScale 0. Coptions, for a button, hides it and
 * restores timeScale to 1.
 */
using UnityEngine;

public class OptionsMenus : MonoBehaviour
{

public GameObject DeadPanel;
    public AudioSource SFXSource;
    public AudioClip ClickSound;
  
   private void Update() {

       if(Input.GetKeyDown(KeyCode.Escape))
       {
           DeadPanel.SetActive(true);
           Time.timeScale = 0f;
       }
   }

   public void Coptions(){
    SFXSource.PlayOneShot(ClickSound);
       DeadPanel.SetActive(false);
        Time.timeScale = 1;
   }
}
