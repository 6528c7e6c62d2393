/*
 * Lights a torch by setting its animator flag, turning on its first child as the light and tagging
 * its WorldData entry active, so Start restores the lit state when the scene loads again.
 */
using UnityEngine;

public class Torch : MonoBehaviour
{
    private UniqueIDData objectData;
    private Animator animator;
    public bool isActive;
    private GameObject lightSource;


    private void Awake()
    {
        objectData = WorldData.Instance.GetObjectData(this);
    }

    private void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        // The light object must be child 0.
        lightSource = gameObject.transform.GetChild(0).gameObject;
        if (objectData.ContainsTag("active"))
        {
            animator.SetBool("isActive", true);
            lightSource.SetActive(true);
            isActive = true;
        }
    }

    public void ActivateTorch()
    {
        if(isActive == false)
        {
            animator.SetBool("isActive", true);
            lightSource.SetActive(true);
            objectData.AddTag("active");
            isActive = true;
        }
    }
}
