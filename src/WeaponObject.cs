/*
 * Weapon asset with four damage values and accuracy, read by EquipmentSystem; Awake sets its type
 * to equipment and its subtype to MainHandOne.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Weapon", menuName = "Item/Weapon")]
public class WeaponObject : EquipmentItemObject
{
    public int physicalDamage;
    public int heatDamage;
    public int coldDamage;
    public int natureDamage;

    public int accuracy;

    public void Awake()
    {
        type = ItemType.Equipment;
        subType = EquipmentType.MainHandOne;
    }
}
