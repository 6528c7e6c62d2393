/*
 * Runs a menu screen that shows the player's stats, a potion list and five equipment categories,
 * reading from and writing back to the PlayerData singleton. Button handlers toggle windows and
 * panels or raise static flags. Update consumes those flags each frame, then refreshes the potion
 * buttons, the five equipped-slot icons and the red or white equip tint of the active category
 * panel. Item buttons are built once per inventory slot and remembered in dictionaries keyed by
 * slot, so later passes only refresh or add. Clicking a potion applies and consumes it. Clicking
 * an equipment button flips the slot's equipped flag and calls the PlayerData equip or unequip
 * method picked by the slot object's name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Start reads PlayerData.Instance and its inventories, so that singleton must exist before this
/// component starts, and every inspector field below must be assigned.
/// </summary>
public class StatusUI : MonoBehaviour
{
    /// <summary>
    /// First assigned in CreateInventoryDisplay. Every potion method and the Save and Load buttons
    /// read it, so CreateInventoryDisplay has to run before any of them.
    /// </summary>
    InventoryObject potionInventory;
    /// <summary>
    /// The weapon inventory from PlayerData, reassigned each time a category panel is built. It
    /// holds the items of all five equipment categories, which are told apart by subType.
    /// </summary>
    InventoryObject equipmentInventory;

    // For Inventory
    public Dictionary<InventorySlot, GameObject> inventoryButtonList = new Dictionary<InventorySlot, GameObject>();

    // For Equipment
    public Dictionary<InventorySlot, GameObject> mainHandSlotButtonList = new Dictionary<InventorySlot, GameObject>();
    /// <summary>
    /// Each category keeps its own slot-to-button map. Whether a slot is already in the map decides
    /// whether a button is built for it again, so a slot gets at most one button per category
    /// panel.
    /// </summary>
    public Dictionary<InventorySlot, GameObject> offHandSlotButtonList = new Dictionary<InventorySlot, GameObject>();
    public Dictionary<InventorySlot, GameObject> headSlotButtonList = new Dictionary<InventorySlot, GameObject>();
    public Dictionary<InventorySlot, GameObject> bodySlotButtonList = new Dictionary<InventorySlot, GameObject>();
    public Dictionary<InventorySlot, GameObject> bootSlotButtonList = new Dictionary<InventorySlot, GameObject>();

    /// <summary>
    /// Cached copies of PlayerData values, refreshed only when a status click is processed and then
    /// formatted into the status texts.
    /// </summary>
    private int currentLevel;

    private int currentExp;
    private int maxExp;

    private int currentHealth;
    private int maxHealth;

    private int currentMana;
    private int maxMana;

    /// <summary>
    /// Defense totals, rebuilt from zero by GetResistance on each status refresh.
    /// </summary>
    private int armor;
    private int heatRes;
    private int coldRes;
    private int natureRes;
    private int blockChance;
    private int blockValue;
    private int evasionChance;

    /// <summary>
    /// Damage figures set by GetDamage, from the main-hand weapon or from fallback values when that
    /// slot is empty.
    /// </summary>
    private int weaponPhysicalDamage;
    private int weaponHeatDamage;
    private int weaponColdDamage;
    private int weaponNatureDamage;
    private int weaponAccuracy;

    /// <summary>
    /// StatusButton and InventoryButton raise these flags, and Update handles each one once and
    /// lowers it again. Being static, the flags are shared by every StatusUI instance and keep
    /// their values across scene loads.
    /// </summary>
    public static bool statusButtonClicked = false;
    public static bool inventoryButtonClicked = false;
    public static bool equipmentButtonClicked = false;

    /// <summary>
    /// The Inventory, Status and Equipment button handlers show one of these windows and hide the
    /// other two.
    /// </summary>
    public GameObject statusWindow;
    public GameObject inventoryWindow;
    public GameObject equipmentWindow;

    /// <summary>
    /// The ScrollRect host, whose content is switched to a category's panel when that category's
    /// buttons are built.
    /// </summary>
    public GameObject scroll;
    public GameObject equipmentPanel;
    public GameObject mainHandSlotPanel;
    public GameObject offHandSlotPanel;
    public GameObject headSlotPanel;
    public GameObject bodySlotPanel;
    public GameObject bootSlotPanel;

    /// <summary>
    /// The equipment button prefab. Child 0 must hold an Image for the icon and child 1 a Text for
    /// the name, and the root needs Button, Image and InventoryItem components.
    /// </summary>
    public GameObject equipmentPrefab;

    /// <summary>
    /// The equipped-slot displays. Their GameObject names must equal the strings in EquipItem and
    /// UnequipItem, and child 0 of each must carry the Image that shows the equipped sprite.
    /// </summary>
    public GameObject mainHandSlot;
    public GameObject offHandSlot;
    public GameObject headSlot;
    public GameObject bodySlot;
    public GameObject bootSlot;


    /// <summary>
    /// The potion button prefab. Child 0 is a Text for the name and child 1 a Text for the stack
    /// amount, and the root needs Button and InventoryItem components. Buttons are parented under
    /// panelToAttachButtonsTo.
    /// </summary>
    public GameObject itemButtonPrefab;
    public GameObject panelToAttachButtonsTo;


    // Status
    public GameObject levelUI;
    /// <summary>
    /// Each of these status objects needs a Text component, which StatusUIDisplay fills.
    /// </summary>
    public GameObject expUI;

    public GameObject healthUI;
    public GameObject manaUI;
    public GameObject armorUI;
    public GameObject heatResUI;
    public GameObject coldResUI;
    public GameObject natureResUI;
    public GameObject blockChanceUI;
    public GameObject blockValueUI;
    public GameObject evasionChanceUI;

    public GameObject physicalDamageUI;
    public GameObject heatDamageUI;
    public GameObject coldDamageUI;
    public GameObject natureDamageUI;
    public GameObject accuracyUI;


    /// <summary>
    /// Start runs before the first Update, so both inventory references are set and the potion
    /// buttons exist before Update starts refreshing them.
    /// </summary>
    void Start()
    {
        equipmentInventory = PlayerData.Instance.weaponInventory;
        CreateInventoryDisplay();
    }

    /// <summary>
    /// Each frame runs in this order: the status texts if a status click is pending, then the
    /// pending window flags, then the potion buttons, the equipped-slot icons and the category
    /// tint. The potion and equipped-slot refreshes run every frame, whichever window is open.
    /// </summary>
    void Update()
    {
        StatusUIDisplay();

        // This flag is raised by InventoryButton. Clearing it makes the activation happen once per
        // click.
        if (inventoryButtonClicked)
        {
            inventoryWindow.SetActive(true);
            inventoryButtonClicked = false;
        }

        // EquipmentButton stores false here and opens the window itself, so within this class
        // nothing sets this flag to true.
        if (equipmentButtonClicked)
        {
            equipmentWindow.SetActive(true);
            equipmentButtonClicked = false;
        }

        // Adds buttons for new potion slots and rewrites the amount text of slots that already
        // have one.
        UpdateInventoryDisplay();
        EquipmentSlotDisplayUpdate();
        UpdateInventoryDisplayEquipment();
    }

    /// <summary>
    /// Does work only on a frame after StatusButton raised the flag. It copies stats from
    /// PlayerData, recomputes defense and damage from the equipped items, writes every text and
    /// then clears the flag. Values that change later, for example after drinking a potion, appear
    /// only when the status button is pressed again.
    /// </summary>
    void StatusUIDisplay()
    {
        if (statusButtonClicked)
        {
            statusWindow.SetActive(true);

            currentLevel = PlayerData.Instance.CurrentLevel;
            currentExp = PlayerData.Instance.CurrentExp;
            maxExp = PlayerData.Instance.MaxExp;
            currentHealth = PlayerData.Instance.playerCurrentHealth;
            maxHealth = PlayerData.Instance.playerMaxHealth;
            currentMana = PlayerData.Instance.CurrentMana;
            maxMana = PlayerData.Instance.MaxMana;
            evasionChance = PlayerData.Instance.Evasion;

            // Both calls must come before the texts below, because they reset and refill the armor
            // and damage fields those texts read.
            GetResistance();
            GetDamage();

            levelUI.GetComponent<Text>().text = "Level: " + currentLevel;
            expUI.GetComponent<Text>().text = "Exp: " + currentExp + " / " + maxExp;
            healthUI.GetComponent<Text>().text = "Health: " + currentHealth + " / " + maxHealth;
            manaUI.GetComponent<Text>().text = "Mana: " + currentMana + " / " + maxMana;
            armorUI.GetComponent<Text>().text = "Armor: " + armor;
            heatResUI.GetComponent<Text>().text = "Heat Resistance: " + heatRes;
            coldResUI.GetComponent<Text>().text = "Cold Resistance: " + coldRes;
            natureResUI.GetComponent<Text>().text = "Nature Resistance: " + natureRes;
            blockChanceUI.GetComponent<Text>().text = "Block Chance: " + blockChance;
            blockValueUI.GetComponent<Text>().text = "Block Value: " + blockValue;
            evasionChanceUI.GetComponent<Text>().text = "Evasion Chance " + evasionChance;

            physicalDamageUI.GetComponent<Text>().text = "Physical Damage: " + weaponPhysicalDamage; ;
            heatDamageUI.GetComponent<Text>().text = "Heat Damage: " + weaponHeatDamage;
            coldDamageUI.GetComponent<Text>().text = "Cold Damage: " + weaponColdDamage;
            natureDamageUI.GetComponent<Text>().text = "Nature Damage: " + weaponNatureDamage;
            accuracyUI.GetComponent<Text>().text = "Accuracy : " + weaponAccuracy;

            // Clearing the flag last makes the refresh happen once per click rather than every
            // frame.
            statusButtonClicked = false;
        }
    }

    /// <summary>
    /// Scans the potion slots for each one whose ID equals the itemID stored on the clicked
    /// button's InventoryItem. Each matching consumable is then applied through usePotion.
    /// </summary>
    void ItemButtonOnClick(string name, int amount, GameObject button)
    {
        for (int i = 0; i < potionInventory.Container.Items.Count; i++)
        {
            InventorySlot slot = potionInventory.Container.Items[i];
            int itemID = potionInventory.Container.Items[i].ID;

            if (itemID == button.GetComponent<InventoryItem>().itemID)
            {
                // Only items whose type name reads Consumeable are used. Other types leave the
                // click with no effect.
                if (slot.item.type.ToString() == "Consumeable")
                {
                    usePotion(button, itemID);
                }
            }
        }
    }

    /// <summary>
    /// Looks up the potion in the inventory database using id as the index, adds its health, mana
    /// and exp to PlayerData, then removes one from the inventory.
    /// </summary>
    void usePotion(GameObject button, int id)
    {
        // The direct cast requires the database entry at this index to be a PotionObject. Any
        // other item type throws InvalidCastException.
        PotionObject potionItem = (PotionObject)potionInventory.database.Items[id];

        int restoredHealth = potionItem.restoredHealth;
        int restoredMana = potionItem.restoredMana;
        int restoredExp = potionItem.exp;

        Debug.Log("Übergebene id :" + id);

        // Health is capped at its maximum. At 80/100, a potion restoring 30 gives 110, and
        // Math.Min brings it back to 100.
        PlayerData.Instance.playerCurrentHealth += restoredHealth;
        PlayerData.Instance.playerCurrentHealth = System.Math.Min(PlayerData.Instance.playerMaxHealth, PlayerData.Instance.playerCurrentHealth);
        // Mana gets the same cap through an explicit comparison.
        PlayerData.Instance.CurrentMana += restoredMana;
        if (PlayerData.Instance.CurrentMana > PlayerData.Instance.MaxMana)
        {
            PlayerData.Instance.CurrentMana = PlayerData.Instance.MaxMana;
        }
        // Experience is added here with no cap.
        PlayerData.Instance.CurrentExp += restoredExp;

        // When RemoveItem returns 0, the button is destroyed. Otherwise UpdateInventoryDisplay
        // keeps rewriting its amount text each frame.
        if (potionInventory.RemoveItem(id) == 0)
        {
            Destroy(button);
        }
    }

    // Inventory Methods
    public void UpdateInventoryDisplay()
    {
        // Runs every frame. Slots already in inventoryButtonList get their child-1 amount text
        // rewritten, and any slot not yet there gets a new button built the same way as in
        // CreateInventoryDisplay.
        for (int i = 0; i < potionInventory.Container.Items.Count; i++)
        {
            InventorySlot slot = potionInventory.Container.Items[i];

            if (inventoryButtonList.ContainsKey(slot))
            {
                inventoryButtonList[potionInventory.Container.Items[i]].transform.GetChild(1).GetComponent<Text>().text = slot.amount.ToString();
            }
            else
            {
                var button = Instantiate(itemButtonPrefab);
                button.transform.SetParent(panelToAttachButtonsTo.transform, false);
                button.transform.GetChild(0).GetComponent<Text>().text = slot.item.itemName;
                button.transform.GetChild(1).GetComponent<Text>().text = slot.amount.ToString();

                // The lambda captures this slot and this button, so each button reports its own.
                // slot.amount is read at the moment of the click, not when the button is built.
                button.GetComponent<Button>().onClick.AddListener(() => ItemButtonOnClick(slot.item.name, slot.amount, button));
                button.GetComponent<Button>().image.sprite = potionInventory.database.GetItem[slot.item.Id].sprite;
                // ItemButtonOnClick matches slots against this itemID, so it must be set for a
                // click to find its slot.
                button.GetComponent<InventoryItem>().itemID = slot.item.Id;

                // Registering the slot stops the next frame from building a second button for it.
                inventoryButtonList.Add(slot, button);
            }
        }
    }

    /// <summary>
    /// Builds one button per potion slot while the inventory window is briefly active, then hides
    /// the window again. Dictionary.Add throws on a slot already present, so this can only run once
    /// against an empty inventoryButtonList. Start is where it is called.
    /// </summary>
    public void CreateInventoryDisplay()
    {
        // This is where potionInventory is first assigned. Update and the potion handlers depend
        // on it.
        potionInventory = PlayerData.Instance.potionInventory;

        inventoryWindow.SetActive(true);
        foreach (InventorySlot slot in potionInventory.Container.Items)
        {
            var button = Instantiate(itemButtonPrefab);
            button.transform.SetParent(panelToAttachButtonsTo.transform, false);
            button.transform.GetChild(0).GetComponent<Text>().text = slot.item.itemName;
            button.transform.GetChild(1).GetComponent<Text>().text = slot.amount.ToString();

            button.GetComponent<Button>().onClick.AddListener(() => ItemButtonOnClick(slot.item.name, slot.amount, button));
            button.GetComponent<Button>().image.sprite = potionInventory.database.GetItem[slot.item.Id].sprite;
            button.GetComponent<InventoryItem>().itemID = slot.item.Id;

            inventoryButtonList.Add(slot, button);
        }
        inventoryWindow.SetActive(false);
    }

    // Equipment Methods

    public void CreateInventoryDisplayEquipment(string type)
    {
        // Called by the five category buttons. The type string selects the panel, the subType
        // names accepted and the equipped-slot display the new buttons target. An unrecognized
        // type changes nothing beyond this reassignment.
        equipmentInventory = PlayerData.Instance.weaponInventory;

        switch (type)
        {
            case "MainHand":
                // Points the scroll view at this category's panel, so it scrolls the buttons shown
                // there.
                scroll.GetComponent<ScrollRect>().content = mainHandSlotPanel.GetComponent<RectTransform>();

                foreach (InventorySlot slot in equipmentInventory.Container.Items)
                {
                    // Every slot in the weapon inventory is cast to EquipmentItemObject, so every
                    // item there must be of that type or the cast throws.
                    EquipmentItemObject equipmentItem = (EquipmentItemObject)slot.item;
                    // The main hand accepts two subtypes, MainHandOne and MainHandTwo. Each other
                    // category matches a single name.
                    if (equipmentItem.subType.ToString() == "MainHandOne" || equipmentItem.subType.ToString() == "MainHandTwo")
                    {
                        // Only slots without a button get one, so reopening a category adds only
                        // items gained since the last time.
                        if (!mainHandSlotButtonList.ContainsKey(slot))
                        {
                            var button = Instantiate(equipmentPrefab);
                            button.transform.SetParent(mainHandSlotPanel.transform, false);
                            button.transform.position = button.GetComponentInParent<Transform>().position;

                            button.transform.GetChild(0).GetComponent<Image>().sprite = equipmentInventory.database.GetItem[slot.item.Id].sprite;
                            button.transform.GetChild(1).GetComponent<Text>().text = slot.item.itemName;

                            // The button keeps the item, its ID and the slot's uniqueID.
                            // EquipmentButtonOnClick later finds the slot by uniqueID, not by
                            // itemID.
                            button.GetComponent<InventoryItem>().itemID = slot.item.Id;
                            button.GetComponent<InventoryItem>().item = slot.item;
                            button.GetComponent<InventoryItem>().uniqueID = slot.uniqueID;

                            // The target slot GameObject is bound into the click. Its name later
                            // picks the PlayerData equip or unequip method.
                            button.GetComponent<Button>().onClick.AddListener(() => EquipmentButtonOnClick(button, mainHandSlot));

                            mainHandSlotButtonList.Add(slot, button);
                        }
                    }
                }
                break;
            // The same steps as MainHand, for subType OffHand, with buttons under offHandSlotPanel
            // targeting offHandSlot.
            case "OffHand":
                scroll.GetComponent<ScrollRect>().content = offHandSlotPanel.GetComponent<RectTransform>();

                foreach (InventorySlot slot in equipmentInventory.Container.Items)
                {
                    EquipmentItemObject equipmentItem = (EquipmentItemObject)slot.item;
                    if (equipmentItem.subType.ToString() == "OffHand")
                    {
                        if (!offHandSlotButtonList.ContainsKey(slot))
                        {
                            var button = Instantiate(equipmentPrefab);
                            button.transform.SetParent(offHandSlotPanel.transform, false);
                            button.transform.position = button.GetComponentInParent<Transform>().position;

                            button.transform.GetChild(0).GetComponent<Image>().sprite = equipmentInventory.database.GetItem[slot.item.Id].sprite;
                            button.transform.GetChild(1).GetComponent<Text>().text = slot.item.itemName;

                            button.GetComponent<InventoryItem>().itemID = slot.item.Id;
                            button.GetComponent<InventoryItem>().item = slot.item;
                            button.GetComponent<InventoryItem>().uniqueID = slot.uniqueID;

                            button.GetComponent<Button>().onClick.AddListener(() => EquipmentButtonOnClick(button, offHandSlot));

                            offHandSlotButtonList.Add(slot, button);
                        }
                    }
                }
                break;
            // Head items: subType Head, buttons under headSlotPanel targeting headSlot.
            case "Head":
                scroll.GetComponent<ScrollRect>().content = headSlotPanel.GetComponent<RectTransform>();

                foreach (InventorySlot slot in equipmentInventory.Container.Items)
                {
                    EquipmentItemObject equipmentItem = (EquipmentItemObject)slot.item;
                    if (equipmentItem.subType.ToString() == "Head")
                    {
                        if (!headSlotButtonList.ContainsKey(slot))
                        {
                            var button = Instantiate(equipmentPrefab);
                            button.transform.SetParent(headSlotPanel.transform, false);
                            button.transform.position = button.GetComponentInParent<Transform>().position;

                            button.transform.GetChild(0).GetComponent<Image>().sprite = equipmentInventory.database.GetItem[slot.item.Id].sprite;
                            button.transform.GetChild(1).GetComponent<Text>().text = slot.item.itemName;

                            button.GetComponent<InventoryItem>().itemID = slot.item.Id;
                            button.GetComponent<InventoryItem>().item = slot.item;
                            button.GetComponent<InventoryItem>().uniqueID = slot.uniqueID;

                            button.GetComponent<Button>().onClick.AddListener(() => EquipmentButtonOnClick(button, headSlot));

                            headSlotButtonList.Add(slot, button);
                        }
                    }
                }
                break;
            // Body items: subType Body, buttons under bodySlotPanel targeting bodySlot.
            case "Body":
                scroll.GetComponent<ScrollRect>().content = bodySlotPanel.GetComponent<RectTransform>();

                foreach (InventorySlot slot in equipmentInventory.Container.Items)
                {
                    EquipmentItemObject equipmentItem = (EquipmentItemObject)slot.item;
                    if (equipmentItem.subType.ToString() == "Body")
                    {
                        if (!bodySlotButtonList.ContainsKey(slot))
                        {
                            var button = Instantiate(equipmentPrefab);
                            button.transform.SetParent(bodySlotPanel.transform, false);
                            button.transform.position = button.GetComponentInParent<Transform>().position;

                            button.transform.GetChild(0).GetComponent<Image>().sprite = equipmentInventory.database.GetItem[slot.item.Id].sprite;
                            button.transform.GetChild(1).GetComponent<Text>().text = slot.item.itemName;

                            button.GetComponent<InventoryItem>().itemID = slot.item.Id;
                            button.GetComponent<InventoryItem>().item = slot.item;
                            button.GetComponent<InventoryItem>().uniqueID = slot.uniqueID;

                            button.GetComponent<Button>().onClick.AddListener(() => EquipmentButtonOnClick(button, bodySlot));

                            bodySlotButtonList.Add(slot, button);
                        }
                    }
                }
                break;
            // Boot items: subType Boot, buttons under bootSlotPanel targeting bootSlot.
            case "Boot":
                scroll.GetComponent<ScrollRect>().content = bootSlotPanel.GetComponent<RectTransform>();

                foreach (InventorySlot slot in equipmentInventory.Container.Items)
                {
                    EquipmentItemObject equipmentItem = (EquipmentItemObject)slot.item;
                    if (equipmentItem.subType.ToString() == "Boot")
                    {
                        if (!bootSlotButtonList.ContainsKey(slot))
                        {
                            var button = Instantiate(equipmentPrefab);
                            button.transform.SetParent(bootSlotPanel.transform, false);
                            button.transform.position = button.GetComponentInParent<Transform>().position;

                            button.transform.GetChild(0).GetComponent<Image>().sprite = equipmentInventory.database.GetItem[slot.item.Id].sprite;
                            button.transform.GetChild(1).GetComponent<Text>().text = slot.item.itemName;

                            button.GetComponent<InventoryItem>().itemID = slot.item.Id;
                            button.GetComponent<InventoryItem>().item = slot.item;
                            button.GetComponent<InventoryItem>().uniqueID = slot.uniqueID;

                            button.GetComponent<Button>().onClick.AddListener(() => EquipmentButtonOnClick(button, bootSlot));

                            bootSlotButtonList.Add(slot, button);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Tints the buttons of one category: red for slots flagged isEquiped, white for the rest. Only
    /// the first active panel, in the order main hand, off hand, head, body, boot, is handled. The
    /// category buttons keep a single panel active by hiding the other four.
    /// </summary>
    public void UpdateInventoryDisplayEquipment()
    {
        if (mainHandSlotPanel.activeSelf)
        {
            for (int i = 0; i < equipmentInventory.Container.Items.Count; i++)
            {
                InventorySlot slot = equipmentInventory.Container.Items[i];

                if (mainHandSlotButtonList.ContainsKey(slot))
                {
                    // isEquiped is the flag EquipmentButtonOnClick flips, so the tint follows a
                    // click on the next frame.
                    if (slot.isEquiped)
                    {
                        mainHandSlotButtonList[slot].GetComponent<Image>().color = Color.red;
                    }
                    else
                    {
                        mainHandSlotButtonList[slot].GetComponent<Image>().color = Color.white;
                    }
                }
            }
        }
        else if (offHandSlotPanel.activeSelf)
        {
            for (int i = 0; i < equipmentInventory.Container.Items.Count; i++)
            {
                InventorySlot slot = equipmentInventory.Container.Items[i];

                if (offHandSlotButtonList.ContainsKey(slot))
                {
                    if (slot.isEquiped)
                    {
                        offHandSlotButtonList[slot].GetComponent<Image>().color = Color.red;
                    }
                    else
                    {
                        offHandSlotButtonList[slot].GetComponent<Image>().color = Color.white;
                    }
                }
            }
        }
        else if (headSlotPanel.activeSelf)
        {
            for (int i = 0; i < equipmentInventory.Container.Items.Count; i++)
            {
                InventorySlot slot = equipmentInventory.Container.Items[i];

                if (headSlotButtonList.ContainsKey(slot))
                {
                    if (slot.isEquiped)
                    {
                        headSlotButtonList[slot].GetComponent<Image>().color = Color.red;
                    }
                    else
                    {
                        headSlotButtonList[slot].GetComponent<Image>().color = Color.white;
                    }
                }
            }
        }
        else if (bodySlotPanel.activeSelf)
        {
            for (int i = 0; i < equipmentInventory.Container.Items.Count; i++)
            {
                InventorySlot slot = equipmentInventory.Container.Items[i];

                if (bodySlotButtonList.ContainsKey(slot))
                {
                    if (slot.isEquiped)
                    {
                        bodySlotButtonList[slot].GetComponent<Image>().color = Color.red;
                    }
                    else
                    {
                        bodySlotButtonList[slot].GetComponent<Image>().color = Color.white;
                    }
                }
            }
        }
        else if (bootSlotPanel.activeSelf)
        {
            for (int i = 0; i < equipmentInventory.Container.Items.Count; i++)
            {
                InventorySlot slot = equipmentInventory.Container.Items[i];

                if (bootSlotButtonList.ContainsKey(slot))
                {
                    if (slot.isEquiped)
                    {
                        bootSlotButtonList[slot].GetComponent<Image>().color = Color.red;
                    }
                    else
                    {
                        bootSlotButtonList[slot].GetComponent<Image>().color = Color.white;
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each of the five equipped items in PlayerData, shows its sprite at full alpha in the
    /// slot's child-0 Image, or drops that Image to half alpha when the slot is empty. An empty
    /// slot keeps whatever sprite it last showed; only its alpha changes.
    /// </summary>
    public void EquipmentSlotDisplayUpdate()
    {
        if (PlayerData.Instance.playerEquipment.mainHandItem != null)
        {
            mainHandSlot.transform.GetChild(0).GetComponent<Image>().sprite = PlayerData.Instance.playerEquipment.mainHandItem.sprite;
            // Color is a struct, so the alpha is changed on a local copy that is then written back
            // to the Image.
            var tempColor = mainHandSlot.transform.GetChild(0).GetComponent<Image>().color;
            tempColor.a = 1f;
            mainHandSlot.transform.GetChild(0).GetComponent<Image>().color = tempColor;
        }
        else
        {
            var tempColor = mainHandSlot.transform.GetChild(0).GetComponent<Image>().color;
            tempColor.a = 0.5f;
            mainHandSlot.transform.GetChild(0).GetComponent<Image>().color = tempColor;
        }

        if (PlayerData.Instance.playerEquipment.offHandItem != null)
        {
            offHandSlot.transform.GetChild(0).GetComponent<Image>().sprite = PlayerData.Instance.playerEquipment.offHandItem.sprite;
            var tempColor = offHandSlot.transform.GetChild(0).GetComponent<Image>().color;
            tempColor.a = 1f;
            offHandSlot.transform.GetChild(0).GetComponent<Image>().color = tempColor;
        }
        else
        {
            var tempColor = offHandSlot.transform.GetChild(0).GetComponent<Image>().color;
            tempColor.a = 0.5f;
            offHandSlot.transform.GetChild(0).GetComponent<Image>().color = tempColor;
        }

        if (PlayerData.Instance.playerEquipment.headItem != null)
        {
            headSlot.transform.GetChild(0).GetComponent<Image>().sprite = PlayerData.Instance.playerEquipment.headItem.sprite;
            var tempColor = headSlot.transform.GetChild(0).GetComponent<Image>().color;
            tempColor.a = 1f;
            headSlot.transform.GetChild(0).GetComponent<Image>().color = tempColor;
        }
        else
        {
            var tempColor = headSlot.transform.GetChild(0).GetComponent<Image>().color;
            tempColor.a = 0.5f;
            headSlot.transform.GetChild(0).GetComponent<Image>().color = tempColor;
        }

        if (PlayerData.Instance.playerEquipment.bodyItem != null)
        {
            bodySlot.transform.GetChild(0).GetComponent<Image>().sprite = PlayerData.Instance.playerEquipment.bodyItem.sprite;
            var tempColor = bodySlot.transform.GetChild(0).GetComponent<Image>().color;
            tempColor.a = 1f;
            bodySlot.transform.GetChild(0).GetComponent<Image>().color = tempColor;
        }
        else
        {
            var tempColor = bodySlot.transform.GetChild(0).GetComponent<Image>().color;
            tempColor.a = 0.5f;
            bodySlot.transform.GetChild(0).GetComponent<Image>().color = tempColor;
        }


        if (PlayerData.Instance.playerEquipment.bootItem != null)
        {
            bootSlot.transform.GetChild(0).GetComponent<Image>().sprite = PlayerData.Instance.playerEquipment.bootItem.sprite;
            var tempColor = bootSlot.transform.GetChild(0).GetComponent<Image>().color;
            tempColor.a = 1f;
            bootSlot.transform.GetChild(0).GetComponent<Image>().color = tempColor;
        }
        else
        {
            var tempColor = bootSlot.transform.GetChild(0).GetComponent<Image>().color;
            tempColor.a = 0.5f;
            bootSlot.transform.GetChild(0).GetComponent<Image>().color = tempColor;
        }
    }

    /// <summary>
    /// Flips the equipped state of the slot whose uniqueID equals the button's, then unequips or
    /// equips through the name of the slot GameObject. The flag is flipped before EquipItem or
    /// UnequipItem runs its switch, so a slot name that matches no case still changes isEquiped.
    /// </summary>
    public void EquipmentButtonOnClick(GameObject button, GameObject slot)
    {
        foreach (InventorySlot inventorySlot in equipmentInventory.Container.Items)
        {
            string uniqueID = inventorySlot.uniqueID;

            // Logs once for every inventory slot scanned, not once per click.
            Debug.Log("Onclick");

            if (uniqueID == button.GetComponent<InventoryItem>().uniqueID)
            {
                if (inventorySlot.isEquiped == true)
                {
                    inventorySlot.isEquiped = false;
                    UnequipItem(slot);
                }
                else
                {
                    inventorySlot.isEquiped = true;
                    EquipItem((EquipmentItemObject)button.GetComponent<InventoryItem>().item, uniqueID, slot);
                }
            }
        }
    }

    /// <summary>
    /// Maps the slot display's name to a PlayerData unequip call. Names other than the five listed
    /// do nothing.
    /// </summary>
    public void UnequipItem(GameObject slot)
    {
        switch (slot.name)
        {
            case "EquipmentSlotMainHand":
                PlayerData.Instance.playerEquipment.UnequipMain();
                break;
            case "EquipmentSlotOffHand":
                PlayerData.Instance.playerEquipment.UnequipOff();
                break;
            case "EquipmentSlotHead":
                PlayerData.Instance.playerEquipment.UnequipHead();
                break;
            case "EquipmentSlotBody":
                PlayerData.Instance.playerEquipment.UnequipBody();
                break;
            case "EquipmentSlotBoot":
                PlayerData.Instance.playerEquipment.UnequipBoot();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The same name mapping, for equipping. The item, its uniqueID and equipmentInventory are all
    /// passed to the PlayerData call.
    /// </summary>
    public void EquipItem(EquipmentItemObject item, string uniqueID, GameObject slot)
    {
        switch (slot.name)
        {
            case "EquipmentSlotMainHand":
                PlayerData.Instance.playerEquipment.ChangeMainHand(item, uniqueID, equipmentInventory);
                break;
            case "EquipmentSlotOffHand":
                PlayerData.Instance.playerEquipment.ChangeOffHand(item, uniqueID, equipmentInventory);
                break;
            case "EquipmentSlotHead":
                PlayerData.Instance.playerEquipment.ChangeHead(item, uniqueID, equipmentInventory);
                break;
            case "EquipmentSlotBody":
                PlayerData.Instance.playerEquipment.ChangeBody(item, uniqueID, equipmentInventory);
                break;
            case "EquipmentSlotBoot":
                PlayerData.Instance.playerEquipment.ChangeBoot(item, uniqueID, equipmentInventory);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Rebuilds armor and the three resistances as sums over off hand, head, body and boot. Block
    /// chance and block value come from the off hand only. For example, an off hand with armor 5, a
    /// head with 3, a body with 10 and no boots give armor 18.
    /// </summary>
    public void GetResistance()
    {
        // Resetting first stops each status refresh from adding onto the previous totals.
        armor = 0;
        heatRes = 0;
        coldRes = 0;
        natureRes = 0;
        blockChance = 0;
        blockValue = 0;

        if (PlayerData.Instance.playerEquipment.offHandItem != null)
        {
            OffHandObject offHand;
            // The off hand is cast to OffHandObject and the other three slots to ArmorObject, so
            // an item of any other type in these slots throws.
            offHand = (OffHandObject)PlayerData.Instance.playerEquipment.offHandItem;
            armor += offHand.armor;
            heatRes += offHand.heatResistance;
            coldRes += offHand.coldResistance;
            natureRes += offHand.natureResistance;

            // Assigned rather than added, since only the off hand supplies block values. With no
            // off hand, both stay 0.
            blockChance = offHand.blockChance;
            blockValue = offHand.blockValue;
        }

        if (PlayerData.Instance.playerEquipment.headItem != null)
        {
            ArmorObject head;
            head = (ArmorObject)PlayerData.Instance.playerEquipment.headItem;
            armor += head.armor;
            heatRes += head.heatResistance;
            coldRes += head.coldResistance;
            natureRes += head.natureResistance;
        }

        if (PlayerData.Instance.playerEquipment.bodyItem != null)
        {
            ArmorObject body;
            body = (ArmorObject)PlayerData.Instance.playerEquipment.bodyItem;
            armor += body.armor;
            heatRes += body.heatResistance;
            coldRes += body.coldResistance;
            natureRes += body.natureResistance;
        }

        if (PlayerData.Instance.playerEquipment.bootItem != null)
        {
            ArmorObject boot;
            boot = (ArmorObject)PlayerData.Instance.playerEquipment.bootItem;
            armor += boot.armor;
            heatRes += boot.heatResistance;
            coldRes += boot.coldResistance;
            natureRes += boot.natureResistance;
        }
    }

    /// <summary>
    /// Takes damage and accuracy directly from the main-hand weapon. The main hand contributes
    /// nothing to GetResistance.
    /// </summary>
    void GetDamage()
    {
        weaponPhysicalDamage = 0;
        weaponHeatDamage = 0;
        weaponColdDamage = 0;
        weaponNatureDamage = 0;
        weaponAccuracy = 0;

        if (PlayerData.Instance.playerEquipment.mainHandItem != null)
        {
            WeaponObject weapon;
            weapon = (WeaponObject)PlayerData.Instance.playerEquipment.mainHandItem;
            weaponPhysicalDamage = weapon.physicalDamage;
            weaponHeatDamage = weapon.heatDamage;
            weaponColdDamage = weapon.coldDamage;
            weaponNatureDamage = weapon.natureDamage;
            weaponAccuracy = weapon.accuracy;
        }
        else
        {
            // With no weapon equipped, the screen shows physical damage 1 and accuracy 90, and the
            // elemental damages stay 0.
            weaponPhysicalDamage = 1;
            weaponAccuracy = 90;
        }
    }

    /// <summary>
    /// Clears isEquiped on every weapon inventory slot, so the red tint marks no button on the next
    /// frame.
    /// </summary>
    public void ClearEquipment()
    {
        foreach (InventorySlot inventorySlot in equipmentInventory.Container.Items)
        {
            inventorySlot.isEquiped = false;
        }
    }

    /// <summary>
    /// Loads the scene whose build index is the integer value of Scenes.World.
    /// </summary>
    public void BackButton()
    {
        SceneManager.LoadScene((int)Scenes.World);
    }

    /// <summary>
    /// Shows only the inventory window. The raised flag makes Update activate it once more and then
    /// clear the flag.
    /// </summary>
    public void InventoryButton()
    {
        statusWindow.SetActive(false);
        equipmentWindow.SetActive(false);
        inventoryWindow.SetActive(true);
        inventoryButtonClicked = true;
    }

    /// <summary>
    /// Shows only the status window and raises statusButtonClicked, so the next Update fills in
    /// fresh stat texts.
    /// </summary>
    public void StatusButton()
    {
        inventoryWindow.SetActive(false);
        equipmentWindow.SetActive(false);
        statusWindow.SetActive(true);
        statusButtonClicked = true;
    }

    /// <summary>
    /// Shows only the equipment window. The flag is stored as false, so Update does nothing further
    /// for it.
    /// </summary>
    public void EquipmentButton()
    {
        statusWindow.SetActive(false);
        inventoryWindow.SetActive(false);
        equipmentWindow.SetActive(true);
        equipmentButtonClicked = false;
    }

    /// <summary>
    /// Saves only the potion inventory; equipment is not written here.
    /// </summary>
    public void SaveButton()
    {
        potionInventory.Save();
        Debug.Log("Inventory Saved");
    }

    /// <summary>
    /// Reloads only the potion inventory. UpdateInventoryDisplay then matches buttons against
    /// whatever slots it now holds.
    /// </summary>
    public void LoadButton()
    {
        potionInventory.Load();
        Debug.Log("Inventory Loaded");
    }

    /// <summary>
    /// Application.Quit has no effect in the Unity editor, so only the log line appears there.
    /// </summary>
    public void ExitButton()
    {
        Application.Quit();
        Debug.Log("Exit Application");
    }

    public void ItemTestButton()
    {
        Debug.Log("Test Button");
    }

    /// <summary>
    /// Clears PlayerData's equipped items and then the per-slot flags, so the slot icons and the
    /// red tint agree on the next frame.
    /// </summary>
    public void UnequipButton()
    {
        PlayerData.Instance.playerEquipment.Clear();
        ClearEquipment();
    }

    /// <summary>
    /// Hides the other four panels before showing the main-hand panel, which leaves exactly one
    /// active for UpdateInventoryDisplayEquipment. It then builds any missing main-hand buttons.
    /// </summary>
    public void EquipmentWeaponSlot1Button()
    {
        offHandSlotPanel.SetActive(false);
        headSlotPanel.SetActive(false);
        bodySlotPanel.SetActive(false);
        bootSlotPanel.SetActive(false);
        mainHandSlotPanel.SetActive(true);
        CreateInventoryDisplayEquipment("MainHand");
    }

    /// <summary>
    /// Off-hand version: shows only offHandSlotPanel and builds the OffHand buttons.
    /// </summary>
    public void EquipmentWeaponSlot2Button()
    {
        mainHandSlotPanel.SetActive(false);
        headSlotPanel.SetActive(false);
        bodySlotPanel.SetActive(false);
        bootSlotPanel.SetActive(false);
        offHandSlotPanel.SetActive(true);
        CreateInventoryDisplayEquipment("OffHand");
    }

    /// <summary>
    /// Head version: shows only headSlotPanel and builds the Head buttons.
    /// </summary>
    public void EquipmentHeadSlotButton()
    {
        mainHandSlotPanel.SetActive(false);
        offHandSlotPanel.SetActive(false);
        bodySlotPanel.SetActive(false);
        bootSlotPanel.SetActive(false);
        headSlotPanel.SetActive(true);
        CreateInventoryDisplayEquipment("Head");
    }

    /// <summary>
    /// Body version: shows only bodySlotPanel and builds the Body buttons.
    /// </summary>
    public void EquipmentBodySlotButton()
    {
        mainHandSlotPanel.SetActive(false);
        offHandSlotPanel.SetActive(false);
        headSlotPanel.SetActive(false);
        bootSlotPanel.SetActive(false);
        bodySlotPanel.SetActive(true);
        CreateInventoryDisplayEquipment("Body");
    }

    /// <summary>
    /// Boot version: shows only bootSlotPanel and builds the Boot buttons.
    /// </summary>
    public void EquipmentBootSlotButton()
    {
        mainHandSlotPanel.SetActive(false);
        offHandSlotPanel.SetActive(false);
        headSlotPanel.SetActive(false);
        bodySlotPanel.SetActive(false);
        bootSlotPanel.SetActive(true);
        CreateInventoryDisplayEquipment("Boot");
    }
}
