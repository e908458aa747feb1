/*
 * Death-screen button handlers. Each plays a click, then reloads the current scene or loads the
 * main menu, and sets timeScale back to 1 so play isn't frozen afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
public class DieSC : MonoBehaviour
{
    public AudioSource SFXSource;
    public AudioClip ClickSound;

    public void Restart(){
        Debug.Log("Rsr");
        SFXSource.PlayOneShot(ClickSound);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1f;
    }

     public void Menu(){
        Debug.Log("Rs23r");
       SFXSource.PlayOneShot(ClickSound);
        SceneManager.LoadScene("Main Menu");
        Time.timeScale = 1f;
    }

}
