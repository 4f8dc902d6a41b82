/*
 * A classic recipe: its ID and the content it belongs to.
 */
using System;

[Serializable]
public class Recipe
{
    public int ID;
    public string ContentID;
}
