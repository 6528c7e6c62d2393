/*
 * Per-object list of string tags with a membership check and an append; AddTag doesn't check for
 * duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UniqueIDData
{
    private List<string> tags { get; } = new List<string>();
    public bool ContainsTag(string tag)
    {
        return tags.Contains(tag);
    }
    public void AddTag(string tag)
    {
        tags.Add(tag);
    }
}
