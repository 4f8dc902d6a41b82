/*
 * Fails on the first use of the dish-time reset perk. If SkillSystem finds no such perk at start,
 * nothing is subscribed and the quest can't fail this way. The handler unsubscribes through a
 * fresh lookup of the perk.
 */

namespace CS.DailyQuests
{
    public class NoResetQuest : InverseCompletionDailyQuest
    {
        public override void StartQuest()
        {
            //subscribe to OnPerkUsed
            ResetDishTimePerk perk;
            if (SkillSystem.TryGetPerkStatic(out perk))
            {
                perk.OnPerkUsed += FailQuest;
            }
            base.StartQuest();
        }

        void FailQuest()
        {
            Completed = true;
            ResetDishTimePerk perk;
            if (SkillSystem.TryGetPerkStatic(out perk))
            {
                perk.OnPerkUsed -= FailQuest;
            }
        }
    }
}
