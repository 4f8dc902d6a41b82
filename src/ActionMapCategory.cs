/*
 * One entry of ActionMapDictionary's serialized list: an action name and its category name.
 */
using System;

[Serializable]
public class ActionMapCategory
{
    public string ActionName;
    public string CategoryName;
}
