/*
 * Scene-persistent singleton carrying player state between scenes: inventories, equipment, health,
 * mana, level and experience, attributes, spells, world position and the current enemy encounter.
 * Awake keeps the first instance and destroys later copies. Start fills the spell list from
 * GlobalSpellList, whose Instance must already be set. On quit, both inventories and the equipment
 * are emptied.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public static PlayerData Instance;
    public InventoryObject potionInventory;
    public InventoryObject weaponInventory;
    public EquipmentSystem playerEquipment;
        
    public int playerMaxHealth = 10; 
    public int playerCurrentHealth = 10; 

    public int Evasion { get; set; } = 10;
        
    public int CurrentMana { get; set; } = 10;
    public int MaxMana { get; set; } = 10;
        
    public int CurrentLevel { get; set; } = 1;
    public int CurrentExp { get; set; } = 0;
    public int MaxExp { get; set; } = 100;

    public int Strenght { get; set; } = 1;
    public int Persception { get; set; } = 1;
    public int Agility { get; set; } = 1;
    public int Intelligence { get; set; } = 1;
    public int Charisma { get; set; } = 1;
        
    public List<Spell> spellList = new List<Spell>();

    public float playerWorldPositionX;
    public float playerWorldPositionY;
    public bool positionSaved = false;

    public bool escaped = false;

    public bool isMoving = false;
    public bool stopMoving = false;

    public Enemy enemyEncounter;
    public string enemyEncounterID;
    [SerializeField]
    public Vector2 enemyPosition;

    public bool battleWon;

    public Transform movePoint;

    private void Awake() 
    {
        if(Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if(Instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// On the instance that is Instance, these copies assign each field to itself. The three spells
    /// are appended to whatever the list already holds.
    /// </summary>
    private void Start()
    {
        playerMaxHealth = Instance.playerMaxHealth;
        playerCurrentHealth = Instance.playerCurrentHealth;
        Evasion = Instance.Evasion;
        CurrentLevel = Instance.CurrentLevel;
        CurrentExp = Instance.CurrentExp;
        MaxExp = Instance.MaxExp;

        movePoint = Instance.movePoint;

        spellList.Add(GlobalSpellList.Instance.fireball);
        spellList.Add(GlobalSpellList.Instance.thunder);
        spellList.Add(GlobalSpellList.Instance.heal);
    }

    /// <summary>
    /// Clears the contents of the inventory and equipment assets, which are shared
    /// ScriptableObjects and not per-scene state.
    /// </summary>
    private void OnApplicationQuit()
    {
        potionInventory.Container.Items.Clear();
        weaponInventory.Container.Items.Clear();
        playerEquipment.Clear();
    }

    /// <summary>
    /// Copies this component's values onto Instance; the spell list is assigned by reference, so
    /// both then share one list.
    /// </summary>
    public void SavePlayer()
    {
        Instance.playerMaxHealth = playerMaxHealth;
        Instance.playerCurrentHealth = playerCurrentHealth;
        Instance.Evasion = Evasion;
        Instance.spellList = spellList;
        Instance.CurrentLevel = CurrentLevel;
        Instance.CurrentExp = CurrentExp;
        Instance.MaxExp = MaxExp;
        Instance.MaxMana = MaxMana;
        Instance.CurrentMana = CurrentMana;
        Instance.movePoint = movePoint;
    }

    /// <summary>
    /// Restores starting health, mana, level and experience, and sets escaped to true; attributes,
    /// evasion, spells and equipment are left unchanged.
    /// </summary>
    public void ResetPlayer()
    {
        Instance.playerCurrentHealth = 10;
        Instance.playerMaxHealth = 10;
        Instance.CurrentLevel = 1;
        Instance.CurrentExp = 0;
        Instance.MaxExp = 100;
        Instance.CurrentMana = 10;
        Instance.MaxMana = 10;
        Instance.escaped = true;
    }

    public void SetEscaped(bool b)
    {
        escaped = b;
    }

    /// <summary>
    /// positionSaved marks that the stored X and Y may be restored.
    /// </summary>
    public void SaveWorldPosition(float posX, float posY)
    {
        playerWorldPositionX = posX;
        playerWorldPositionY = posY;
        positionSaved = true;
    }

    /// <summary>
    /// Example: at level 3, MaxExp becomes 300; CurrentExp is not changed.
    /// </summary>
    public void updateMaxExp()
    {
        MaxExp = 100 * CurrentLevel; 
    }
}
