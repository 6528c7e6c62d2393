/*
 * Spell asset with four damage types and accuracy, or a heal amount when isHeal is set, plus
 * element and target strings, a mana cost and an animator override.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New spell", menuName = "Spell")]
public class Spell : ScriptableObject
{
    public string spellName;

    [Header("Damage")]
    public int physicalDamage;
    public int heatDamage;
    public int coldDamage;
    public int natureDamage;
    public int accuracy;

    [Header("Heal")]
    public bool isHeal;
    public int heal;
    public string element;
    public string target;

    public int manaCost;

    public AnimatorOverrideController animation;
}
