/*
 * Steers a NavMeshAgent toward the player's current position every frame and does nothing while no
 * player is assigned.
 */
using UnityEngine;
using UnityEngine.AI;

public class FollowTarget : MonoBehaviour {

    public Transform player;

    NavMeshAgent nav;

    void Awake()
    {
        nav = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        if (!player)
        {
            return;
        }

        nav.SetDestination(player.position);
    }

}
