/*
 * Applies the saved quality level at start and shows it in the dropdown. KaliteSec, for the
 * dropdown's change event, saves and applies a new level. With no saved value, GetInt returns 0,
 * the first level.
 */
using UnityEngine;
using TMPro;

public class QualitySC : MonoBehaviour
{
  public TMP_Dropdown dropdown;
  private void Start() {
     
    QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Kalite"));

    dropdown.value = PlayerPrefs.GetInt("Kalite");
  }
  public void KaliteSec(int istenilenkalite){
      PlayerPrefs.SetInt("Kalite", istenilenkalite);
      QualitySettings.SetQualityLevel(istenilenkalite);
  }
}
