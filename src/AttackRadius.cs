/*
 * When a Player-tagged collider enters this trigger, it freezes player input through PlayerData
 * and gives the parent EnemyMovement the player's position so the enemy starts closing in.
 */
using UnityEngine;

public class AttackRadius : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // WorldPlayer puts the player here after a won battle.
            PlayerData.Instance.enemyPosition = gameObject.transform.position;
            PlayerData.Instance.stopMoving = true;
            gameObject.GetComponentInParent<EnemyMovement>().IsInRange = true;
            gameObject.GetComponentInParent<EnemyMovement>().PlayerPosition = collision.gameObject.transform.position;
            Debug.Log("Player is in Attack range of enemy");
        }
    }
}
