/*
 * Inventory asset holding a list of slots, with add and remove operations and JSON save and load
 * under Application.persistentDataPath. Consumables stack into an existing slot with the same item
 * Id; every other item gets its own slot. After deserialization, each slot's item reference is
 * looked up again in the database by its stored ID.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[CreateAssetMenu(fileName = "New Inventory", menuName = "Inventory System/Inventory")]
public class InventoryObject : ScriptableObject, ISerializationCallbackReceiver
{
    /// <summary>
    /// This is concatenated straight onto persistentDataPath, so any separator must be part of this
    /// string.
    /// </summary>
    public string savePath;
    public ItemDatabaseObject database;
    public Inventory Container;

    /// <summary>
    /// Example: adding 2 of a potion already held as 3 leaves one slot of 5. The passed uniqueID is
    /// dropped, and the existing slot keeps its own.
    /// </summary>
    public void AddItem(ItemObject _item, int _amount, string uniqueID)
    {
        if(_item.type.ToString() == "Consumeable")
        {
            for (int i = 0; i < Container.Items.Count; i++)
            {
                if (Container.Items[i].item.Id == _item.Id)
                {
                    Container.Items[i].AddAmount(_amount);
                    return;
                }
            }

            Container.Items.Add(new InventorySlot(_item.Id, _item, _amount, uniqueID));
        }
        else
        {
            Container.Items.Add(new InventorySlot(_item.Id, _item, _amount, uniqueID));
        }   
    }
    /// <summary>
    /// Takes one unit from the first slot whose item Id matches. It returns 1 if that slot still
    /// holds items afterwards, 0 if the slot held one and was removed, and 1 if nothing matched.
    /// </summary>
    public int RemoveItem(int id)
    {
        for(int i = 0; i < Container.Items.Count; i++)
        {
            if(Container.Items[i].item.Id == id && Container.Items[i].amount > 1)
            {
                Container.Items[i].RemoveAmount(1);
                return 1;
            }
            else if(Container.Items[i].item.Id == id)
            {
                Container.Items.Remove(Container.Items[i]);
                return 0;
            }
        }
        return 1;
    }
    public void OnAfterDeserialize()
    {
        for(int i = 0; i < Container.Items.Count; i++)
        {
            // Requires database to be assigned; GetItem is indexed by the slot's stored ID.
            Container.Items[i].item = database.GetItem[Container.Items[i].ID];
        }
    }

    public void OnBeforeSerialize()
    {
    }

    [ContextMenu("Save")]
    public void Save()
    {
        string saveData = JsonUtility.ToJson(this, true);
        File.WriteAllText(Application.persistentDataPath + savePath, saveData);
    }

    [ContextMenu("Load")]
    public void Load()
    {
        if(File.Exists(Application.persistentDataPath + savePath))
        {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(Application.persistentDataPath + savePath), this);
        }
    }

    [ContextMenu("Clear")]
    public void Clear()
    {
        // Replaces the list with a new empty Inventory instead of emptying the existing one.
        Container = new Inventory();
    }
}

[System.Serializable]
public class Inventory
{
    public List<InventorySlot> Items = new List<InventorySlot>();
}

[System.Serializable]
public class InventorySlot
{
    public int ID;
    public ItemObject item;
    public int amount;
    public string uniqueID;
    public bool isEquiped;
    public InventorySlot(int id, ItemObject _item, int _amount, string _uniqueID)
    {
        ID = id;
        item = _item;
        amount = _amount;
        uniqueID = _uniqueID;
    }

    public void AddAmount(int value)
    {
        amount += value;
    }
    public void RemoveAmount(int value)
    {
        amount -= value;
    }
}
