/*
 * A string-to-string dictionary from action name to category name that Unity can serialize through
 * a backing list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ActionMapDictionary : Dictionary<string, string>, ISerializationCallbackReceiver
{
    [SerializeField]
    private List<ActionMapCategory> list;

    public void OnAfterDeserialize()
    {
        // After loading, the dictionary is rebuilt from the list whenever their counts differ.
        if (list == null || list.Count != this.Count)
            this.OnBeforeSerialize();
    }

    public void OnBeforeSerialize()
    {
        if (list == null)
            list = new List<ActionMapCategory>();
        // Copies only list entries whose action name is not yet a key, so the first entry for a
        // name is the one kept.
        for (int i = 0; i < list.Count; ++i)
        {
            if (!this.ContainsKey(list[i].ActionName))
                this.Add(list[i].ActionName, list[i].CategoryName);
        }
        // Then the list is written back from the dictionary, so entries added in code are saved.
        list.Clear();
        foreach (KeyValuePair<string, string> pair in this)
            list.Add(new ActionMapCategory { ActionName = pair.Key, CategoryName = pair.Value });
    }
}
