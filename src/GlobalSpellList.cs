/*
 * Scene-persistent singleton exposing three spell assets; the first instance survives scene loads
 * and any later copy destroys itself.
 */
using UnityEngine;

public class GlobalSpellList : MonoBehaviour
{
    public static GlobalSpellList Instance;
    public Spell fireball;
    public Spell thunder;
    public Spell heal;

    private void Awake()
    {
        if(Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if(Instance != this)
        {
            Destroy(gameObject);
        }
    }
}
