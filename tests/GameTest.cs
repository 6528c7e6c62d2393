/*
 * Base class for the xUnit tests, which drive a Game entirely through text commands. The
 * constructor clears the shared singletons and the status flag, points persistentDataPath at a new
 * temp folder and only then builds the Game, so each test starts from the same state and saves
 * land in its own folder. Dispose deletes that folder again. The helpers send commands, find live
 * engine objects by name, read their text or position, and total item amounts. Parallel runs are
 * disabled for the assembly because the tests share these statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as example/ does, on a fresh engine and fresh statics, with saves in a temp folder.
public abstract class GameTest : IDisposable
{
    protected readonly Game game;
    protected readonly Assets assets;
    /// <summary>
    /// Created as a field initializer, so the folder exists before the constructor hands it to the
    /// game.
    /// </summary>
    private readonly string saveFolder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        // Cleared before the Game is built so no instance from an earlier test in the same process
        // is reused.
        PlayerData.Instance = null;
        WorldData.Instance = null;
        GlobalSpellList.Instance = null;
        SpawnController.Instance = null;
        StatusUI.statusButtonClicked = false;
        // Set before the Game is constructed so every save and load in this test goes to the temp
        // folder.
        Application.persistentDataPath = saveFolder;
        game = new Game();
        assets = game.assets;
    }

    protected static PlayerData Player
    {
        get { return PlayerData.Instance; }
    }

    protected static int Scene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; }
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            game.Command(command);
        }
    }

    protected void Press(string key, int times)
    {
        for (int i = 0; i < times; i++)
        {
            Do("press " + key);
        }
    }

    // One battle turn: the action, then a click after each side's text.
    protected void Turn(params string[] clicks)
    {
        // For example, Turn("Attack") sends "click Attack", "wait 2", "press Mouse0", "wait 2",
        // "press Mouse0".
        Do(clicks.Select(c => "click " + c).Concat(new[] { "wait 2", "press Mouse0", "wait 2", "press Mouse0" }).ToArray());
    }

    protected static GameObject Find(string name)
    {
        // Destroyed objects are skipped so a removed object with the same name is not returned;
        // null when none matches, which makes Text and Position throw.
        return Engine.objects.FirstOrDefault(o => o.name == name && !o.destroyed);
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static Vector2 Position(string name)
    {
        return Find(name).transform.position;
    }

    protected static int Count(InventoryObject inventory, ItemObject item)
    {
        // Adds up the amounts of every slot holding the item, giving 0 when there is none.
        return inventory.Container.Items.Where(s => s.item == item).Sum(s => s.amount);
    }

    public void Dispose()
    {
        // Recursive delete so saved files inside the folder go too.
        Directory.Delete(saveFolder, true);
    }
}
