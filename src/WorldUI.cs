/*
 * Shows a popup row for an added item on a shared panel for three seconds. The prefab needs the
 * name text, sprite image and amount text as children 0, 1 and 2. When the coroutine ends, it
 * destroys its row and hides the whole panel once no other row is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorldUI : MonoBehaviour

{
    public GameObject addedItemPanel;
    public GameObject addedItemPrefab;
    private int shownItems;

    public IEnumerator ShowAddedItems(ContainerSlot slot)
    {
        if (!addedItemPanel.activeSelf) {
            addedItemPanel.SetActive(true);
        }
        shownItems++;
        
        GameObject item = Instantiate(addedItemPrefab);
        item.transform.SetParent(addedItemPanel.transform,false);
        item.transform.GetChild(0).GetComponent<Text>().text = slot.item.itemName;
        item.transform.GetChild(1).GetComponent<Image>().sprite = slot.item.sprite;
        item.transform.GetChild(2).GetComponent<Text>().text = slot.amount.ToString();
        yield return new WaitForSeconds(3f);
        Destroy(item);
        shownItems--;
        if (shownItems == 0)
        {
            addedItemPanel.SetActive(false);
        }
    }
}
