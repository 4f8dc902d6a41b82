/*
 * Reroll perk that is always usable in sandbox mode and otherwise follows its base class rule.
 */
namespace Pizza
{
    public class RerollOrderPizzaPerk : MultiplePerDayPerk
    {
        public override bool CanBeUse
        {
            get
            {
                if (Game.KitchenRoutines.GameState.HasFlag(GameState.Sandbox)) return true;
                return base.CanBeUse;
            }
        }
    }
}
