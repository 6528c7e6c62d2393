/*
 * Runs one turn-based fight between the player and the enemy stored in PlayerData, from setup
 * through to loading the next scene. Start copies enemy stats and equipment bonuses into fields
 * and builds the spell and potion buttons. The UI button handlers only set flags; Update starts
 * BattleSystem each frame, and it acts once one of those flags is set. Turn order comes from
 * Initiative and hits from Unity's integer random ranges, while damage passes through the
 * resistance checks, which leave their result in the shared damageAfterRes field. Between steps
 * the coroutine waits for a timer and then a left click, and a win or a loss writes back to
 * PlayerData before the scene changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Battle : MonoBehaviour
{
    //Player Variable
    private int playerMaxHealth = PlayerData.Instance.playerMaxHealth;
    private int playerCurrentHealth = PlayerData.Instance.playerCurrentHealth;
    private int playerEvasion = PlayerData.Instance.Evasion;
    /// <summary>
    /// Fixed value that Initiative compares with the enemy's speed.
    /// </summary>
    private int playerSpeed = 10;
    private Damage playerAttackDamage;
    private int playerAccuracy;
    /// <summary>
    /// Armor and resistances start at zero and GetResistance adds the equipment values onto them,
    /// so they must still be zero when Start calls it.
    /// </summary>
    private int playerArmor = 0;
    private int playerHeatResistance = 0;
    private int playerColdResistance = 0;
    private int playerNatureResistance = 0;
    private int playerMaxMana = PlayerData.Instance.MaxMana;
    private int currentMana = PlayerData.Instance.CurrentMana;
    private int maxMana = PlayerData.Instance.MaxMana;
    private List<Spell> spellList = PlayerData.Instance.spellList;
    public Dictionary<InventorySlot, GameObject> inventoryButtonList = new Dictionary<InventorySlot, GameObject>();

    //Animation
    public AnimatorOverrideController attackAnimation;


    //EnemyVariable
    private string enemyID;
    private Enemy enemy;
    private string enemyName;
    private int enemyMaxHealth;
    private int enemyCurrentHealth;
    private int enemyEvasion;
    private int enemySpeed;
    private int enemyArmor;
    private int enemyHeatResistance;
    private int enemyColdResistance;
    private int enemyExp;
    private EnemyAttack enemyAttack1;
    private EnemyAttack enemyAttack2;
    private EnemyAttack enemyAttack3;
    private EnemyAttack enemyAttack4;
    /// <summary>
    /// Set by EnemyAttackSelect at the start of every enemy turn, then read for accuracy, damage,
    /// name and animation.
    /// </summary>
    private EnemyAttack selectedEnemyAttack;

    //SpellVariable
    private int spellAccuracy;
    /// <summary>
    /// Filled from the chosen spell by SpellButtonOnClick and read by PlayerAttack in the following
    /// round. They keep the last spell's values until another spell is chosen.
    /// </summary>
    private Damage spellDamage;
    private string spellName;
    private string spellTarget;
    private string spellDamageType;
    private int manaCost;
    private bool isHeal;
    private int heal;
    private AnimatorOverrideController spellAnimation;

    //Item Variable
    private InventoryObject potionInventory = PlayerData.Instance.potionInventory;
    public GameObject itemButtonPrefab;
    /// <summary>
    /// Set when a potion is used so that the next PlayerAttack call spends the player's turn
    /// without attacking; PlayerAttack clears it.
    /// </summary>
    private bool isItem = false;

    //Utiliti Variable
    private string playerHealthText;
    private string enemyHealthText;
    /// <summary>
    /// 0 means the player acts first and 1 means the enemy does; Initiative rewrites it every
    /// frame.
    /// </summary>
    private int firstTurn = 0;
    public List<int> test;
    /// <summary>
    /// Holds the off-hand block value from the last successful block roll and is only read when
    /// enemyAttackBlocked is true.
    /// </summary>
    public int damageBlocked;
    /// <summary>
    /// Output of ResistanceCheckPlayer and ResistanceCheckEnemy, which the caller reads straight
    /// after the check.
    /// </summary>
    private int damageAfterRes;

    // GameObjects
    public GameObject playerHealthUI;
    public GameObject enemyHealthUI;
    public GameObject manaUI;
    public GameObject actionTextPanel;
    public GameObject actionText;
    public GameObject enemySpriteAnimation;
    public GameObject playerSpriteAnimation;
    public GameObject buttons;
    public GameObject enemyNameUI;
    public GameObject spellButtonPrefab;
    public GameObject magicWindow;
    public GameObject panelToAttachSpellButtonsTo;
    public GameObject itemWindow;
    public GameObject itemPanel;
    public GameObject itemAnimation;

    //Button Booleans
    private bool attackButtonClicked = false;
    private bool spellButtonClicked = false;
    private bool itemButtonClicked = false;
    /// <summary>
    /// Chooses between the weapon path and the spell path in PlayerAttack. AttackButton and potion
    /// use set it false, and a spell chosen with enough mana sets it true.
    /// </summary>
    private bool attackIsSpell = false;
    private bool enemyAttackBlocked = false;

    //Sprite
    public GameObject enemySprite;


    //Start is called before the first frame update
    void Start()
    {
        // Kept so that EnemyDeath can tag the matching world object as dead.
        enemyID = PlayerData.Instance.enemyEncounterID;
        //Generate Encounter
        enemy = PlayerData.Instance.enemyEncounter;

        // Enemy values are copied from the encounter asset once. Current health comes from the
        // asset's currentHealth field, not from maxHealth.
        enemySprite.GetComponent<Image>().sprite = enemy.sprite;
        enemyName = enemy.EnemyName;
        enemyMaxHealth = enemy.maxHealth;
        enemyCurrentHealth = enemy.currentHealth;
        enemyEvasion = enemy.evasion;
        enemySpeed = enemy.speed;
        enemyArmor = enemy.armor;
        enemyHeatResistance = enemy.heatResistance;
        enemyColdResistance = enemy.coldResistance;
        enemyExp = enemy.exp;
        enemyAttack1 = enemy.attack1;
        enemyAttack2 = enemy.attack2;
        enemyAttack3 = enemy.attack3;
        enemyAttack4 = enemy.attack4;



        //Generieren der Magie Buttons
        for (int i = 0; i < PlayerData.Instance.spellList.Count; i++)
        {
            // One button per spell. The lambda captures the local name declared inside the loop
            // body, so each button passes its own spell's asset name rather than the last one in
            // the list.
            GameObject button = Instantiate(spellButtonPrefab);
            button.transform.SetParent(panelToAttachSpellButtonsTo.transform, false);
            button.transform.GetChild(0).GetComponent<Text>().text = PlayerData.Instance.spellList[i].spellName;
            string name = PlayerData.Instance.spellList[i].name;
            button.GetComponent<Button>().onClick.AddListener(() => SpellButtonOnClick(name));
        }

        // With no main-hand item the player attacks for 1 physical damage at 90 accuracy.
        if (PlayerData.Instance.playerEquipment.mainHandItem == null)
        {
            playerAttackDamage = new Damage(1, 0, 0, 0);
            playerAccuracy = 90;
        }
        else
        {
            playerAttackDamage = PlayerData.Instance.playerEquipment.GetMainHandDamage();
            playerAccuracy = PlayerData.Instance.playerEquipment.GetMainHandAccuracy();
        }
        // Runs once here, after the zero initial values are in place.
        GetResistance();


        //generate Items
        ItemButtonCreation();
    }



    // Update is called once per frame
    void Update()
    {
        // Text and initiative are refreshed every frame. On equal speed Initiative rolls again
        // each frame, so the order used is the one rolled in the frame in which a button flag is
        // first seen.
        UIText();
        Initiative();


        // Runs every frame so that counts change after a potion is used and new slots get buttons.
        UpdateInventoryDisplay();

        // A new BattleSystem run starts every frame while both sides live. Runs that find no flag
        // set end at once, and a run that finds a flag clears it before yielding, so runs started
        // in later frames do nothing while it waits.
        if (enemyCurrentHealth > 0 && playerCurrentHealth > 0)
        {
            StartCoroutine(BattleSystem());
        }

    }

    /// <summary>
    /// Adds the armor and resistances of the off-hand, head, body and boot items. The items are
    /// cast to OffHandObject or ArmorObject, so an item of another type in one of those slots
    /// throws InvalidCastException. Because the values are added with +=, a second call would count
    /// the equipment twice.
    /// </summary>
    public void GetResistance()
    {
        if (PlayerData.Instance.playerEquipment.offHandItem != null)
        {
            OffHandObject offHandItem = (OffHandObject)PlayerData.Instance.playerEquipment.offHandItem;
            playerArmor += offHandItem.armor;
            playerHeatResistance += offHandItem.heatResistance;
            playerColdResistance += offHandItem.coldResistance;
            playerNatureResistance += offHandItem.natureResistance;
        }
        if (PlayerData.Instance.playerEquipment.headItem != null)
        {
            ArmorObject armor = (ArmorObject)PlayerData.Instance.playerEquipment.headItem;
            playerArmor += armor.armor;
            playerHeatResistance += armor.heatResistance;
            playerColdResistance += armor.coldResistance;
            playerNatureResistance += armor.natureResistance;
        }
        if (PlayerData.Instance.playerEquipment.bodyItem != null)
        {
            ArmorObject armor = (ArmorObject)PlayerData.Instance.playerEquipment.bodyItem;
            playerArmor += armor.armor;
            playerHeatResistance += armor.heatResistance;
            playerColdResistance += armor.coldResistance;
            playerNatureResistance += armor.natureResistance;
        }
        if (PlayerData.Instance.playerEquipment.bootItem != null)
        {
            ArmorObject armor = (ArmorObject)PlayerData.Instance.playerEquipment.bootItem;
            playerArmor += armor.armor;
            playerHeatResistance += armor.heatResistance;
            playerColdResistance += armor.coldResistance;
            playerNatureResistance += armor.natureResistance;
        }

    }



    public void UIText()
    {
        playerHealthText = "Player Health: " + playerCurrentHealth + " / " + playerMaxHealth;
        playerHealthUI.GetComponent<Text>().text = playerHealthText;

        manaUI.GetComponent<Text>().text = "Mana "+ currentMana + " / " + maxMana;
        enemyHealthText = "Enemy Health: " + enemyCurrentHealth + " / " + enemyMaxHealth;
        enemyHealthUI.GetComponent<Text>().text = enemyHealthText;

        enemyNameUI.GetComponent<Text>().text = enemyName;

    }

    /// <summary>
    /// Checks GetKeyDown once per frame and yields one more frame after the press. GetKeyDown is
    /// true only in the frame the key went down, so back-to-back waits in BattleSystem each need
    /// their own click. BattleSystem yields this enumerator, which Unity runs as a nested coroutine
    /// until it ends.
    /// </summary>
    IEnumerator WaitForKeyPress(KeyCode key)
    {
        bool done = false;
        while (!done) // essentially a "while true", but with a bool to break out naturally
        {
            if (Input.GetKeyDown(key))
            {
                done = true; // breaks the loop
            }
            yield return null; // wait until next frame, then continue execution from here (loop continues)
        }


        // now this function returns

    }

    /// <summary>
    /// Plays one full round. With firstTurn 0 the player acts and then the enemy, and with 1 the
    /// order is reversed. Each action is followed by a 1.5 second pause for its animation and then
    /// a click before the round goes on.
    /// </summary>
    IEnumerator BattleSystem()
    {

        switch (firstTurn)
        {
            case 0:
                // Only a clicked attack, a spell chosen with enough mana, or a used potion lets
                // the round start.
                if (attackButtonClicked == true || spellButtonClicked == true || itemButtonClicked == true)
                {
                    // Reset so that a block from the previous round cannot carry over.
                    enemyAttackBlocked = false;
                    actionTextPanel.SetActive(true);
                    //playerTurn
                    PlayerAttack();
                    // Clearing these before the first yield keeps the runs that Update starts in
                    // later frames from repeating the round.
                    attackButtonClicked = false;
                    spellButtonClicked = false;
                    itemButtonClicked = false;
                    buttons.SetActive(false);
                    yield return new WaitForSeconds(1.5f);
                    // Stops and hides the sprite that showed the player's action.
                    enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
                    enemySpriteAnimation.SetActive(false);
                    yield return WaitForKeyPress(KeyCode.Mouse0);
                    // On a kill the player clicks through the experience message, an optional
                    // level-up and the win message. Then battleWon is set and the World scene
                    // loads.
                    if (enemyCurrentHealth <= 0)
                    {
                        GainExp();
                        yield return WaitForKeyPress(KeyCode.Mouse0);
                        // Checked once after GainExp, so LevelUp is called at most once per win.
                        if (PlayerData.Instance.CurrentExp >= PlayerData.Instance.MaxExp)
                        {
                            LevelUp();
                            yield return WaitForKeyPress(KeyCode.Mouse0);
                        }
                        //enemy dead
                        EnemyDeath();
                        yield return WaitForKeyPress(KeyCode.Mouse0);
                        //zurück zu Camp
                        PlayerData.Instance.battleWon = true;
                        SceneManager.LoadScene((int)Scenes.World);

                    }
                    else
                    {
                        //enemyTurn
                        BlockCheckPlayer();
                        // BlockCheckPlayer has to run just before this call, because EnemyAttack
                        // reads the enemyAttackBlocked and damageBlocked values it sets.
                        EnemyAttack();
                        yield return new WaitForSeconds(1.5f);

                        playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
                        playerSpriteAnimation.SetActive(false);
                        yield return WaitForKeyPress(KeyCode.Mouse0);

                        // On death, PlayerDeath shows the message and the Menu scene loads after a
                        // click. Otherwise the action panel hides and the command buttons return
                        // for the next round.
                        if (playerCurrentHealth <= 0)
                        {
                            //player dead
                            PlayerDeath();
                            yield return WaitForKeyPress(KeyCode.Mouse0);
                            SceneManager.LoadScene((int)Scenes.Menu);
                        }
                        else
                        {
                            //back button
                            actionTextPanel.SetActive(false);
                            buttons.SetActive(true);
                        }
                    }
                }
                break;

            // Same steps with the enemy acting first. If the player survives, PlayerAttack carries
            // out the chosen action.
            case 1:
                if (attackButtonClicked == true || spellButtonClicked == true || itemButtonClicked == true)
                {
                    enemyAttackBlocked = false;
                    actionTextPanel.SetActive(true);
                    //enemyTurn
                    BlockCheckPlayer();
                    // The block is rolled right before the enemy acts, as in case 0.
                    EnemyAttack();
                    attackButtonClicked = false;
                    spellButtonClicked = false;
                    itemButtonClicked = false;
                    buttons.SetActive(false);
                    yield return new WaitForSeconds(1.5f);
                    playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
                    playerSpriteAnimation.SetActive(false);
                    yield return WaitForKeyPress(KeyCode.Mouse0);
                    if (playerCurrentHealth <= 0)
                    {
                        //player dead
                        PlayerDeath();
                        yield return WaitForKeyPress(KeyCode.Mouse0);
                        SceneManager.LoadScene((int)Scenes.Menu);
                    }
                    else
                    {
                        //playerTurn
                        PlayerAttack();
                        yield return new WaitForSeconds(1.5f);

                        enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
                        playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
                        enemySpriteAnimation.SetActive(false);
                        yield return WaitForKeyPress(KeyCode.Mouse0);
                        if (enemyCurrentHealth <= 0)
                        {
                            //enemy tot
                            GainExp();
                            yield return WaitForKeyPress(KeyCode.Mouse0);
                            if (PlayerData.Instance.CurrentExp >= PlayerData.Instance.MaxExp)
                            {
                                LevelUp();
                                yield return WaitForKeyPress(KeyCode.Mouse0);
                            }
                            EnemyDeath();
                            yield return WaitForKeyPress(KeyCode.Mouse0);
                            PlayerData.Instance.battleWon = true;
                            SceneManager.LoadScene((int)Scenes.World);
                        }
                        else
                        {
                            actionTextPanel.SetActive(false);
                            buttons.SetActive(true);
                        }
                    }

                }
                break;
        }
    }

    /// <summary>
    /// Leaves the fight with no round played. It stores the current health, saves, marks the escape
    /// in PlayerData and loads World. Mana was already written back when it was spent.
    /// </summary>
    public void Escape()
    {
        PlayerData.Instance.playerCurrentHealth = playerCurrentHealth;
        PlayerData.Instance.SavePlayer();
        PlayerData.Instance.SetEscaped(true);
        SceneManager.LoadScene((int)Scenes.World);
    }

    /// <summary>
    /// Looks the spell up by its asset name, not by its displayed spellName, and copies its stats
    /// into the spell fields. If no spell matches, the fields keep the previous selection.
    /// </summary>
    void SpellButtonOnClick(string name)
    {
        foreach (Spell spell in spellList)
        {
            if (spell.name == name)
            {
                spellDamage = new Damage(spell.physicalDamage, spell.heatDamage, spell.coldDamage, spell.natureDamage);
                spellAccuracy = spell.accuracy;
                spellName = spell.spellName;
                spellTarget = spell.target;
                spellDamageType = spell.element;
                spellAnimation = spell.animation;
                manaCost = spell.manaCost;
                if (spell.isHeal)
                {
                    isHeal = true;
                    heal = spell.heal;
                }
                else
                {
                    isHeal = false;
                    heal = 0;
                }
            }
        }
        // Mana is only checked here and paid later in PlayerAttack. For example, a cost of 5 with
        // 4 mana shows the warning and sets no flag, so no round starts.
        if (manaCost > currentMana)
        {
            StartCoroutine(LowManaText());
            return;
        }
        spellButtonClicked = true;
        attackIsSpell = true;
        magicWindow.SetActive(false);
    }

    /// <summary>
    /// Hides the magic window and command buttons, shows the warning, and gives the buttons back
    /// after a click.
    /// </summary>
    IEnumerator LowManaText()
    {
        magicWindow.SetActive(false);
        buttons.SetActive(false);
        TextBox("You dont have enought Mana");
        yield return WaitForKeyPress(KeyCode.Mouse0);
        actionTextPanel.SetActive(false);
        buttons.SetActive(true);
    }


    /// <summary>
    /// Carries out the player's chosen action: nothing after a potion, a weapon attack, a spell
    /// targeting "enemy", or a spell targeting "self". A spell whose target is neither string does
    /// nothing here.
    /// </summary>
    public void PlayerAttack()
    {
        // The potion already took effect in ItemButtonOnClick, so the turn is spent here and the
        // flag is cleared.
        if(isItem == true)
        {
            isItem = false;
            return;
        }

        if (attackIsSpell == false)
        {
            // Unity's integer Random.Range excludes its upper bound. With accuracy 90 the roll is
            // 1 to 89, so an enemy evasion of 10 makes the attack miss on 1 to 9, which is 9
            // chances in 89.
            if (UnityEngine.Random.Range(1, playerAccuracy) < enemyEvasion)
            {
                enemySpriteAnimation.SetActive(true);
                // SetPlayerAnimation puts the controller on the enemy-side sprite object, where
                // the player's hit is shown.
                SetPlayerAnimation(attackAnimation);
                enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
                actionTextPanel.SetActive(true);
                actionText.GetComponent<Text>().text = "Your attack missed ";
            }
            else
            {
                // The resistance check writes damageAfterRes, which is subtracted straight after.
                // Enemy health can drop below zero, and BattleSystem checks for <= 0.
                ResistanceCheckEnemy(playerAttackDamage);
                enemyCurrentHealth -= damageAfterRes;
                enemySpriteAnimation.SetActive(true);
                SetPlayerAnimation(attackAnimation);
                enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
                actionTextPanel.SetActive(true);
                actionText.GetComponent<Text>().text = "You deal " + damageAfterRes + " damage ";
            }
        }
        else if (attackIsSpell == true && spellTarget == "enemy")
        {
            // Mana is paid before the hit roll, so a spell that misses still costs its mana. The
            // result is floored at zero and written back to PlayerData.
            currentMana = currentMana - manaCost;
            if(currentMana < 0)
            {
                currentMana = 0;
            }
            PlayerData.Instance.CurrentMana = currentMana;
            // Same roll as the weapon path, using the spell's accuracy instead.
            if (UnityEngine.Random.Range(1, spellAccuracy) < enemyEvasion)
            {
                enemySpriteAnimation.SetActive(true);
                SetPlayerAnimation(spellAnimation);
                enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
                actionTextPanel.SetActive(true);
                actionText.GetComponent<Text>().text = "Your " + spellName + " missed ";
            }
            else
            {
                enemySpriteAnimation.SetActive(true);
                SetPlayerAnimation(spellAnimation);
                enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
                ResistanceCheckEnemy(spellDamage);
                enemyCurrentHealth -= damageAfterRes;
                actionTextPanel.SetActive(true);
                actionText.GetComponent<Text>().text = "You deal " + damageAfterRes + " damage with " + spellName;
            }
        }
        else if(attackIsSpell == true && spellTarget == "self")
        {
            // Self-target spells are paid the same way but make no hit roll.
            currentMana = currentMana - manaCost;
            if (currentMana < 0)
            {
                currentMana = 0;
            }
            PlayerData.Instance.CurrentMana = currentMana;
            playerSpriteAnimation.SetActive(true);
            // The self effect plays on the player-side sprite through SetEnemyAnimation.
            SetEnemyAnimation(spellAnimation);
            playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
            if(isHeal == true) {playerCurrentHealth += heal;}
            // Clamps health to the maximum: 18 of 20 plus a heal of 5 gives 23, the overheal is 3,
            // and health goes back to 20. The message still reports the full heal of 5, and a
            // non-heal self spell reports 0.
            if (playerCurrentHealth > playerMaxHealth) { int overheal = playerCurrentHealth - playerMaxHealth; playerCurrentHealth -= overheal; } //max Healt
            actionTextPanel.SetActive(true);
            actionText.GetComponent<Text>().text = "You heal yourself for " + heal;
        }
    }

    /// <summary>
    /// The roll is 1 to 99. A roll of 1 to 49 picks attack1 (49 chances in 99) and the rest picks
    /// attack2.
    /// </summary>
    public void EnemyAttackSelect()
    {
        if(UnityEngine.Random.Range(1, 100) < 50)
        {
            selectedEnemyAttack = enemyAttack1;
        }
        else
        {
            selectedEnemyAttack = enemyAttack2;
        }
    }

    /// <summary>
    /// Picks an attack and rolls to hit against player evasion, the same way as the player's roll.
    /// On a hit it applies the player's resistances and, if the attack was blocked, subtracts the
    /// block value.
    /// </summary>
    public void EnemyAttack()
    {
        //Enemy AI
        EnemyAttackSelect();

        if (UnityEngine.Random.Range(1, selectedEnemyAttack.accuracy) < playerEvasion)
        {
            actionTextPanel.SetActive(true);
            actionText.GetComponent<Text>().text = "The Enemies Attack Missed ";
            playerSpriteAnimation.SetActive(true);
            SetEnemyAnimation(selectedEnemyAttack.animation);
            playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
        }
        else
        {   
            //Check Ob Player Block auslöst
            if(enemyAttackBlocked == true)
            {

                Damage enemyAttackDamage = new Damage(selectedEnemyAttack.physicalDamage, selectedEnemyAttack.heatDamage, selectedEnemyAttack.coldDamage, selectedEnemyAttack.heal);
                ResistanceCheckPlayer(enemyAttackDamage);
                //damage - damageblocked
                int blockedDamage = damageAfterRes - damageBlocked;
                // The block value comes off after resistances and the result is floored at 0. For
                // example, 12 damage after resistance with a block value of 5 deals 7, and with a
                // block value of 15 deals 0.
                if(blockedDamage < 0)
                {
                    blockedDamage = 0;
                }
                playerSpriteAnimation.SetActive(true);
                SetEnemyAnimation(selectedEnemyAttack.animation);
                playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
                actionTextPanel.SetActive(true);
                actionText.GetComponent<Text>().text = "The Enemy attacks you with " + selectedEnemyAttack.atttackName + " you Block it and it deals " + blockedDamage + " damage ";

                // Health can drop below zero; BattleSystem treats anything <= 0 as death.
                playerCurrentHealth -= blockedDamage;
            }
            else
            {
                Damage enemyAttackDamage = new Damage(selectedEnemyAttack.physicalDamage, selectedEnemyAttack.heatDamage, selectedEnemyAttack.coldDamage, selectedEnemyAttack.heal);
                ResistanceCheckPlayer(enemyAttackDamage);
                playerSpriteAnimation.SetActive(true);
                SetEnemyAnimation(selectedEnemyAttack.animation);
                playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", true);
                actionTextPanel.SetActive(true);
                actionText.GetComponent<Text>().text = "The Enemy attacks you with " + selectedEnemyAttack.atttackName + " and deals " + damageAfterRes + " damage ";

                // An unblocked hit takes off the full value after resistance.
                playerCurrentHealth -= damageAfterRes;
            } 
        }
    }



    /// <summary>
    /// Sets the flag that the next BattleSystem run picks up and switches PlayerAttack to the
    /// weapon path.
    /// </summary>
    public void AttackButton()
    {
        attackButtonClicked = true;
        attackIsSpell = false;
    }

    /// <summary>
    /// Only opens the spell window. The round starts when a spell button is clicked with enough
    /// mana.
    /// </summary>
    public void MagicButton()
    {
        buttons.SetActive(false);
        magicWindow.SetActive(true);
    }

    public void MagicBackButton()
    {
        buttons.SetActive(true);
        magicWindow.SetActive(false);
    }

    /// <summary>
    /// Only opens the potion window. Using a potion there is what starts the round.
    /// </summary>
    public void ItemWindowButton()
    {

        itemWindow.SetActive(true);
        buttons.SetActive(false);
    }

    public void ItemsBackButton()
    {
        itemWindow.SetActive(false);
        buttons.SetActive(true);
    }


    //-- Situative Dinge
    #region
    public void PlayerDeath()
    {
        // Acts only at zero or lower health. It hides the buttons and both action sprites and
        // shows the death text.
        if (playerCurrentHealth <= 0)
        {
            StopCoroutine("BattleSystem");
            buttons.SetActive(false);
            TextBox("Youre Dead");
            playerSpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
            playerSpriteAnimation.SetActive(false);
            enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
            enemySpriteAnimation.SetActive(false);
        }
    }

    /// <summary>
    /// Adds the enemy's exp to PlayerData right away, before BattleSystem checks for a level-up.
    /// </summary>
    public void GainExp()
    {
        TextBox("You gain " + enemyExp + " Experience");
        PlayerData.Instance.CurrentExp += enemyExp;
    }

    /// <summary>
    /// Example: CurrentExp 130 with MaxExp 100 leaves 30, level 1 becomes 2 and MaxExp becomes 200.
    /// Max health in PlayerData also grows by 5.
    /// </summary>
    public void LevelUp()
    {
        TextBox("You gain a new Level");
        PlayerData.Instance.CurrentExp -= PlayerData.Instance.MaxExp;
        if (PlayerData.Instance.CurrentExp < 0)
        {
            PlayerData.Instance.CurrentExp = 0;
        }
        PlayerData.Instance.CurrentLevel += 1;
        PlayerData.Instance.MaxExp = 100 * PlayerData.Instance.CurrentLevel; //CurrentLevel nur int +1
        PlayerData.Instance.playerMaxHealth += 5; //Maxhealth anpassen
    }

    /// <summary>
    /// Runs its steps only when enemy health is at or below zero. It writes the remaining health
    /// back, saves the player, and tags the world object for enemyID as dead.
    /// </summary>
    public void EnemyDeath()
    {
        if (enemyCurrentHealth <= 0)
        {
            StopCoroutine("BattleSystem");
            enemySpriteAnimation.GetComponent<Animator>().SetBool("isAttacking", false);
            enemySpriteAnimation.SetActive(false);
            buttons.SetActive(false);
            actionTextPanel.SetActive(true);
            actionText.GetComponent<Text>().text = "You Win"; //Gewonnen anzeige
            PlayerData.Instance.playerCurrentHealth = playerCurrentHealth;
            PlayerData.Instance.SavePlayer();
            WorldData.Instance.GetObjectData(enemyID).AddTag("dead");

        }
    }

    /// <summary>
    /// The faster side goes first. On a tie, Range(1, 100) gives 1 to 99, and a roll of 1 to 50
    /// lets the player go first, which is 50 chances in 99.
    /// </summary>
    public void Initiative()
    {
        if (playerSpeed > enemySpeed)
        {
            // 0 playerturn
            firstTurn = 0;
        }
        else if (playerSpeed < enemySpeed)
        {
            // 1 enemyturn
            firstTurn = 1;
        }
        else if (playerSpeed == enemySpeed)
        {
            if (UnityEngine.Random.Range(1, 100) <= 50)
            {
                firstTurn = 0;
                //eins der beiden
            }
            else
            {
                firstTurn = 1;
            }
        }
    }


    /// <summary>
    /// With no off-hand item nothing is blocked. With one, a roll of 1 to 99 blocks when it is
    /// below blockChance, so a blockChance of 30 blocks on 1 to 29 (29 chances in 99).
    /// damageBlocked changes only when a block happens.
    /// </summary>
    public void BlockCheckPlayer()
    {
        if (PlayerData.Instance.playerEquipment.offHandItem != null)
        {
            OffHandObject offHandItem = (OffHandObject)PlayerData.Instance.playerEquipment.offHandItem;
            int blockChance = offHandItem.blockChance;
            int blockValue = offHandItem.blockValue;
            //block abfrage kommt
            if (Random.Range(1, 100) < blockChance)
            {
                damageBlocked = blockValue;
                enemyAttackBlocked = true;
            }
            else
            {
                enemyAttackBlocked = false;
            }
        }
        else
        {
            enemyAttackBlocked = false;
        }
    }


    /// <summary>
    /// Animation
    /// 
    /// </summary>

    public void SetPlayerAnimation(AnimatorOverrideController controller)
    {
        // Swapping runtimeAnimatorController changes the clips that the enemy-side sprite object
        // plays. The player's attacks and enemy-target spells are shown there.
        enemySpriteAnimation.GetComponent<Animator>().runtimeAnimatorController = controller;
    }

    public void SetEnemyAnimation(AnimatorOverrideController controller)
    {
        // The player-side sprite object shows enemy attacks and self-target spells.
        playerSpriteAnimation.GetComponent<Animator>().runtimeAnimatorController = controller;
    }


    /// <summary>
    /// Physical damage loses flat armor, and each element loses its resistance as a percent. Every
    /// part is floored at 0 and truncated to an int before the parts are added, and the total goes
    /// into damageAfterRes.
    /// </summary>
    public void ResistanceCheckPlayer(Damage damage)
    {
       
        double theorPhysDMG = 0;
        double theorHeatDMG = 0;
        double theorColdDMG = 0;
        double theorNatDMG = 0;
        

        theorPhysDMG = (damage.GetPhysicalDamage() - playerArmor);
        if(theorPhysDMG < 0) { theorPhysDMG = 0; }
        
        // Example: heat 20 with 25 resistance gives 20 - 20/100*25 = 15. A resistance of 100 or
        // more floors the heat part at 0.
        theorHeatDMG = (damage.GetHeatDamage() - (double)damage.GetHeatDamage()/100 * playerHeatResistance);
        if (theorHeatDMG < 0) { theorHeatDMG = 0; }
        
        theorColdDMG = (damage.GetColdDamage() - (double)damage.GetColdDamage()/100 * playerColdResistance);
        if (theorColdDMG < 0) { theorColdDMG = 0; }
        
        theorNatDMG = (damage.GetNatureDamage() - (double)damage.GetNatureDamage()/100 * playerNatureResistance);
        if (theorNatDMG < 0) { theorNatDMG = 0; }
        
        // Truncation happens per part, so cold 7 at 50 percent resistance is 3.5 and counts as 3.
        damageAfterRes = (int)theorPhysDMG + (int)theorHeatDMG + (int)theorColdDMG + (int)theorNatDMG;
    }

    /// <summary>
    /// Same rules, applied against the enemy's armor and its heat and cold resistance.
    /// </summary>
    public void ResistanceCheckEnemy(Damage damage)
    {

        double theorPhysDMG = 0;
        double theorHeatDMG = 0;
        double theorColdDMG = 0;
        double theorNatDMG = 0;


        theorPhysDMG = (damage.GetPhysicalDamage() - enemyArmor);
        if (theorPhysDMG < 0) { theorPhysDMG = 0; }

        theorHeatDMG = ((double)damage.GetHeatDamage() - (double)damage.GetHeatDamage() / 100 * (double)enemyHeatResistance);
        if (theorHeatDMG < 0) { theorHeatDMG = 0; }

        theorColdDMG = ((double)damage.GetColdDamage() - (double)damage.GetColdDamage() / 100 * (double)enemyColdResistance);
        if (theorColdDMG < 0) { theorColdDMG = 0; }

        // Nature damage reaches the enemy in full, since no nature resistance is applied.
        theorNatDMG = damage.GetNatureDamage();

        damageAfterRes = (int)theorPhysDMG + (int)theorHeatDMG + (int)theorColdDMG + (int)theorNatDMG;
    }
    #endregion

    //Item Creation
    public void ItemButtonCreation()
    {
        // For each potion slot, either updates the amount text of its existing button or builds a
        // new button. Child 0 of the prefab holds the name text and child 1 holds the amount.
        for (int i = 0; i < potionInventory.Container.Items.Count; i++)
        {
            var slot = potionInventory.Container.Items[i];
            if (inventoryButtonList.ContainsKey(slot))
            {
                inventoryButtonList[potionInventory.Container.Items[i]].transform.GetChild(1).GetComponent<Text>().text = slot.amount.ToString();
            }
            else
            {
                GameObject button = Instantiate(itemButtonPrefab);
                button.transform.SetParent(itemPanel.transform, false);
                button.transform.GetChild(0).GetComponent<Text>().text = slot.item.itemName;
                button.transform.GetChild(1).GetComponent<Text>().text = slot.amount.ToString();
                // The click handler finds the slot again through the button's
                // InventoryItem.itemID, not through the name and amount passed to it.
                button.GetComponent<Button>().onClick.AddListener(() => ItemButtonOnClick(slot.item.name, slot.amount, button));
                // The button image comes from the database entry for the slot item's Id.
                button.GetComponent<Button>().image.sprite = potionInventory.database.GetItem[slot.item.Id].sprite;
                button.GetComponent<InventoryItem>().itemID = slot.item.Id;
                // Registering the button keeps later calls from building a second one for this
                // slot.
                inventoryButtonList.Add(slot, button);
            }
        }
    }

    /// <summary>
    /// Does the same work as ItemButtonCreation. It is called every frame from Update, so counts
    /// follow potion use and new slots get buttons.
    /// </summary>
    public void UpdateInventoryDisplay()
    {
        for (int i = 0; i < potionInventory.Container.Items.Count; i++)
        {
            var slot = potionInventory.Container.Items[i];
            if (inventoryButtonList.ContainsKey(slot))
            {
                inventoryButtonList[potionInventory.Container.Items[i]].transform.GetChild(1).GetComponent<Text>().text = slot.amount.ToString();
            }
            else
            {
                GameObject button = Instantiate(itemButtonPrefab);
                button.transform.SetParent(itemPanel.transform, false);
                button.transform.GetChild(0).GetComponent<Text>().text = slot.item.itemName;
                button.transform.GetChild(1).GetComponent<Text>().text = slot.amount.ToString();
                button.GetComponent<Button>().onClick.AddListener(() => ItemButtonOnClick(slot.item.name, slot.amount, button));
                button.GetComponent<Button>().image.sprite = potionInventory.database.GetItem[slot.item.Id].sprite;
                button.GetComponent<InventoryItem>().itemID = slot.item.Id;
                inventoryButtonList.Add(slot, button);
            }
        }
    }

    /// <summary>
    /// Uses the potion in the slot whose ID equals the button's itemID, provided the item's type
    /// prints as "Consumeable"; any other item does nothing.
    /// </summary>
    void ItemButtonOnClick(string name, int amount, GameObject button)
    {
        for (int i = 0; i < potionInventory.Container.Items.Count; i++)
        {
            var slot = potionInventory.Container.Items[i];
            int id = slot.ID;

            if(id == button.GetComponent<InventoryItem>().itemID)
            {
                //Item is in Inventory
                if (slot.item.type.ToString() == "Consumeable")
                {
                    ConsumeableItemObject item = (ConsumeableItemObject)slot.item;

                    // These flags make the next round skip the attack in PlayerAttack while still
                    // giving the enemy its turn.
                    attackIsSpell = false;
                    isItem = true;

                    UsePotion(button, id);
                    buttons.SetActive(false);
                    itemWindow.SetActive(false);

                    // The item's own animation controller is shown on the shared item effect
                    // object.
                    itemAnimation.GetComponent<Animator>().runtimeAnimatorController = item.animation;
                    StartCoroutine(ItemAnimation());
                    // Set last, after the potion has been applied, so the round that follows
                    // already sees its effects.
                    itemButtonClicked = true;
                }
            }
        }
    }
    /// <summary>
    /// Looks the potion up by id in the database's Items array. This works because
    /// ItemDatabaseObject sets each item's Id to its array index.
    /// </summary>
    void UsePotion(GameObject button, int id)
    {
        PotionObject potion = (PotionObject)potionInventory.database.Items[id];
        int restoredHealth = potion.restoredHealth;
        int restoredMana = potion.restoredMana;
        int exp = potion.exp;
        Debug.Log("Übergebene id :" + id);
        ItemUseText(potion.potionType.ToString(), potion.itemName, restoredHealth, restoredMana);
        
        playerCurrentHealth += restoredHealth;
        // Health caps at playerMaxHealth: 15 of 20 plus 10 gives 20.
        playerCurrentHealth = System.Math.Min(playerMaxHealth, playerCurrentHealth);
        
        currentMana += restoredMana;
        // Mana caps at PlayerData's MaxMana and is then written back.
        if(currentMana > PlayerData.Instance.MaxMana)
        {
            currentMana = PlayerData.Instance.MaxMana;
        }
        PlayerData.Instance.CurrentMana = currentMana;
        
        // Experience from the potion is added with no level-up check here.
        PlayerData.Instance.CurrentExp += exp;

        // When RemoveItem returns 0, the button is destroyed.
        if (potionInventory.RemoveItem(id) == 0)
        {
            Destroy(button);
        }
    }

    /// <summary>
    /// Shows the item effect for one second, hides it, and then waits for a click.
    /// </summary>
    IEnumerator ItemAnimation()
    {
        itemAnimation.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        itemAnimation.SetActive(false);
        yield return WaitForKeyPress(KeyCode.Mouse0);
    }

    /// <summary>
    /// Only the two potion types set a message; any other type leaves the current text in place.
    /// </summary>
    public void ItemUseText(string type, string name, int restoredHealth, int restoredMana)
    {
        switch (type)
        {
            case "HealthPotion":
                TextBox("You use a " + name + " and heal for " + restoredHealth);
                break;
            case "ManaPotion":
                TextBox("You use a " + name + " and restore " + restoredMana + " Mana");
                break;
        }
    }

    /// <summary>
    /// Shared helper that shows the action panel with the given message.
    /// </summary>
    public void TextBox(string text)
    {
        actionTextPanel.SetActive(true);
        actionText.GetComponent<Text>().text = text; 

    }
}
