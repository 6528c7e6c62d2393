/*
 * Each frame slides the enemy toward the player position stored by AttackRadius once IsInRange is
 * set, and pauses while the player is mid-step.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public GameObject movepoint;
    public bool IsInRange { get; set; }
    public Vector3 PlayerPosition { get; set; }
    public float speed = 1f;

    void Update()
    {
        MoveToPlayer();
    }

    public void MoveToPlayer()
    {
        if (IsInRange && !PlayerData.Instance.isMoving)
        {
            // Moves at speed times four units per second.
            transform.position = Vector3.MoveTowards(transform.position, PlayerPosition, (speed * Time.deltaTime) *4f);
            Debug.Log("Enemy Moves");
        }
    }
}
