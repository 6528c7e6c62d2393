/*
 * Places the player when the world scene starts and sends the player to other scenes. Start picks
 * the first matching case: after an escape, the entrance; after a won battle, the recorded enemy
 * position; otherwise a saved position. Each case also moves PlayerData's move point so
 * MovementController does not pull the player back. Touching an Enemy-tagged collider records the
 * resting position and the enemy's identity, then loads the battle scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WorldPlayer : MonoBehaviour
{
    float playerX;
    float playerY;

    public GameObject entrancePoint;

    private void Start()
    {
        if (PlayerData.Instance.escaped)
        {
            gameObject.transform.position = entrancePoint.transform.position;
            PlayerData.Instance.movePoint.position = gameObject.transform.position;
            PlayerData.Instance.SetEscaped(false);
            PlayerData.Instance.stopMoving = false;
        }
        else if (PlayerData.Instance.battleWon)
        {
            gameObject.transform.position = PlayerData.Instance.enemyPosition;
            PlayerData.Instance.movePoint.position = gameObject.transform.position;
            PlayerData.Instance.battleWon = false;
            PlayerData.Instance.stopMoving = false;
        }
        else if (PlayerData.Instance.positionSaved == true)
        {
            LoadWorldPlayerPostition();
            PlayerData.Instance.movePoint.position = gameObject.transform.position;
        }
    }

    private void Update()
    {
        // Only resting positions are tracked, so the saved position is the last tile the player
        // stood on rather than a point mid-step.
        if(PlayerData.Instance.isMoving == false) { 
        playerX = gameObject.transform.position.x;
        playerY = gameObject.transform.position.y;
        }
    }

    public void LoadWorldPlayerPostition()
    {
        playerX = PlayerData.Instance.playerWorldPositionX;
        playerY = PlayerData.Instance.playerWorldPositionY;
        gameObject.transform.position = new Vector2(playerX, playerY);
    }

    public void Escape()
    {
        gameObject.transform.position = entrancePoint.transform.position;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            // Records the last resting tile before the scene changes.
            PlayerData.Instance.SaveWorldPosition(playerX, playerY);
            PlayerData.Instance.enemyEncounter = collision.gameObject.GetComponent<WorldEnemy>().enemy;
            PlayerData.Instance.enemyEncounterID = collision.gameObject.GetComponent<UniqueID>().GUID;
            Debug.Log("Enemy Added");
            SceneManager.LoadScene((int)Scenes.Battle);
        }
    }
    public void StatusButton() {

        // The status screen opens only while the player stands still.
        if (PlayerData.Instance.isMoving == false) {
            PlayerData.Instance.SavePlayer();
            PlayerData.Instance.SaveWorldPosition(playerX, playerY);
            StatusUI.statusButtonClicked = true;
            SceneManager.LoadScene((int)Scenes.Status);
        }
    }
}
