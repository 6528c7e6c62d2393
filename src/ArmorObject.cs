/*
 * Armor item asset carrying an armor value and three elemental resistances; Awake marks it as
 * equipment.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Armor", menuName = "Item/Armor")]
public class ArmorObject : EquipmentItemObject
{
    public int armor;
    public int heatResistance;
    public int coldResistance;
    public int natureResistance;

    public void Awake()
    {
        type = ItemType.Equipment;
    }
}
