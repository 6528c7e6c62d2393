/*
 * Keeps a chest's open state in its WorldData entry, so the chest shows as open when the scene
 * loads again and cannot hand out its items twice. Opening plays the animation and sends each slot
 * to the potion or weapon inventory by item type. It also starts one WorldUI popup coroutine for
 * each slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class Container : MonoBehaviour
{
    private UniqueIDData objectData;
    public bool isOpen;
    private Animator animator;
    public List<ContainerSlot> Items;
    public WorldUI worldUI;

    private void Awake()
    {
        objectData = WorldData.Instance.GetObjectData(this);
        animator = gameObject.GetComponent<Animator>();
    }

    private void Start()
    {
        // This only restores the open look; the items are not given again.
        if (objectData.ContainsTag("open"))
        {
            isOpen = true;
            animator.SetBool("isOpen", true);
        }
    }

    public void OpenContainer()
    {
        if (isOpen == false) {
            isOpen = true;
            Debug.Log("Container is open");
            animator.SetBool("isOpen", isOpen);
            AddItemsToInventory();
            objectData.AddTag("open");
        }
    }

    public void AddItemsToInventory()
    {
        foreach (ContainerSlot item in Items)
        {
            // Compares with the ItemType names as strings; each slot still gets a popup even if
            // neither branch matches.
            if (item.item.type.ToString() == "Consumeable")
            {
                PlayerData.Instance.potionInventory.AddItem(item.item, item.amount, item.uniqueID);
            }
            else if (item.item.type.ToString() == "Equipment")
            {
                PlayerData.Instance.weaponInventory.AddItem(item.item, item.amount, item.uniqueID);
            }
            StartCoroutine(worldUI.ShowAddedItems(item));
        }
    }
}

[System.Serializable]
public class ContainerSlot {
    public ItemObject item;
    public int amount;
    public string uniqueID;
}
