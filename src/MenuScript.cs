/*
 * Starts a new game by resetting player stats, world object data and potions, then loading the
 * world scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    public void NewGame()
    {
        PlayerData.Instance.ResetPlayer();
        WorldData.Instance.Clear();
        PlayerData.Instance.potionInventory.Clear();
        SceneManager.LoadScene((int)Scenes.World); 
    }
}
