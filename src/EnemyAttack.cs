/*
 * Describes one enemy attack as an editor asset. Battle reads its accuracy, damage values, name
 * and animation when the enemy acts.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "New attack", menuName = "Enemy/EnemyAttack")]
public class EnemyAttack : ScriptableObject
{
    public string atttackName;
    public int physicalDamage;
    public int heatDamage;
    public int coldDamage;
    public int heal;
    public int accuracy;
    public string element;
    public string target;
    public AnimatorOverrideController animation;
}
