/*
 * Holds one hit's physical, heat, cold and nature amounts, which are set once in the constructor
 * and read through getters. Battle builds one of these per attack or spell and passes it to its
 * resistance checks.
 */
using UnityEngine;

public class Damage
{
    private int physicalDamage;
    private int heatDamage;
    private int coldDamage;
    private int natureDamage;
    public Damage(int physicalDamage, int heatDamage, int coldDamage, int natureDamage)
    {
        this.physicalDamage = physicalDamage;
        this.heatDamage = heatDamage;
        this.coldDamage = coldDamage;
        this.natureDamage = natureDamage;

    }

    public int GetPhysicalDamage()
    {
        return physicalDamage;
    }

    public int GetHeatDamage()
    {
        return heatDamage;
    }
    public int GetColdDamage()
    {
        return coldDamage;
    }
    public int GetNatureDamage()
    {
        return natureDamage;
    }
}
