/*
 * Invokes the configured UnityEvent when the interact key is pressed while a Player-tagged
 * collider is inside this object's trigger; the enter and exit callbacks keep the range flag.
 */
using UnityEngine;
using UnityEngine.Events;

public class Interactable : MonoBehaviour
{
    public bool isInRange;
    public KeyCode interactKey;
    public UnityEvent interactAction;
   
    void Start()
    {
        
    }

    void Update()
    {
        // GetKeyDown is true only on the frame of the press, so holding the key fires the event
        // once.
        if (isInRange && Input.GetKeyDown(interactKey))
        {
            interactAction.Invoke();
        } 
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            isInRange = true;
            Debug.Log("Player is in range");
            
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            isInRange = false;
            Debug.Log("Player is not in range");
        }
    }
}
