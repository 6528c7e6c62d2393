/*
 * Gives a GameObject a persistent GUID string, generated in the editor by OnValidate only when the
 * stored one is null or empty, so an existing value is kept.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UniqueID : MonoBehaviour
{
    [SerializeField]
    private string objectGUID = "";
    public string GUID
    {
        get { return objectGUID; }
    }
    private void OnValidate()
    {
        if (objectGUID == null || objectGUID.Length <= 0)
        {
            objectGUID = System.Guid.NewGuid().ToString();
            Debug.Log("New Object GUID created for GameObject " + gameObject.name);
        }
    }
}
