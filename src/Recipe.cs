/*
 * A classic recipe: its ID, the content it belongs to and the time it is meant to take, in
 * seconds.
 */
using System;

[Serializable]
public class Recipe
{
    public int ID;
    public string ContentID;
    public float EstimatedTime;
}
