/*
 * A singleton that survives scene loads and triggers every listed EnemySpawner once. Only the
 * first instance sets startSpawn in Awake and flags the spawners in Start; later copies destroy
 * themselves.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnController : MonoBehaviour
{
    public static SpawnController Instance;
    public List<EnemySpawner> spawnerList;
    public bool startSpawn = false;

    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
            startSpawn = true;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        if (startSpawn)
        {
            foreach (EnemySpawner spawner in spawnerList) {
                spawner.spawnEnemy = true;
            }
            startSpawn = false;
        }
    }

}
