/*
 * The game's four scenes, built in code as Unity would load them from the scene files, in the order
 * of the Scenes enum's build indices.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class GameScenes
{
    public static void Menu(Assets assets)
    {
        PlayerData playerData = new GameObject("PlayerData").AddComponent<PlayerData>();
        playerData.potionInventory = assets.potionInventory;
        playerData.weaponInventory = assets.weaponInventory;
        playerData.playerEquipment = assets.equipment;
        new GameObject("WorldData").AddComponent<WorldData>();
        GlobalSpellList spellList = new GameObject("GlobalSpellList").AddComponent<GlobalSpellList>();
        spellList.fireball = assets.fireball;
        spellList.thunder = assets.thunder;
        spellList.heal = assets.heal;

        MenuScript menu = new GameObject("Menu").AddComponent<MenuScript>();
        Label("Title", null, "A Tile Adventure");
        Button("NewGame", null, "New Game", menu.NewGame);
    }

    public static void World(Assets assets)
    {
        GameObject entrance = new GameObject("Entrance");
        foreach (int y in new[] { -1, 0, 1 })
        {
            GameObject wall = new GameObject("Wall") { layer = Assets.WallLayer };
            wall.transform.position = new Vector2(-1f, y);
            wall.AddComponent<CircleCollider2D>().radius = 0.5f;
        }

        GameObject player = Sprite("Player", new Vector2(0f, 0f));
        player.tag = "Player";
        player.AddComponent<CircleCollider2D>().radius = 0.4f;
        player.AddComponent<Animator>();
        GameObject movePoint = new GameObject("MovePoint");
        movePoint.transform.SetParent(player.transform, false);
        MovementController movement = player.AddComponent<MovementController>();
        movement.movePoint = movePoint.transform;
        movement.whatStopsMovement = 1 << Assets.WallLayer;
        WorldPlayer worldPlayer = player.AddComponent<WorldPlayer>();
        worldPlayer.entrancePoint = entrance;

        WorldUI worldUI = new GameObject("WorldUI", typeof(RectTransform)).AddComponent<WorldUI>();
        worldUI.addedItemPanel = Assets.Ui<Image>("AddedItemPanel", worldUI.gameObject).gameObject;
        worldUI.addedItemPanel.SetActive(false);
        worldUI.addedItemPrefab = assets.addedItemRow;

        GameObject chest = Sprite("Chest", new Vector2(2f, 1f));
        Assets.SetGuid(chest, "3f8a2c71-5b0e-4d19-8e6a-1c4b7d2f9e03");
        Container container = chest.AddComponent<Container>();
        container.worldUI = worldUI;
        container.Items = new System.Collections.Generic.List<ContainerSlot>
        {
            new ContainerSlot { item = assets.healthPotion, amount = 2, uniqueID = "chest-health-1" },
            new ContainerSlot { item = assets.manaPotion, amount = 1, uniqueID = "chest-mana-1" },
            new ContainerSlot { item = assets.healthPotion, amount = 1, uniqueID = "chest-health-2" },
            new ContainerSlot { item = assets.sword, amount = 1, uniqueID = "chest-sword-1" },
            new ContainerSlot { item = assets.axe, amount = 1, uniqueID = "chest-sword-2" },
            new ContainerSlot { item = assets.shield, amount = 1, uniqueID = "chest-shield" },
            new ContainerSlot { item = assets.helmet, amount = 1, uniqueID = "chest-helmet" },
            new ContainerSlot { item = assets.bodyArmor, amount = 1, uniqueID = "chest-body" },
            new ContainerSlot { item = assets.boots, amount = 1, uniqueID = "chest-boots" }
        };
        chest.AddComponent<Animator>();
        Interactable(chest, container.OpenContainer);

        GameObject torch = Sprite("Torch", new Vector2(0f, 2f));
        Assets.SetGuid(torch, "a4d6e9f2-7c31-4b58-9d0e-2f6b8a1c5e47");
        GameObject light = new GameObject("Light");
        light.AddComponent<SpriteRenderer>().sprite = Assets.Art("Flame");
        light.transform.SetParent(torch.transform, false);
        light.SetActive(false);
        Torch torchScript = torch.AddComponent<Torch>();
        torch.AddComponent<Animator>();
        Interactable(torch, torchScript.ActivateTorch);

        GameObject shroom = Sprite("Shroom", new Vector2(0f, -2f));
        Assets.SetGuid(shroom, "c2b7f0a8-9e14-4a63-b5d1-8f3e6c0a7d92");
        WorldItem worldItem = shroom.AddComponent<WorldItem>();
        worldItem.itemData = assets.shroom;
        Interactable(shroom, worldItem.PickUp);

        Assets.EnemyObject("Slime", assets.slime, "e5c1a9d3-4f7b-4e20-8c6a-0b9d2e5f1a38").transform.position = new Vector2(8f, 0f);

        GameObject spawner = new GameObject("EnemySpawner");
        spawner.transform.position = new Vector2(0f, -6f);
        EnemySpawner enemySpawner = spawner.AddComponent<EnemySpawner>();
        enemySpawner.enemy = assets.wolfPrefab;
        SpawnController spawnController = new GameObject("SpawnController").AddComponent<SpawnController>();
        spawnController.spawnerList = new System.Collections.Generic.List<EnemySpawner> { enemySpawner };

        Button("StatusButton", null, "Status", worldPlayer.StatusButton);
    }

    public static void Battle(Assets assets)
    {
        Battle battle = new GameObject("Battle").AddComponent<Battle>();
        battle.attackAnimation = assets.attackAnimation;
        battle.enemyNameUI = Label("EnemyName", null, "").gameObject;
        battle.enemySprite = Assets.Ui<Image>("EnemySprite", null).gameObject;
        battle.enemyHealthUI = Label("EnemyHealth", null, "").gameObject;
        battle.playerHealthUI = Label("PlayerHealth", null, "").gameObject;
        battle.manaUI = Label("Mana", null, "").gameObject;
        battle.enemySpriteAnimation = Animation("EnemySpriteAnimation");
        battle.playerSpriteAnimation = Animation("PlayerSpriteAnimation");
        battle.itemAnimation = Animation("ItemAnimation");

        battle.actionTextPanel = Assets.Ui<Image>("ActionTextPanel", null).gameObject;
        battle.actionText = Label("ActionText", battle.actionTextPanel, "").gameObject;
        battle.actionTextPanel.SetActive(false);

        battle.buttons = Assets.Ui<Image>("Buttons", null).gameObject;
        Button("Attack", battle.buttons, "Attack", battle.AttackButton);
        Button("Magic", battle.buttons, "Magic", battle.MagicButton);
        Button("Items", battle.buttons, "Items", battle.ItemWindowButton);
        Button("Escape", battle.buttons, "Escape", battle.Escape);

        battle.magicWindow = Assets.Ui<Image>("MagicWindow", null).gameObject;
        battle.panelToAttachSpellButtonsTo = Assets.Ui<Image>("SpellPanel", battle.magicWindow).gameObject;
        Button("MagicBack", battle.magicWindow, "Back", battle.MagicBackButton);
        battle.magicWindow.SetActive(false);
        battle.spellButtonPrefab = assets.spellButton;

        battle.itemWindow = Assets.Ui<Image>("ItemWindow", null).gameObject;
        battle.itemPanel = Assets.Ui<Image>("ItemPanel", battle.itemWindow).gameObject;
        Button("ItemsBack", battle.itemWindow, "Back", battle.ItemsBackButton);
        battle.itemWindow.SetActive(false);
        battle.itemButtonPrefab = assets.itemButton;
    }

    public static void Status(Assets assets)
    {
        StatusUI status = new GameObject("StatusUI", typeof(RectTransform)).AddComponent<StatusUI>();
        status.itemButtonPrefab = assets.itemButton;
        status.equipmentPrefab = assets.equipmentButton;

        status.statusWindow = Assets.Ui<Image>("StatusWindow", null).gameObject;
        status.levelUI = Label("Level", status.statusWindow, "").gameObject;
        status.expUI = Label("Exp", status.statusWindow, "").gameObject;
        status.healthUI = Label("Health", status.statusWindow, "").gameObject;
        status.manaUI = Label("Mana", status.statusWindow, "").gameObject;
        status.armorUI = Label("Armor", status.statusWindow, "").gameObject;
        status.heatResUI = Label("HeatResistance", status.statusWindow, "").gameObject;
        status.coldResUI = Label("ColdResistance", status.statusWindow, "").gameObject;
        status.natureResUI = Label("NatureResistance", status.statusWindow, "").gameObject;
        status.blockChanceUI = Label("BlockChance", status.statusWindow, "").gameObject;
        status.blockValueUI = Label("BlockValue", status.statusWindow, "").gameObject;
        status.evasionChanceUI = Label("Evasion", status.statusWindow, "").gameObject;
        status.physicalDamageUI = Label("PhysicalDamage", status.statusWindow, "").gameObject;
        status.heatDamageUI = Label("HeatDamage", status.statusWindow, "").gameObject;
        status.coldDamageUI = Label("ColdDamage", status.statusWindow, "").gameObject;
        status.natureDamageUI = Label("NatureDamage", status.statusWindow, "").gameObject;
        status.accuracyUI = Label("Accuracy", status.statusWindow, "").gameObject;
        status.statusWindow.SetActive(false);

        status.inventoryWindow = Assets.Ui<Image>("InventoryWindow", null).gameObject;
        status.panelToAttachButtonsTo = Assets.Ui<Image>("InventoryPanel", status.inventoryWindow).gameObject;
        status.inventoryWindow.SetActive(false);

        status.equipmentWindow = Assets.Ui<Image>("EquipmentWindow", null).gameObject;
        status.mainHandSlot = Slot("EquipmentSlotMainHand", status.equipmentWindow, "Main Hand", status.EquipmentWeaponSlot1Button);
        status.offHandSlot = Slot("EquipmentSlotOffHand", status.equipmentWindow, "Off Hand", status.EquipmentWeaponSlot2Button);
        status.headSlot = Slot("EquipmentSlotHead", status.equipmentWindow, "Head", status.EquipmentHeadSlotButton);
        status.bodySlot = Slot("EquipmentSlotBody", status.equipmentWindow, "Body", status.EquipmentBodySlotButton);
        status.bootSlot = Slot("EquipmentSlotBoot", status.equipmentWindow, "Boot", status.EquipmentBootSlotButton);
        status.scroll = Assets.Ui<ScrollRect>("Scroll", status.equipmentWindow).gameObject;
        status.equipmentPanel = Assets.Ui<Image>("EquipmentPanel", status.scroll).gameObject;
        status.mainHandSlotPanel = Panel("MainHandSlotPanel", status.equipmentPanel);
        status.offHandSlotPanel = Panel("OffHandSlotPanel", status.equipmentPanel);
        status.headSlotPanel = Panel("HeadSlotPanel", status.equipmentPanel);
        status.bodySlotPanel = Panel("BodySlotPanel", status.equipmentPanel);
        status.bootSlotPanel = Panel("BootSlotPanel", status.equipmentPanel);
        status.equipmentWindow.SetActive(false);

        Button("Back", null, "Back", status.BackButton);
        Button("Inventory", null, "Inventory", status.InventoryButton);
        Button("Status", null, "Status", status.StatusButton);
        Button("Equipment", null, "Equipment", status.EquipmentButton);
        Button("Save", null, "Save", status.SaveButton);
        Button("Load", null, "Load", status.LoadButton);
        Button("Exit", null, "Exit", status.ExitButton);
        Button("Unequip", null, "Unequip", status.UnequipButton);
        Button("ItemTest", null, "ItemTest", status.ItemTestButton);
    }

    private static GameObject Sprite(string name, Vector2 position)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = position;
        gameObject.AddComponent<SpriteRenderer>().sprite = Assets.Art(name);
        return gameObject;
    }

    private static void Interactable(GameObject gameObject, UnityAction action)
    {
        Interactable interactable = gameObject.AddComponent<Interactable>();
        interactable.interactKey = KeyCode.E;
        interactable.interactAction = new UnityEvent();
        interactable.interactAction.AddListener(action);
        Assets.Trigger(gameObject, 1.2f);
    }

    private static Text Label(string name, GameObject parent, string text)
    {
        Text label = Assets.Ui<Text>(name, parent);
        label.text = text;
        return label;
    }

    private static void Button(string name, GameObject parent, string text, UnityAction action)
    {
        Button button = Assets.Ui<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        button.onClick.AddListener(action);
        Label("Text", button.gameObject, text);
    }

    private static GameObject Slot(string name, GameObject parent, string text, UnityAction action)
    {
        GameObject slot = Assets.Ui<Button>(name, parent).gameObject;
        slot.AddComponent<Image>();
        slot.GetComponent<Button>().onClick.AddListener(action);
        Assets.Ui<Image>("Equipped", slot);
        Label("Text", slot, text);
        return slot;
    }

    private static GameObject Panel(string name, GameObject parent)
    {
        GameObject panel = Assets.Ui<Image>(name, parent).gameObject;
        panel.SetActive(false);
        return panel;
    }

    private static GameObject Animation(string name)
    {
        GameObject animation = new GameObject(name, typeof(RectTransform));
        animation.AddComponent<Animator>();
        animation.SetActive(false);
        return animation;
    }
}
