/*
 * A pickup that adds one unit of its item to the potion inventory, tags its WorldData entry dead
 * and destroys itself; later loads destroy it in Start, so it can be collected only once.
 */
using UnityEngine;

[RequireComponent(typeof(UniqueID))]
public class WorldItem : MonoBehaviour
{
    private UniqueIDData objectData;
    public ItemObject itemData;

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

    public void PickUp() {
        Debug.Log("Picked up Item");
        PlayerData.Instance.potionInventory.AddItem(itemData, 1, "shroom");
        objectData.AddTag("dead");
        Destroy(gameObject);
    }
}
