/*
 * The icon sprites of one key: as shown normally and while pressed.
 */
using System;
using UnityEngine;

[Serializable]
public class InputSpritePack
{
    public Sprite Normal;
    public Sprite Pressed;
}
