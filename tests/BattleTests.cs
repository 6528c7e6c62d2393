/*
 * Battle tests drive the game through the GameTest helpers with scripted clicks, key presses and
 * waits, and then check the on-screen texts, the scene index, positions, inventory counts and
 * player stats. FightSlime and FightWolf each start a new game, set Player.Evasion to 0 and walk
 * with arrow keys until the test goes on against that enemy. Each test then plays turns and checks
 * the exact numbers that result, such as damage, mana, experience and level.
 */
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    private void FightSlime(bool openChest)
    {
        Do("click New Game");
        Player.Evasion = 0;
        if (openChest)
        {
            Do("press RightArrow", "press E");
        }
        // With the chest opened, one RightArrow press comes before the E, so the player takes
        // seven RightArrow presses in all either way.
        Press("RightArrow", openChest ? 6 : 7);
    }

    private void FightWolf()
    {
        // RightArrow, E and LeftArrow come first, then five DownArrow presses follow.
        Do("click New Game", "press RightArrow", "press E", "press LeftArrow");
        Player.Evasion = 0;
        Press("DownArrow", 5);
    }

    [Fact]
    public void AttacksWinTheBattleAndLevelUp()
    {
        assets.equipment.mainHandItem = assets.sword;
        assets.equipment.offHandItem = assets.shield;
        assets.shield.blockChance = 100;
        FightSlime(false);

        Do("click Attack", "wait 2");
        Assert.Equal("You deal 4 damage ", Text("ActionText"));
        // The slime starts at 10 health, so the 4 damage from the message leaves 6 of 10.
        Assert.Equal("Enemy Health: 6 / 10", Text("EnemyHealth"));
        Do("press Mouse0");
        Assert.Contains("you Block it and it deals 0 damage", Text("ActionText"));
        Do("wait 2", "press Mouse0");

        Turn("Attack");
        Do("click Attack", "wait 2", "press Mouse0");
        // The 120 experience gained here gives level 2 with 20 left over, as the later asserts on
        // CurrentLevel and CurrentExp show.
        Assert.Equal("You gain 120 Experience", Text("ActionText"));
        Do("press Mouse0");
        Assert.Equal("You gain a new Level", Text("ActionText"));
        Do("press Mouse0");
        Assert.Equal("You Win", Text("ActionText"));
        Assert.Equal(2, Player.CurrentLevel);
        Assert.Equal(20, Player.CurrentExp);

        Do("press Mouse0");
        Assert.Equal((int)Scenes.World, Scene);
        Assert.Equal(new Vector2(8f, 0f), Position("Player"));
        Assert.Null(Find("Slime"));
        Do("click Status", "click Back");
        Assert.Null(Find("Slime"));
    }

    [Fact]
    public void SpellsCostManaAndNeedEnoughOfIt()
    {
        FightSlime(false);

        Turn("Magic", "Fireball");
        // Fireball takes the slime from 10 to 5 health and mana from 10 to 6, and Thunder then
        // takes the health from 5 to 1.
        Assert.Equal("Enemy Health: 5 / 10", Text("EnemyHealth"));
        Assert.Equal("Mana 6 / 10", Text("Mana"));
        Turn("Magic", "Thunder");
        Assert.Equal("Enemy Health: 1 / 10", Text("EnemyHealth"));
        Assert.Equal("Player Health: 6 / 10", Text("PlayerHealth"));
        Do("click Magic", "click Heal", "wait 2");
        Assert.Equal("Player Health: 10 / 10", Text("PlayerHealth"));
        Do("press Mouse0", "wait 2", "press Mouse0");

        Do("click Magic", "click Fireball");
        Assert.Equal("You dont have enought Mana", Text("ActionText"));
        Do("wait 2", "press Mouse0");
        // By now Thunder and Heal have used the remaining 6 mana. The Fireball that was refused
        // leaves mana at 0 and the slime at 1, and the Buttons panel is active again for the next
        // choice.
        Assert.Equal("Mana 0 / 10", Text("Mana"));
        Assert.Equal("Enemy Health: 1 / 10", Text("EnemyHealth"));
        Assert.True(Find("Buttons").activeSelf);
    }

    [Fact]
    public void PotionsRestoreUpToTheMaximumAndRunOut()
    {
        FightSlime(true);
        Turn("Magic", "Fireball");

        Do("click Items", "click Health Potion");
        Assert.Equal("Player Health: 10 / 10", Text("PlayerHealth"));
        // Of the potions the chest gives, 2 health potions remain after one is drunk.
        Assert.Equal(2, Count(assets.potionInventory, assets.healthPotion));
        Do("wait 2", "press Mouse0", "wait 2", "press Mouse0");

        Do("click Items", "click Mana Potion");
        Assert.Equal("Mana 10 / 10", Text("Mana"));
        Assert.Equal(10, Player.CurrentMana);
        // Once the last mana potion is used, its button is gone from the Items list.
        Assert.Null(game.FindButton("Mana Potion"));
    }

    [Fact]
    public void APotionAgainstAFasterEnemyIsFollowedByItsTurn()
    {
        FightWolf();

        Do("click Items", "click Health Potion", "wait 2");
        Assert.Contains("The Enemy attacks you", Text("ActionText"));
        Assert.Equal("Player Health: 6 / 10", Text("PlayerHealth"));
        Do("press Mouse0", "wait 2", "press Mouse0");
        Assert.True(Find("Buttons").activeSelf);
    }

    [Fact]
    public void EscapeReturnsToTheEntranceKeepingHealth()
    {
        FightSlime(false);
        Turn("Attack");

        Do("click Escape");

        Assert.Equal((int)Scenes.World, Scene);
        Assert.Equal(new Vector2(0f, 0f), Position("Player"));
        // Escape keeps the 8 health left after the slime's hit and puts the player back at the
        // origin in the World scene.
        Assert.Equal(8, Player.playerCurrentHealth);
    }

    [Fact]
    public void AFasterEnemyStrikesFirstAndADefeatReturnsToTheMenu()
    {
        FightWolf();

        Do("click Attack", "wait 2");
        Assert.Contains("The Enemy attacks you", Text("ActionText"));
        Assert.Equal("Enemy Health: 12 / 12", Text("EnemyHealth"));
        Do("press Mouse0", "wait 2", "press Mouse0");
        Turn("Attack");
        Do("click Attack", "wait 2", "press Mouse0");
        Assert.Equal("Youre Dead", Text("ActionText"));

        Do("press Mouse0");
        Assert.Equal((int)Scenes.Menu, Scene);
    }

    [Fact]
    public void AFasterEnemyDefeatedGivesTheLevelWithoutTheButtons()
    {
        assets.equipment.mainHandItem = assets.axe;
        FightWolf();
        // Starting from 40 experience, the 60 gained from the wolf brings the total to 100, which
        // gives level 2. The Buttons panel stays hidden while the messages that follow are shown.
        Player.CurrentExp = 40;

        Turn("Attack");
        Turn("Attack");
        Assert.Equal("You gain 60 Experience", Text("ActionText"));
        Assert.False(Find("Buttons").activeSelf);
        Do("press Mouse0");
        Assert.Equal("You gain a new Level", Text("ActionText"));
        Do("press Mouse0");
        Assert.Equal("You Win", Text("ActionText"));
        Assert.Equal(2, Player.CurrentLevel);
    }
}
