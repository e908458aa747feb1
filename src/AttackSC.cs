/*
 * A trigger that takes 30 from Combat.Health when the player is inside it, then stays disarmed for
 * a 3.5-second cooldown before it can hit again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackSC : MonoBehaviour
{
    public bool isAttacking = true;

    // Update is called once per frame
    void Update()
    {
        if(!isAttacking)
        {
            // While disarmed, every frame starts another cooldown. The first one to finish re-arms
            // the trigger.
            StartCoroutine(cooldown());
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            if (isAttacking)
            {
                Combat.Health -= 30;
            }
            // Disarming right after the hit limits the damage to one hit, even though
            // OnTriggerStay runs on every physics step.
            isAttacking = false;
        }
    }

    IEnumerator cooldown()
    {
        yield return new WaitForSeconds(3.5f);
        isAttacking = true;
    }
}
