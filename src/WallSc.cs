/*
 * Destroys any Bullet-tagged object entering this trigger.
 */
using UnityEngine;

public class WallSc : MonoBehaviour
{
    void OnTriggerEnter(Collider other){
        if(other.transform.tag == "Bullet")
        {
            Destroy(other.gameObject);
        }
        }
}
