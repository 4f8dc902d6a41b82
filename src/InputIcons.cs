/*
 * An asset holding, for one controller type, a lookup from key name to icon sprite pack, which is
 * edited as a serialized list.
 */
using Rewired;
using UnityEngine;
using System.Collections.Generic;
using System;

[CreateAssetMenu(menuName  = "CS/InputIcons", fileName = "InputIcons", order = 105)]
public class InputIcons : ScriptableObject
{
    public ControllerType controlType;
    public InputIconsDictionary inputIcons;
}


[Serializable]
public class InputIconsDictionary : Dictionary<string, InputSpritePack>, ISerializationCallbackReceiver
{
    [SerializeField]
    private List<InputIcon> inputIcons;

    public void OnAfterDeserialize()
    {
        if (inputIcons.Count != Count)
        {
            OnBeforeSerialize();
        }
    }

    /// <summary>
    /// Clears the dictionary and rebuilds it from the list; where two entries share a key name, the
    /// first is kept.
    /// </summary>
    public void OnBeforeSerialize()
    {
        Clear();
        if (inputIcons == null)
        {
            inputIcons = new List<InputIcon>();
        }

        for (int i = 0; i < inputIcons.Count; i++)
        {
            if (!ContainsKey(inputIcons[i].keyName))
            {
                Add(inputIcons[i].keyName, inputIcons[i].keyIcon);
            }
        }
    }
}
