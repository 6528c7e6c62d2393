/*
 * Checks game rules on the objects themselves rather than through screens: resistance maths in
 * Battle, inventory stacking and removal, the item database's two-way numbering, replacing an
 * equipped head item, and a save and load round trip. Only the resistance test starts a game,
 * walking into the slime so that a Battle object exists. Its results are read back through
 * reflection, because the resistance checks store them in a private field instead of returning
 * them.
 */
using System.Reflection;
using Xunit;

public class RuleTests : GameTest
{
    private static int DamageAfterResistance(Battle battle)
    {
        // Reads the private damageAfterRes field that ResistanceCheckEnemy and
        // ResistanceCheckPlayer write.
        return (int)typeof(Battle).GetField("damageAfterRes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(battle);
    }

    [Fact]
    public void ResistancesSubtractArmorAndPercentsButNeverGoBelowZero()
    {
        // Stats and equipment are set before New Game; the seven steps right then reach the slime
        // and open the battle.
        assets.slime.armor = 2;
        assets.slime.heatResistance = 50;
        assets.slime.coldResistance = 150;
        assets.equipment.headItem = assets.helmet;
        assets.equipment.bodyItem = assets.bodyArmor;
        Do("click New Game");
        Press("RightArrow", 7);
        Battle battle = Find("Battle").GetComponent<Battle>();

        battle.ResistanceCheckEnemy(new Damage(5, 10, 10, 3));
        // Against armor 2, 50% heat and 150% cold: 5 - 2 = 3, 10 halved = 5, cold above 100% gives
        // 0 rather than a negative value, and the last 3 is untouched, so 11.
        Assert.Equal(3 + 5 + 0 + 3, DamageAfterResistance(battle));
        battle.ResistanceCheckEnemy(new Damage(1, 0, 0, 0));
        // 1 - 2 would be -1, but the result is held at 0.
        Assert.Equal(0, DamageAfterResistance(battle));

        battle.ResistanceCheckPlayer(new Damage(2, 10, 10, 4));
        // With helmet and body armor worn, the 2 physical is fully absorbed, each 10 drops to 9
        // and the 4 passes unchanged, so 22.
        Assert.Equal(0 + 9 + 9 + 4, DamageAfterResistance(battle));
    }

    [Fact]
    public void PotionsStackEquipmentDoesNotAndTheLastOneRemovesTheSlot()
    {
        InventoryObject inventory = assets.potionInventory;
        inventory.AddItem(assets.healthPotion, 2, "a");
        inventory.AddItem(assets.healthPotion, 1, "b");
        inventory.AddItem(assets.sword, 1, "c");
        inventory.AddItem(assets.sword, 1, "d");
        // The two potion adds share one slot of amount 3, while each sword gets its own slot, so
        // three slots.
        Assert.Equal(3, inventory.Container.Items.Count);
        Assert.Equal(3, inventory.Container.Items[0].amount);

        // Removals take the stack from 3 to 2 to 1, each returning 1; the call that removes the
        // last potion returns 0 and drops the slot.
        Assert.Equal(1, inventory.RemoveItem(assets.healthPotion.Id));
        Assert.Equal(1, inventory.RemoveItem(assets.healthPotion.Id));
        Assert.Equal(0, inventory.RemoveItem(assets.healthPotion.Id));
        Assert.Equal(2, inventory.Container.Items.Count);
        Assert.Equal(1, inventory.RemoveItem(assets.healthPotion.Id));
    }

    [Fact]
    public void TheDatabaseNumbersItsItemsBothWays()
    {
        for (int i = 0; i < assets.database.Items.Length; i++)
        {
            // An item's Id equals its array index; GetItem maps Id to item and GetId maps back.
            Assert.Equal(i, assets.database.Items[i].Id);
            Assert.Same(assets.database.Items[i], assets.database.GetItem[i]);
            Assert.Equal(i, assets.database.GetId[assets.database.Items[i]]);
        }
    }

    [Fact]
    public void ChangingAnEquippedSlotUnequipsTheOldItem()
    {
        assets.weaponInventory.AddItem(assets.helmet, 1, "old");
        assets.weaponInventory.AddItem(assets.helmet, 1, "new");
        assets.weaponInventory.AddItem(assets.sword, 1, "sword");
        // Every slot starts equipped, so the asserts show that only the replaced head slot is
        // cleared.
        assets.weaponInventory.Container.Items.ForEach(s => s.isEquiped = true);

        assets.equipment.ChangeHead(assets.helmet, "old", assets.weaponInventory);
        // The second call replaces the "old" unique ID, which unequips the slot carrying "old" and
        // leaves the sword alone.
        assets.equipment.ChangeHead(assets.helmet, "new", assets.weaponInventory);

        Assert.Equal("new", assets.equipment.headUniqueID);
        Assert.False(assets.weaponInventory.Container.Items[0].isEquiped);
        Assert.True(assets.weaponInventory.Container.Items[1].isEquiped);
        Assert.True(assets.weaponInventory.Container.Items[2].isEquiped);
    }

    [Fact]
    public void TheSaveFileRoundTripReplacesTheInventory()
    {
        InventoryObject inventory = assets.potionInventory;
        // In the fresh temp folder there is no save yet, so Load leaves the container empty.
        inventory.Load();
        Assert.Empty(inventory.Container.Items);

        inventory.AddItem(assets.manaPotion, 2, "m");
        inventory.Save();
        inventory.AddItem(assets.shroom, 1, "s");
        // Load replaces the contents rather than merging, so the shroom added after the save
        // disappears.
        inventory.Load();

        InventorySlot slot = Assert.Single(inventory.Container.Items);
        Assert.Same(assets.manaPotion, slot.item);
        Assert.Equal(2, slot.amount);
        Assert.Equal("m", slot.uniqueID);
    }
}
