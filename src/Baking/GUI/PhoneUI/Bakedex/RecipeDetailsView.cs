/*
 * The Bakedex view of one baking recipe, given by its ID.
 */
namespace Baking.GUI.PhoneUI.Bakedex
{
    public class RecipeDetailsView : MobileAppView
    {
        public int RecipeID { get; private set; }

        public void SetData(int recipeID)
        {
            RecipeID = recipeID;
        }
    }
}
