/*
 * On contact with the Player-tagged object, destroys this trigger and activates enemyTrigger.
 */
using UnityEngine;

public class TriggerEnemy : MonoBehaviour
{

public GameObject enemyTrigger; 
    void OnTriggerEnter(Collider other){
        if(other.transform.tag == "Player"){
            Destroy(this.gameObject);
            enemyTrigger.SetActive(true);
        }
        }
}
