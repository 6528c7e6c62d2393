/*
 * Asset holding the player's five equipment slots: main hand, off hand, head, body and boots. Each
 * slot pairs the item asset with the uniqueID of the inventory slot it came from. When a Change
 * method replaces an occupied slot, it first clears isEquiped on the inventory slot with the old
 * uniqueID, so inventory and equipment stay in step. Unequip and Clear only blank the fields here.
 * The getters cast stored items to their concrete subclasses to read combat stats.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Equipment", menuName = "Inventory System/Equipment")]
public class EquipmentSystem : ScriptableObject
{
    [Header("MainHand")]
    public EquipmentItemObject mainHandItem;
    /// <summary>
    /// Matched against InventorySlot.uniqueID, since the item asset alone can't tell two copies of
    /// the same item apart.
    /// </summary>
    public string mainHandUniqueID;

    [Header("OffHand")]
    public EquipmentItemObject offHandItem;
    public string offHandUniqueID;

    [Header("Head")]
    public EquipmentItemObject headItem;
    public string headUniqueID;

    [Header("Body")]
    public EquipmentItemObject bodyItem;
    public string bodyUniqueID;

    [Header("Boot")]
    public EquipmentItemObject bootItem;
    public string bootUniqueID;

    /// <summary>
    /// The other four Change methods follow the same steps for their own slot. Example: with sword
    /// A ("a") equipped, ChangeMainHand(B, "b", inv) sets isEquiped false on the slot with uniqueID
    /// "a", then stores B and "b". The search must run before the assignment, because it reads the
    /// old mainHandUniqueID.
    /// </summary>
    public void ChangeMainHand(EquipmentItemObject item, string uniqueID, InventoryObject inventory)
    {
        if(mainHandItem != null)
        {
            // Every slot with a matching uniqueID is cleared, not only the first, and inventory
            // must be non-null whenever the slot is occupied.
            foreach(InventorySlot slot in inventory.Container.Items)
            {
                if(slot.uniqueID == mainHandUniqueID)
                {
                    slot.isEquiped = false;
                }
            }

            mainHandItem = item;
            mainHandUniqueID = uniqueID;
        }
        else
        {
            mainHandItem = item;
            mainHandUniqueID = uniqueID;
        }
    }
    public void ChangeOffHand(EquipmentItemObject item, string uniqueID, InventoryObject inventory)
    {
        if(offHandItem != null)
        {
            foreach(InventorySlot slot in inventory.Container.Items)
            {
                if(slot.uniqueID == offHandUniqueID)
                {
                    slot.isEquiped = false;
                }
            }

            offHandItem = item;
            offHandUniqueID = uniqueID;
        }
        else
        {
            offHandItem = item;
            offHandUniqueID = uniqueID;
        }
    }
    public void ChangeHead(EquipmentItemObject item, string uniqueID, InventoryObject inventory)
    {
        if(headItem != null)
        {
            foreach(InventorySlot slot in inventory.Container.Items)
            {
                if(slot.uniqueID == headUniqueID)
                {
                    slot.isEquiped = false;
                }
            }

            headItem = item;
            headUniqueID = uniqueID;
        }
        else
        {
            headItem = item;
            headUniqueID = uniqueID;
        }
    }
    public void ChangeBody(EquipmentItemObject item, string uniqueID, InventoryObject inventory)
    {
        if(bodyItem != null)
        {
            foreach(InventorySlot slot in inventory.Container.Items)
            {
                if(slot.uniqueID == bodyUniqueID)
                {
                    slot.isEquiped = false;
                }
            }

            bodyItem = item;
            bodyUniqueID = uniqueID;
        }
        else
        {
            bodyItem = item;
            bodyUniqueID = uniqueID;
        }
    }
    public void ChangeBoot(EquipmentItemObject item, string uniqueID, InventoryObject inventory)
    {
        if(bootItem != null)
        {
            foreach(InventorySlot slot in inventory.Container.Items)
            {
                if(slot.uniqueID == bootUniqueID)
                {
                    slot.isEquiped = false;
                }
            }

            bootItem = item;
            bootUniqueID = uniqueID;
        }
        else
        {
            bootItem = item;
            bootUniqueID = uniqueID;
        }
    }

    /// <summary>
    /// Only the equipment fields are cleared; the inventory slot's isEquiped flag is left as it
    /// was.
    /// </summary>
    public void UnequipMain()
    {
        mainHandItem = null;
        mainHandUniqueID = null;
    }
    public void UnequipOff()
    {
        offHandItem = null;
        offHandUniqueID = null;
    }
    public void UnequipHead()
    {
        headItem = null;
        headUniqueID = null;
    }
    public void UnequipBody()
    {
        bodyItem = null;
        bodyUniqueID = null;
    }
    public void UnequipBoot()
    {
        bootItem = null;
        bootUniqueID = null;
    }
    /// <summary>
    /// Empties all five slots at once; PlayerData calls this when the application quits.
    /// </summary>
    public void Clear()
    {
        mainHandItem = null;
        mainHandUniqueID = null;
        offHandItem = null;
        offHandUniqueID = null;
        headItem = null;
        headUniqueID = null;
        bodyItem = null;
        bodyUniqueID = null;
        bootItem = null;
        bootUniqueID = null;
    }
    /// <summary>
    /// Requires a WeaponObject in the main hand. Another equipment type makes the cast throw
    /// InvalidCastException, and an empty slot gives a null weapon and then a
    /// NullReferenceException. A new Damage is built on each call.
    /// </summary>
    public Damage GetMainHandDamage()
    {
        WeaponObject weapon = (WeaponObject)mainHandItem;
        Damage damage = new Damage(weapon.physicalDamage, weapon.heatDamage, weapon.coldDamage, weapon.natureDamage);
        return damage;
    }
    public int GetMainHandAccuracy()
    {
        WeaponObject weapon = (WeaponObject)mainHandItem;
        return weapon.accuracy;
    }
    /// <summary>
    /// Same precondition as above, with an OffHandObject required in the off hand.
    /// </summary>
    public int GetOffHandArmor()
    {
        OffHandObject offHand = (OffHandObject)offHandItem;
        return offHand.armor;
    }
}
