/*
 * Holds an overworld enemy's battle data and removes the enemy on load if its WorldData entry is
 * tagged dead; the required UniqueID supplies the GUID that WorldPlayer records on contact.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(UniqueID))]
public class WorldEnemy : MonoBehaviour
{
    private UniqueIDData objectData;
    public Enemy enemy;
    public Sprite battleSprite;
    public GameObject detectionText;

    private void Awake()
    {
        objectData = WorldData.Instance.GetObjectData(this);
    }

    private void Start()
    {
        if (objectData.ContainsTag("dead"))
        {
            Destroy(gameObject);
        }
    }

    public void AddTag(string value)
    {
        objectData.AddTag(value);
    }

    public Enemy GetEnemy() {
        return enemy;
    }
}
