/*
 * Moves the player one grid tile at a time by steering a separate move point and sliding the body
 * toward it. Input is read only once the body sits exactly on that point. A step is taken only if
 * no collider on the blocking layers lies at the target tile. Publishes isMoving and the move
 * point through PlayerData and reads no input while PlayerData.stopMoving is set.
 */
using UnityEngine;

public class MovementController : MonoBehaviour
{
    private float speed = 3f;

    private Rigidbody2D rb;

    public Transform movePoint;
    public LayerMask whatStopsMovement;

    void Start()
    {
        PlayerData.Instance.movePoint = movePoint;
        // Detached so the point does not travel with the player, which would keep the player
        // chasing it.
        movePoint.parent = null;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, movePoint.position, speed * Time.deltaTime);

        // MoveTowards lands exactly on the target when it is within one step, so the distance does
        // reach zero.
        if (Vector3.Distance(transform.position, movePoint.position) <= .0f)
        {
            PlayerData.Instance.isMoving = false;
            if (PlayerData.Instance.stopMoving)
            {
                Debug.Log("Player Stops Moving");
            }
            else
            {
                float HorizontalInput = Input.GetAxisRaw("Horizontal");
                // Only a full axis value counts, and horizontal wins over vertical, so there are
                // no diagonal steps; for example, at (2,3) pressing left tests (1,3).
                if (Mathf.Abs(Input.GetAxisRaw("Horizontal")) == 1f)
                {
                   
                    // Set even when the step is blocked; the next frame finds zero distance and
                    // clears it.
                    PlayerData.Instance.isMoving = true;
                    if (HorizontalInput < 0f)
                    {
                        gameObject.GetComponent<Animator>().SetBool("walkRight", false);
                        gameObject.GetComponent<Animator>().SetBool("walkLeft", true);
                       
                    }
                    else if (HorizontalInput > 0f) 
                    {
                        gameObject.GetComponent<Animator>().SetBool("walkLeft", false);
                        gameObject.GetComponent<Animator>().SetBool("walkRight", true);
                    }
                   
                    if (!Physics2D.OverlapCircle(movePoint.position + new Vector3(Input.GetAxisRaw("Horizontal"), 0f, 0f), .2f, whatStopsMovement)) {
                        movePoint.position += new Vector3(Input.GetAxisRaw("Horizontal"), 0f, 0f);
                    } 
                }
                else if (Mathf.Abs(Input.GetAxisRaw("Vertical")) == 1f)
                {
                    PlayerData.Instance.isMoving = true;
                    if (!Physics2D.OverlapCircle(movePoint.position + new Vector3(0f, Input.GetAxisRaw("Vertical"), 0f), .2f, whatStopsMovement))
                    {
                        movePoint.position += new Vector3(0f, Input.GetAxisRaw("Vertical"), 0f);
                    }
                }
            }
        }

      
    }
}
