/*
 * Fails on the first use of the reroll perk. If SkillSystem has no such perk at start, nothing is
 * subscribed, so the quest can't fail this way. The handler unsubscribes through a fresh lookup of
 * the same perk.
 */

namespace CS.DailyQuests
{
    public class NoRerollQuest: InverseCompletionDailyQuest
    {
        public override void StartQuest()
        {
            //subscribe to OnPerkUsed
            RerollPerk rerollPerk;
            if (SkillSystem.TryGetPerkStatic(out rerollPerk))
            {
                rerollPerk.OnPerkUsed += FailQuest;
            }
            base.StartQuest();
        }

        void FailQuest()
        {
            Completed = true;
            RerollPerk rerollPerk;
            if (SkillSystem.TryGetPerkStatic(out rerollPerk))
            {
                rerollPerk.OnPerkUsed -= FailQuest;
            }
        }
    }
}
