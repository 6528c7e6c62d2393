/*
 * Scene-persistent singleton mapping object GUIDs to UniqueIDData, so data attached to a scene
 * object survives scene loads. A lookup by GUID creates and stores an empty entry on first
 * request. The component and GameObject overloads find the UniqueID component and pass its GUID
 * along.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldData : MonoBehaviour
{
    public static WorldData Instance;
    private IDictionary<string, UniqueIDData> objectDataDict = new Dictionary<string, UniqueIDData>();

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

    public UniqueIDData GetObjectData(string guid)
    {
        UniqueIDData objectData;

        // For a non-null GUID this never returns null: a missing key yields a new empty entry, and
        // later calls get that same entry back.
        if(objectDataDict.TryGetValue(guid, out objectData))
        {
            return objectData;
        }
        else
        {
            UniqueIDData newObjectData = new UniqueIDData();
            objectDataDict.Add(guid, newObjectData);
            return newObjectData;
        }
    }
    public UniqueIDData GetObjectData(UniqueID objectID)
    {
        if (objectID == null)
            return null;

        return GetObjectData(objectID.GUID);
    }
    /// <summary>
    /// Returns null when the component's object has no UniqueID, through the UniqueID overload's
    /// null check.
    /// </summary>
    public UniqueIDData GetObjectData(Component component)
    {
        if (component == null)
            return null;

        UniqueID objectID = component.GetComponent<UniqueID>();
        return GetObjectData(objectID);
    }
    public UniqueIDData GetObjectData(GameObject gameObject)
    {
        if (gameObject == null)
            return null;

        UniqueID objectID = gameObject.GetComponent<UniqueID>();
        return GetObjectData(objectID);
    }

    public void Clear()
    {
        objectDataDict.Clear();
    }
}
