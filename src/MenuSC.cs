/*
 * Main menu button handlers. Each plays the click sound, then starts the Tutorial scene, shows or
 * hides the options object, or quits. Start makes the cursor visible.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MenuSC : MonoBehaviour
{
    public GameObject OptionsButton;
    public AudioSource SFXSource;
    public AudioClip ClickSound;
  public void Play(){
     SFXSource.PlayOneShot(ClickSound);
     SceneManager.LoadScene("Tutorial");
   }

   private void Start() {
       Cursor.visible = true;
   }

   public void Options(){
       SFXSource.PlayOneShot(ClickSound);
       OptionsButton.SetActive(true);
   }

   public void COptions(){
    SFXSource.PlayOneShot(ClickSound);
       OptionsButton.SetActive(false);
   }

public void Quit(){
    SFXSource.PlayOneShot(ClickSound);
    Application.Quit();
}
}
