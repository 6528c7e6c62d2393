/*
 * On the next Update after spawnEnemy is set, places one copy of the enemy prefab at this object's
 * position, then clears the flag so it spawns only once.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemy;
    public bool spawnEnemy = false;

    private void Update()
    {
        if (spawnEnemy == true) {
            Instantiate(enemy, gameObject.transform.position, Quaternion.identity);
            spawnEnemy = false;
        }
    }
}
