/*
 * Base for equippable items, adding the equipment-slot subtype field.
 */
using UnityEngine;

public class EquipmentItemObject : ItemObject
{
    public EquipmentType subType;
}
