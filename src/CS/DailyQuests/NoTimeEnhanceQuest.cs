/*
 * Fails on the first use of the time enhancer perk. When SkillSystem finds no such perk at start,
 * no handler is attached, so the quest can't fail this way. After failing, the handler
 * unsubscribes through a fresh lookup of the perk.
 */

namespace CS.DailyQuests
{
    public class NoTimeEnhanceQuest: InverseCompletionDailyQuest
    {
        public override void StartQuest()
        {
            //subscribe to OnPerkUsed
            TimeEnhancerPerk timePerk;
            if (SkillSystem.TryGetPerkStatic(out timePerk))
            {
                timePerk.OnPerkUsed += FailQuest;
            }
            base.StartQuest();
        }

        void FailQuest()
        {
            Completed = true;
            TimeEnhancerPerk timePerk;
            if (SkillSystem.TryGetPerkStatic(out timePerk))
            {
                timePerk.OnPerkUsed -= FailQuest;
            }
        }
    }
}
