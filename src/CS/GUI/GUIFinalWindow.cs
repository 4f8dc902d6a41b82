/*
 * The window shown for a served dish that qualifies for a refund, where the player can ask for
 * one: the refund pays the dish's profit back and closes the window.
 */
using System;
using Recipes;

namespace CS.GUI
{
    public class GUIFinalWindow : GUIGenericWindow
    {
        public event Action OnRefund;

        private RecipeScoreData scoreData;

        public void Show(RecipeScoreData scoreData)
        {
            this.scoreData = scoreData;
            OpenWindow();
        }

        public void Refund()
        {
            PlayerStats.Me.ChangeCash(-scoreData.profit, PlayerStats.CashType.CREDIT);
            OnRefund?.Invoke();
            CloseWindow();
        }
    }
}
