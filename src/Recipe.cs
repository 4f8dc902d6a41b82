/*
 * A classic recipe: its ID, picture, the content it belongs to, the time it is meant to take in seconds and
 * the time it has taken, its price and the fame and experience it is worth, its components with
 * their steps and scoring data, and the modifiers of an event recipe.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Recipe
{
    public int ID;
    public Sprite image;
    public string ContentID;
    public float EstimatedTime;
    public float currentTime;
    public float price;
    public float fame;
    public float exp;
    public List<RecipeComponent> components = new List<RecipeComponent>();
    public List<RecipeComponentData> componentsData = new List<RecipeComponentData>();
    public RecipeModifiers recipeModifiers;
}
