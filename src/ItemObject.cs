/*
 * Base item asset with an Id, display name, sprite, item type and description.
 */
using UnityEngine;

public class ItemObject : ScriptableObject
{
    public int Id;
    public string itemName;
    public Sprite sprite;
    public ItemType type;
    [TextArea(15, 20)]
    public string description;
}
