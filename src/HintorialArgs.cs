/*
 * What a raised hint shows: the localization keys of its title and description.
 */
using System;

[Serializable]
public class HintorialArgs
{
    public string titleKey;
    public string descriptionKey;

    public HintorialArgs(string titleKey, string descriptionKey)
    {
        this.titleKey = titleKey;
        this.descriptionKey = descriptionKey;
    }
}
