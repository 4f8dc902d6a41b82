/*
 * The phone's app of pizza recipes; a pinned recipe is shown in its pinned layout.
 */
using Baking.GUI.PhoneUI;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    public class PizzaRecipesApp : MobileApp
    {
        [SerializeField] private Animator pinnedViewAnimator;

        public void ToggleDetailsPinnedView(bool pinned)
        {
            pinnedViewAnimator.SetBool("Pinned", pinned);
        }
    }
}
