/*
 * Potion asset restoring health or mana and granting experience; Awake marks it as a consumable
 * potion, which lets InventoryObject.AddItem stack it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Potion", menuName = "Item/Potion")]
public class PotionObject : ConsumeableItemObject
{
    public PotionType potionType;
    public int restoredHealth;
    public int restoredMana;
    public int exp;

    public void Awake()
    {
        type = ItemType.Consumeable;
        subType = ConsumableType.Potion;
    }
}
