/*
 * Runs the player's shooting, health display and death. Each left click plays the throw animation,
 * spawns a bullet at the fire point and launches it along that point's forward axis. Every frame,
 * the health text and bar are refreshed from the static Health, which Trap also lowers. At zero
 * health the death panel opens and time stops.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;


public class Combat : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform firePoint;
    public float bulletSpeed = 5f;
    public AudioSource bulletSound;
    public AudioClip fireSoundClip;
    private Animator animator;

    /// <summary>
    /// Static, so other scripts such as Trap can change it without a reference. It holds one value
    /// shared by every Combat instance.
    /// </summary>
    public static float Health;
    private float maxHealth = 100;
    public TMP_Text HealthText;

    public Image HealthImage;
    public GameObject deadPanel;
    void Awake()
    {
     animator = GetComponentInChildren<Animator>();
     // Static fields keep their value across scene reloads, so Health and timeScale are reset here
     // to undo a previous death.
     Health = 100f;

     Time.timeScale = 1f;

     



    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0)){
            animator.SetTrigger("Throw");
            GameObject bullet = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
            Rigidbody rb = bullet.GetComponent<Rigidbody>();
            rb.velocity = firePoint.forward * bulletSpeed;

            bulletSound.PlayOneShot(fireSoundClip);
        }


        HealthText.text = Health.ToString() + " / " + maxHealth.ToString();  
        HealthImage.fillAmount = Mathf.Clamp(Health / maxHealth, 0, 1);
       if(Health == 0)
       {
           deadPanel.SetActive(true);
          
           Time.timeScale = 0f;

           Cursor.visible = true;
       }
       // This clamp runs after the death check. For example, 30 − 50 gives −20, which becomes 0
       // here; on the next frame Health == 0 holds and the panel opens.
       if(Health <= 0)
       {
           Health = 0f;
       }
    }
}
