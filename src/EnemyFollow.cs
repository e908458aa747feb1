/*
 * Makes an enemy chase the player each frame with a NavMeshAgent, and feeds the agent's speed to
 * the animator's Speed parameter.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.AI;
public class EnemyFollow : MonoBehaviour
{

 public NavMeshAgent Enemy;
 public Transform Player;



 public Transform enemy;
 public  Animator animator;
 NavMeshAgent zombie;


    void Awake()
    {
     zombie = GetComponent<NavMeshAgent>();
     animator = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
     // Speed comes from this object's agent, while the destination is set on the assigned Enemy
     // agent.
     animator.SetFloat("Speed",zombie.velocity.magnitude);
     Enemy.SetDestination(Player.position);
        
    }
}
