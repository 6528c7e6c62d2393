/*
 * Holds one enemy's sprite, stats and four attack slots as an asset that can be created from the
 * editor menu. Battle copies these values into its own fields when a fight starts.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "New enemy", menuName = "Enemy/Enemy")]
public class Enemy : ScriptableObject
{
    public Sprite sprite;
    public string EnemyName;
    public int maxHealth;
    public int currentHealth;
    public int evasion;
    public int speed;
    public int armor;
    public int heatResistance;
    public int coldResistance;
    public int exp;
    public EnemyAttack attack1;
    public EnemyAttack attack2;
    public EnemyAttack attack3;
    public EnemyAttack attack4;
}
