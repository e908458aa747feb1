using UnityEngine;
using TMPro;
using UnityEngine.UI;
/// <summary>
/// With max 200 and 50 per bullet, four hits bring health to exactly 0.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
 public float Health;
 private float maxHealth = 200f;

 public Image HealthBar;





 public AudioSource SpawnSFX;
 public AudioClip SpawnSound;
    void Awake()
    {
        Health = maxHealth;
        SpawnSFX.PlayOneShot(SpawnSound);
    }

    // Update is called once per frame
    void Update()
    {
        // Destroyed at 0 or below, as two bullets in one step can take it past 0.
        if(Health <= 0)
        {
            Destroy(gameObject);
        }
            HealthBar.fillAmount = Mathf.Clamp(Health / maxHealth,0,1);
    }
    

    void OnTriggerEnter(Collider other){
        if(other.transform.tag == "Bullet")
        {
            Health = Health -50;
            // The bullet is consumed so one bullet hits only once.
            Destroy(other.gameObject);
           

        }
    }

}
