/*
 * One entry of InputIconsDictionary's serialized list: a key name and its icon sprites.
 */
using System;

[Serializable]
public class InputIcon
{
    public string keyName;
    public InputSpritePack keyIcon;
}
