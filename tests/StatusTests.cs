/*
 * Drives the status screen through the same commands a player would use: opening it from the
 * world, the stat texts, potion use, equipping, unequipping, exit and a test button.
 * OpenChestAndStatus starts a new game, steps right, opens the chest with E and opens Status
 * before running the given commands. One test starts Example.dll twice as separate processes that
 * share this test's save folder, so the second run can load what the first one saved.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StatusTests : GameTest
{
    private void OpenChestAndStatus(params string[] then)
    {
        Do("click New Game", "press RightArrow", "press E", "click Status");
        Do(then);
    }

    [Fact]
    public void TheStatusScreenOpensOnlyAtRestAndShowsTheStats()
    {
        Do("click New Game");
        // The key goes into Input.pressed and a single frame runs, so Status is clicked while the
        // player is still moving, and the scene must stay World.
        Input.pressed.Add(KeyCode.RightArrow);
        Engine.Frame();
        game.FindButton("Status").onClick.Invoke();
        Engine.Frame();
        Assert.Equal((int)Scenes.World, Scene);

        // After a wait the move has finished and the same click opens Status.
        Do("wait 1", "click Status");
        Assert.Equal((int)Scenes.Status, Scene);
        Assert.Equal("Level: 1", Text("Level"));
        Assert.Equal("Exp: 0 / 100", Text("Exp"));
        Assert.Equal("Health: 10 / 10", Text("Health"));
        Assert.Equal("Mana: 10 / 10", Text("Mana"));
        Assert.Equal("Armor: 0", Text("Armor"));
        Assert.Equal("Block Chance: 0", Text("BlockChance"));
        Assert.Equal("Evasion Chance 10", Text("Evasion"));
        Assert.Equal("Physical Damage: 1", Text("PhysicalDamage"));
        Assert.Equal("Accuracy : 90", Text("Accuracy"));

        Do("click Back");
        Assert.Equal((int)Scenes.World, Scene);
        // Back returns the player to (1, 0), where he stood before leaving.
        Assert.Equal(new Vector2(1f, 0f), Position("Player"));
    }

    [Fact]
    public void APotionUsedOnTheStatusScreenHealsUpToTheMaximum()
    {
        OpenChestAndStatus("click Inventory");
        // From 4, one potion gives 9; the next two hit the cap at 10, and the chest's three
        // potions are then used up, so the button disappears.
        Player.playerCurrentHealth = 4;

        Do("click Health Potion");
        Assert.Equal(9, Player.playerCurrentHealth);
        Do("click Health Potion", "click Health Potion");
        Assert.Equal(10, Player.playerCurrentHealth);
        Assert.Equal(0, Count(assets.potionInventory, assets.healthPotion));
        Assert.Null(game.FindButton("Health Potion"));
    }

    [Fact]
    public void EquippingChangesTheStatsAndTheBattle()
    {
        OpenChestAndStatus("click Equipment", "click Main Hand", "click Iron Sword", "click Off Hand", "click Wooden Shield",
            "click Head", "click Iron Helmet", "click Body", "click Chain Mail", "click Boot", "click Leather Boots", "click Status");

        Assert.Equal("Physical Damage: 4", Text("PhysicalDamage"));
        Assert.Equal("Accuracy : 95", Text("Accuracy"));
        Assert.Equal("Armor: 5", Text("Armor"));
        Assert.Equal("Heat Resistance: 20", Text("HeatResistance"));
        Assert.Equal("Block Value: 2", Text("BlockValue"));
        Assert.Equal(Color.red, Find("BootSlotPanel").transform.GetChild(0).GetComponent<Image>().color);

        Do("click Equipment", "click Main Hand", "click Steel Axe", "click Status");
        // Switching the main hand to the axe unequips the first weapon slot and equips the second.
        Assert.Equal(new[] { false, true }, assets.weaponInventory.Container.Items.Take(2).Select(s => s.isEquiped));
        Assert.Same(assets.axe, assets.equipment.mainHandItem);
        Assert.Equal("chest-sword-2", assets.equipment.mainHandUniqueID);
        Assert.Equal("Physical Damage: 6", Text("PhysicalDamage"));
        Assert.Equal("Accuracy : 80", Text("Accuracy"));

        Do("click Back");
        Player.Evasion = 0;
        Press("RightArrow", 6);
        // Six steps from (1, 0) reach the slime, and the attack deals the 6 physical damage shown
        // on the status screen.
        Do("click Attack", "wait 2");
        Assert.Equal("You deal 6 damage ", Text("ActionText"));
        Do("press Mouse0");
        // Either health value passes, so the test does not depend on the outcome of the enemy's
        // turn.
        Assert.Contains(Text("PlayerHealth"), new[] { "Player Health: 10 / 10", "Player Health: 9 / 10" });
    }

    [Fact]
    public void UnequipClearsEverySlot()
    {
        OpenChestAndStatus("click Equipment", "click Main Hand", "click Iron Sword", "click Head", "click Iron Helmet", "click Unequip");

        Assert.Null(assets.equipment.mainHandItem);
        Assert.Null(assets.equipment.headItem);
        Assert.DoesNotContain(assets.weaponInventory.Container.Items, s => s.isEquiped);

        // Repeats the unequip after leaving and reopening the screens, so it must also work on a
        // freshly loaded Status scene.
        Do("click Main Hand", "click Iron Sword", "click Back", "click Status", "click Equipment", "click Unequip");
        Assert.Null(assets.equipment.mainHandItem);
        Assert.DoesNotContain(assets.weaponInventory.Container.Items, s => s.isEquiped);
    }

    private static string RunTheStart(params string[] commands)
    {
        // XDG_DATA_HOME is pointed at this test's save folder, so both child runs read and write
        // there.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            Environment = { ["XDG_DATA_HOME"] = Application.persistentDataPath }
        };
        using Process process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", commands));
        // Closing stdin ends the input so the child can finish; reading all output before
        // WaitForExit keeps a full pipe from blocking it.
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    [Fact]
    public void ALaterRunLoadsTheSavedPotions()
    {
        RunTheStart("click New Game", "press RightArrow", "press E", "click Status", "click Save");

        // Split on the prompt, index 4 is the screen after the fourth command, Inventory, and
        // index 5 the screen after a potion is used.
        string[] screens = RunTheStart("click New Game", "click Status", "click Load", "click Inventory", "click Health Potion").Split("> ");
        // The second run never opens the chest, so these amounts can only come from the first
        // run's save.
        Assert.Contains("Name \"Health Potion\"\n  Amount \"3\"\n", screens[4]);
        Assert.Contains("Name \"Mana Potion\"\n  Amount \"1\"\n", screens[4]);
        Assert.Contains("Name \"Health Potion\"\n  Amount \"2\"\n", screens[5]);
    }

    [Fact]
    public void ExitQuitsAndEmptiesTheInventories()
    {
        OpenChestAndStatus("click Equipment", "click Main Hand", "click Iron Sword", "click Exit");

        // Exit stops the game loop and also empties both inventories and the equipment.
        Assert.False(game.running);
        Assert.Empty(assets.potionInventory.Container.Items);
        Assert.Empty(assets.weaponInventory.Container.Items);
        Assert.Null(assets.equipment.mainHandItem);
    }

    [Fact]
    public void TheItemTestButtonLogs()
    {
        OpenChestAndStatus("click ItemTest");

        Assert.Contains("Test Button", game.log);
    }
}
