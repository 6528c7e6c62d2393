/*
 * Abstract base for consumable items, adding a consumable subtype and an animator override.
 */
using UnityEngine;

public abstract class ConsumeableItemObject : ItemObject
{
    public ConsumableType subType;
    public AnimatorOverrideController animation;
}
