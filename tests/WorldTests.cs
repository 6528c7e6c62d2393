/*
 * Checks the world scene through player commands: New Game resets earlier state, tile steps and
 * walls, the chest, torch and shroom, the spawner, the wolf's detection text and the start of a
 * battle. Several tests leave for Status and come Back, which reloads the world, and then check
 * that the opened, lit or picked-up state survived.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void NewGameResetsThePlayerAndLoadsTheWorldAtTheEntrance()
    {
        Player.CurrentLevel = 3;
        Player.playerCurrentHealth = 2;
        assets.potionInventory.AddItem(assets.healthPotion, 1, "old");
        // The player, the inventory and a world object's data are changed before New Game, so the
        // asserts show that all of them are reset.
        WorldData.Instance.GetObjectData("3f8a2c71-5b0e-4d19-8e6a-1c4b7d2f9e03").AddTag("open");

        Do("click New Game");

        Assert.Equal((int)Scenes.World, Scene);
        Assert.Equal(new Vector2(0f, 0f), Position("Player"));
        Assert.Equal(1, Player.CurrentLevel);
        Assert.Equal(10, Player.playerCurrentHealth);
        Assert.Empty(assets.potionInventory.Container.Items);
        Assert.False(Find("Chest").GetComponent<Container>().isOpen);
    }

    [Fact]
    public void ArrowsStepOneTileWallsBlockAndStopMovingFreezes()
    {
        Do("click New Game", "press RightArrow");
        Assert.Equal(new Vector2(1f, 0f), Position("Player"));

        // The second step left from (0, 0) is blocked and the player stays put.
        Do("press LeftArrow", "press LeftArrow");
        Assert.Equal(new Vector2(0f, 0f), Position("Player"));

        // With stopMoving set, arrow presses no longer move the player.
        Player.stopMoving = true;
        Do("press UpArrow");
        Assert.Equal(new Vector2(0f, 0f), Position("Player"));
    }

    [Fact]
    public void TheChestGivesItsItemsOnceAndStaysOpen()
    {
        Do("click New Game", "press RightArrow", "press E");

        // The chest adds three health potions; the panel holds one child per listed entry.
        Assert.Equal(3, Count(assets.potionInventory, assets.healthPotion));
        Assert.Equal(2, assets.potionInventory.Container.Items.Count);
        Assert.Equal(6, assets.weaponInventory.Container.Items.Count);
        Assert.Equal(9, Find("AddedItemPanel").transform.childCount);
        Assert.True(Find("AddedItemPanel").activeSelf);

        // After the wait, E closes the panel, and opening again gives no more potions.
        Do("wait 3", "press E");
        Assert.False(Find("AddedItemPanel").activeSelf);
        Assert.Equal(3, Count(assets.potionInventory, assets.healthPotion));

        // Going to Status and Back reloads the world; both the chest flag and its animator flag
        // come back open.
        Do("click Status", "click Back");
        Assert.True(Find("Chest").GetComponent<Container>().isOpen);
        Assert.True(Find("Chest").GetComponent<Animator>().flags["isOpen"]);
    }

    [Fact]
    public void TheTorchStaysLitAfterAReload()
    {
        Do("click New Game", "press UpArrow", "press E");
        Assert.True(Find("Light").activeSelf);

        Do("click Status", "click Back");
        Assert.True(Find("Light").activeSelf);
    }

    [Fact]
    public void TheShroomIsPickedUpOnce()
    {
        Do("click New Game", "press DownArrow", "press E");
        Assert.Equal(1, Count(assets.potionInventory, assets.shroom));
        Assert.Null(Find("Shroom"));

        Do("click Status", "click Back");
        Assert.Null(Find("Shroom"));
    }

    [Fact]
    public void TheSpawnerPlacesItsEnemyOnce()
    {
        // One waited frame lets the spawner run; Single fails if it placed the wolf twice.
        Do("click New Game", "wait 1");

        GameObject wolf = Assert.Single(Engine.objects, o => o.name == "Wolf");
        Assert.Equal(new Vector2(0f, -6f), (Vector2)wolf.transform.position);
    }

    [Fact]
    public void TheDetectionTextShowsWhileThePlayerIsNear()
    {
        // Two steps down the wolf's first child, the detection text, is hidden, and the third step
        // shows it.
        Do("click New Game", "press DownArrow", "press DownArrow");
        Assert.False(Find("Wolf").transform.GetChild(0).gameObject.activeSelf);

        Do("press DownArrow");
        Assert.True(Find("Wolf").transform.GetChild(0).gameObject.activeSelf);

        // Stepping back out of range hides it again.
        Do("press UpArrow");
        Assert.False(Find("Wolf").transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void TouchingAnEnemyStartsItsBattle()
    {
        Do("click New Game");
        // Seven steps right walk into the slime; enemyPosition records where it stood, at (8, 0).
        Press("RightArrow", 7);

        Assert.Contains("Enemy Moves", game.log);
        Assert.Equal((int)Scenes.Battle, Scene);
        Assert.Same(assets.slime, Player.enemyEncounter);
        Assert.Equal("Enemy Health: 10 / 10", Text("EnemyHealth"));
        Assert.Equal(new Vector2(8f, 0f), Player.enemyPosition);
    }
}
