/*
 * Keeps four volume settings in step with sliders, percentage labels and PlayerPrefs: master
 * through AudioListener.volume, plus the music, ambiance and SFX sources. Start loads each stored
 * value, first writing 0.5 for any key not yet saved, and applies it to both the volume and the
 * slider. The public setters, for the sliders' change events, apply a value, show it as a whole
 * percentage and save it immediately.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SoundsSC : MonoBehaviour
{
   [Header("Audio Sources")]
   [SerializeField] private AudioSource musicSource;
   [SerializeField] private AudioSource ambianceSource;
   [SerializeField] private AudioSource SFXSource;

   [Header("Volume Texts")]

   public TextMeshProUGUI mainVolumeAmount;
   public TextMeshProUGUI musicVolumeAmount;
   public TextMeshProUGUI ambianceVolumeAmount;
   public TextMeshProUGUI SFXVolumeAmount;
    
    [Space]

   [Header("Sliders")]
   public Slider mainSlider;
   public Slider musicSlider;
   public Slider ambianceSlider;
   public Slider SFXSlider;
    // Start is called before the first frame update


    void Start()
    {
        // Setting a slider's value fires its change event when the value differs. That calls the
        // matching setter, which updates the label and saves again.
        LoadAudio();

        LoadMusicAudio();
        LoadAmbianceAudio();
        LoadSFXAudio();
    }

    #region Main Audio Controllers
    /// <summary>
    /// AudioListener.volume scales every sound, so the other three settings multiply with it. For
    /// example, master 0.5 and music 0.8 give music at 0.4 of full.
    /// </summary>
    public void Main(float value)
    {
        AudioListener.volume = value;
         // Truncated, not rounded: 0.456 shows 45 and 0.999 shows 99.
         mainVolumeAmount.text = ((int)(value * 100)).ToString();

         SaveAudio();

       
    }

    /// <summary>
    /// The key must match the one in LoadAudio, or the saved value is lost on the next start.
    /// </summary>
    void SaveAudio()
    {
        PlayerPrefs.SetFloat("audioVolume", AudioListener.volume);
    }
  
     void LoadAudio()
     {
         if(PlayerPrefs.HasKey("audioVolume")){
         AudioListener.volume = PlayerPrefs.GetFloat("audioVolume");

         mainSlider.value = PlayerPrefs.GetFloat("audioVolume");
         }else{
             // First run: 0.5 is stored and then read back, so volume and slider both get 0.5 and
             // the key exists from then on.
             PlayerPrefs.SetFloat("audioVolume", 0.5f);

              AudioListener.volume = PlayerPrefs.GetFloat("audioVolume");
             mainSlider.value = PlayerPrefs.GetFloat("audioVolume");
         }
     }
    #endregion

      #region Music Audio Controllers
    /// <summary>
    /// Same pattern as Main, but for the music source only. The key audiomusicVolume links
    /// SaveMusicAudio and LoadMusicAudio.
    /// </summary>
    public void Music(float value)
    {
      musicSource.volume = value;
      musicVolumeAmount.text = ((int)(value * 100)).ToString();

      SaveMusicAudio();
    }
    void SaveMusicAudio()
    {
        PlayerPrefs.SetFloat("audiomusicVolume", musicSource.volume);
    }
  
     void LoadMusicAudio()
     {
         if(PlayerPrefs.HasKey("audiomusicVolume")){
         musicSource.volume = PlayerPrefs.GetFloat("audiomusicVolume");

          musicSlider.value = PlayerPrefs.GetFloat("audiomusicVolume");
         }else{
             PlayerPrefs.SetFloat("audiomusicVolume", 0.5f);

             musicSource.volume = PlayerPrefs.GetFloat("audiomusicVolume");

             musicSlider.value = PlayerPrefs.GetFloat("audiomusicVolume");
         }
     }
    #endregion

      #region Ambiance Audio Controllers
    /// <summary>
    /// Same pattern for ambiance, stored under audioambianceVolume.
    /// </summary>
    public void Ambiance(float value)
    {
        ambianceSource.volume = value;
         ambianceVolumeAmount.text = ((int)(value * 100)).ToString();

         SaveAmbianceAudio();
    }
    
    void SaveAmbianceAudio()
    {
        PlayerPrefs.SetFloat("audioambianceVolume", ambianceSource.volume);
    }
  
     void LoadAmbianceAudio()
     {
         if(PlayerPrefs.HasKey("audioambianceVolume")){
         ambianceSource.volume = PlayerPrefs.GetFloat("audioambianceVolume");

           ambianceSlider.value = PlayerPrefs.GetFloat("audioambianceVolume");
         }else{
             PlayerPrefs.SetFloat("audioambianceVolume", 0.5f);

              ambianceSource.volume = PlayerPrefs.GetFloat("audioambianceVolume");
                
            ambianceSlider.value = PlayerPrefs.GetFloat("audioambianceVolume");
         }
     }
    #endregion

     #region SFXAudio Audio Controllers
    /// <summary>
    /// Same pattern for SFX, stored under audioSFXVolume.
    /// </summary>
    public void SFX(float value)
    {
        SFXSource.volume = value;
         SFXVolumeAmount.text = ((int)(value * 100)).ToString();

        SaveSFXAudio();

      
    }
    void SaveSFXAudio()
    {
        PlayerPrefs.SetFloat("audioSFXVolume", SFXSource.volume);
    }
  
     void LoadSFXAudio()
     {
         if(PlayerPrefs.HasKey("audioSFXVolume")){
         SFXSource.volume = PlayerPrefs.GetFloat("audioSFXVolume");
               SFXSlider.value = PlayerPrefs.GetFloat("audioSFXVolume");
         }else{
             PlayerPrefs.SetFloat("audioSFXVolume", 0.5f);

              SFXSource.volume = PlayerPrefs.GetFloat("audioSFXVolume");

               SFXSlider.value = PlayerPrefs.GetFloat("audioSFXVolume");
         }
     }
    #endregion
}
