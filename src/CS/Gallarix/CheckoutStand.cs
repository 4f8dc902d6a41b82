/*
 * The stand where the finished dish is brought out. A plate put on it ends the dish: an empty plate
 * is announced as such, otherwise the current recipe (the career's open order, else the session's
 * recipe) is served with it and its score announced.
 * The checkout lasts while the plate is on the stand. Me is the kitchen's stand, when it has one.
 */
using System;
using System.Linq;
using Recipes;

public class CheckoutStand : SpawnPoint
{
    public static CheckoutStand Me { get; private set; }

    public static event Action<RecipeScoreData> OnBringOutOrder;
    public static event Action OnEmptyPlate;

    public bool DuringCheckout => spawn != null;

    public override void Awake()
    {
        base.Awake();
        Me = this;
    }

    private void OnDestroy()
    {
        if (Me == this)
        {
            Me = null;
        }
    }

    public override void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
    {
        base.RegisterMovable(toRegister, copy, pay, playSound, fromSave);
        if (toRegister is Container plate)
        {
            if (plate.Parts.Count == 0)
            {
                OnEmptyPlate?.Invoke();
            }
            else
            {
                Recipe recipe = GameManager.Me.GameState == GameState.Career ? RecipesManager.Me.currentRecipes.FirstOrDefault() : LeaderboardsManager.Me.CurrentRecipe;
                if (recipe != null)
                {
                    RecipeScoreData scoreData = RecipesManager.Me.ServeRecipe(recipe, plate);
                    OnBringOutOrder?.Invoke(scoreData);
                }
            }
        }
    }
}
