/*
 * Component tagging a scene object with an item asset, its ID and a per-copy uniqueID.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour
{
    public ItemObject item;
    public int itemID;
    public string uniqueID;
}
