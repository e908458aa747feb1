/*
 * Counts coin pickups in a static total, plays a sound for each one, and shows the count out of 5.
 */
using UnityEngine;
using TMPro;

public class Coin : MonoBehaviour
{

    public static int coin = 0;
    public TMP_Text coinText;
    public AudioSource coinSFXAudioSource;
    public AudioClip coinSFXAudioClip;

    void Start()
    {
        Cursor.visible = false;
        // The count is static, so it is reset here to stop a previous scene's total from carrying
        // over.
        coin = 0;
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Coin")
        {
            coin += 1;
            coinSFXAudioSource.PlayOneShot(coinSFXAudioClip);
            // The coin is destroyed so that it cannot be counted twice.
            Destroy(other.gameObject);
        }
    }
    void Update()
    {
        coinText.text = (coin.ToString() + " / 5");
    }
}
