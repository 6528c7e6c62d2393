/*
 * The game's assets, as the Unity project holds them: the items and their database, the
 * inventories and equipment, the spells, the enemies and the prefabs. Art is a blank named Sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Assets
{
    public const int WallLayer = 8;

    public PotionObject healthPotion;
    public PotionObject manaPotion;
    public PotionObject shroom;
    public WeaponObject sword;
    public WeaponObject axe;
    public OffHandObject shield;
    public ArmorObject helmet;
    public ArmorObject bodyArmor;
    public ArmorObject boots;
    public ItemDatabaseObject database;

    public InventoryObject potionInventory;
    public InventoryObject weaponInventory;
    public EquipmentSystem equipment;

    public Spell fireball;
    public Spell thunder;
    public Spell heal;

    public Enemy slime;
    public Enemy wolf;

    public AnimatorOverrideController attackAnimation = new AnimatorOverrideController { name = "Slash" };
    public GameObject addedItemRow;
    public GameObject spellButton;
    public GameObject itemButton;
    public GameObject equipmentButton;
    public GameObject wolfPrefab;

    public Assets()
    {
        healthPotion = Potion("HealthPotion", "Health Potion", PotionType.HealthPotion, 5, 0, 0);
        manaPotion = Potion("ManaPotion", "Mana Potion", PotionType.ManaPotion, 0, 5, 0);
        shroom = Potion("Shroom", "Shroom", PotionType.HybridPotion, 3, 3, 10);

        sword = Item<WeaponObject>("IronSword", "Iron Sword");
        sword.physicalDamage = 4;
        sword.accuracy = 95;
        axe = Item<WeaponObject>("SteelAxe", "Steel Axe");
        axe.physicalDamage = 6;
        axe.accuracy = 80;

        shield = Item<OffHandObject>("WoodenShield", "Wooden Shield");
        shield.armor = 1;
        shield.heatResistance = 10;
        shield.blockChance = 30;
        shield.blockValue = 2;

        helmet = Armor("IronHelmet", "Iron Helmet", EquipmentType.Head, 1);
        helmet.coldResistance = 10;
        bodyArmor = Armor("ChainMail", "Chain Mail", EquipmentType.Body, 2);
        bodyArmor.heatResistance = 10;
        boots = Armor("LeatherBoots", "Leather Boots", EquipmentType.Boot, 1);
        boots.natureResistance = 10;

        database = ScriptableObject.CreateInstance<ItemDatabaseObject>();
        database.Items = new ItemObject[] { healthPotion, manaPotion, shroom, sword, axe, shield, helmet, bodyArmor, boots };
        database.OnAfterDeserialize();

        potionInventory = Inventory("PotionInventory", "/potions.save");
        weaponInventory = Inventory("WeaponInventory", "/weapons.save");
        equipment = ScriptableObject.CreateInstance<EquipmentSystem>();

        fireball = Spell("Fireball", 4, 100, "enemy");
        fireball.heatDamage = 5;
        fireball.element = "heat";
        thunder = Spell("Thunder", 3, 100, "enemy");
        thunder.natureDamage = 4;
        thunder.element = "nature";
        heal = Spell("Heal", 3, 100, "self");
        heal.isHeal = true;
        heal.heal = 5;

        slime = Enemy("Slime", 10, 5, 120, Attack("Tackle", 2, 0), Attack("Acid", 0, 2));
        wolf = Enemy("Wolf", 12, 15, 60, Attack("Bite", 4, 0), Attack("Claw", 4, 0));

        addedItemRow = new GameObject("AddedItem", typeof(RectTransform));
        Ui<Text>("Name", addedItemRow);
        Ui<Image>("Sprite", addedItemRow);
        Ui<Text>("Amount", addedItemRow);

        spellButton = Ui<Button>("SpellButton", null).gameObject;
        spellButton.AddComponent<Image>();
        Ui<Text>("Name", spellButton);

        itemButton = Ui<Button>("ItemButton", null).gameObject;
        itemButton.AddComponent<Image>();
        itemButton.AddComponent<InventoryItem>();
        Ui<Text>("Name", itemButton);
        Ui<Text>("Amount", itemButton);

        equipmentButton = Ui<Button>("EquipmentButton", null).gameObject;
        equipmentButton.AddComponent<Image>();
        equipmentButton.AddComponent<InventoryItem>();
        Ui<Image>("Sprite", equipmentButton);
        Ui<Text>("Name", equipmentButton);

        wolfPrefab = EnemyObject("Wolf", wolf, "6b1f3c0e-2d4a-4f6e-9a51-7c2e8d9b0a14");
    }

    public static T Ui<T>(string name, GameObject parent) where T : Component, new()
    {
        GameObject ui = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            ui.transform.SetParent(parent.transform, false);
        }
        return ui.AddComponent<T>();
    }

    public static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    // Sets the UniqueID's serialized GUID as a scene or prefab file holds it.
    public static void SetGuid(GameObject gameObject, string guid)
    {
        JsonUtility.FromJsonOverwrite("{\"objectGUID\":\"" + guid + "\"}", gameObject.AddComponent<UniqueID>());
    }

    public static GameObject EnemyObject(string name, Enemy enemy, string guid)
    {
        GameObject body = new GameObject(name) { tag = "Enemy" };
        body.AddComponent<SpriteRenderer>().sprite = enemy.sprite;
        SetGuid(body, guid);
        WorldEnemy worldEnemy = body.AddComponent<WorldEnemy>();
        worldEnemy.enemy = enemy;
        worldEnemy.battleSprite = enemy.sprite;
        body.AddComponent<EnemyMovement>();
        body.AddComponent<CircleCollider2D>().radius = 0.4f;

        Text detectionText = Ui<Text>("DetectionText", body);
        detectionText.text = "!";
        detectionText.gameObject.SetActive(false);
        worldEnemy.detectionText = detectionText.gameObject;

        GameObject attackRadius = new GameObject("AttackRadius");
        attackRadius.transform.SetParent(body.transform, false);
        Trigger(attackRadius, 1.5f);
        attackRadius.AddComponent<AttackRadius>();

        GameObject detectionRadius = new GameObject("DetectionRadius");
        detectionRadius.transform.SetParent(body.transform, false);
        Trigger(detectionRadius, 3f);
        detectionRadius.AddComponent<DetectionRadiusTrigger>();
        return body;
    }

    public static void Trigger(GameObject gameObject, float radius)
    {
        CircleCollider2D trigger = gameObject.AddComponent<CircleCollider2D>();
        trigger.radius = radius;
        trigger.isTrigger = true;
    }

    private static T Item<T>(string name, string itemName) where T : ItemObject
    {
        T item = ScriptableObject.CreateInstance<T>();
        item.name = name;
        item.itemName = itemName;
        item.sprite = Art(name);
        return item;
    }

    private static PotionObject Potion(string name, string itemName, PotionType potionType, int restoredHealth, int restoredMana, int exp)
    {
        PotionObject potion = Item<PotionObject>(name, itemName);
        potion.potionType = potionType;
        potion.restoredHealth = restoredHealth;
        potion.restoredMana = restoredMana;
        potion.exp = exp;
        potion.animation = new AnimatorOverrideController { name = "Drink" };
        return potion;
    }

    private static ArmorObject Armor(string name, string itemName, EquipmentType subType, int armor)
    {
        ArmorObject item = Item<ArmorObject>(name, itemName);
        item.subType = subType;
        item.armor = armor;
        return item;
    }

    private InventoryObject Inventory(string name, string savePath)
    {
        InventoryObject inventory = ScriptableObject.CreateInstance<InventoryObject>();
        inventory.name = name;
        inventory.database = database;
        inventory.Container = new Inventory();
        inventory.savePath = savePath;
        return inventory;
    }

    private static Spell Spell(string name, int manaCost, int accuracy, string target)
    {
        Spell spell = ScriptableObject.CreateInstance<Spell>();
        spell.name = name;
        spell.spellName = name;
        spell.manaCost = manaCost;
        spell.accuracy = accuracy;
        spell.target = target;
        spell.animation = new AnimatorOverrideController { name = name };
        return spell;
    }

    private static EnemyAttack Attack(string name, int physicalDamage, int heatDamage)
    {
        EnemyAttack attack = ScriptableObject.CreateInstance<EnemyAttack>();
        attack.name = name;
        attack.atttackName = name;
        attack.physicalDamage = physicalDamage;
        attack.heatDamage = heatDamage;
        attack.accuracy = 100;
        attack.target = "player";
        attack.animation = new AnimatorOverrideController { name = name };
        return attack;
    }

    private static Enemy Enemy(string name, int health, int speed, int exp, EnemyAttack attack1, EnemyAttack attack2)
    {
        Enemy enemy = ScriptableObject.CreateInstance<Enemy>();
        enemy.name = name;
        enemy.EnemyName = name;
        enemy.sprite = Art(name);
        enemy.maxHealth = health;
        enemy.currentHealth = health;
        enemy.speed = speed;
        enemy.exp = exp;
        enemy.attack1 = attack1;
        enemy.attack2 = attack2;
        return enemy;
    }
}
