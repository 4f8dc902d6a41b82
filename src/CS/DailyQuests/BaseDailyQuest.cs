/*
 * A quest of the day. It is set up from its data, started when the day starts, and checked and
 * ended, no longer listening, when the day ends. It is completed once its rule is met, which marks its panel item finished.
 */
namespace CS.DailyQuests
{
    public class BaseDailyQuest
    {
        protected bool completed;

        public DailyQuest Data { get; private set; }

        public CS.Quests.QuestItem UIRepresentation { get; set; }

        public virtual bool Completed
        {
            get => completed;
            set
            {
                if (value && !completed)
                {
                    UIRepresentation?.FinishQuest();
                }

                completed = value;
            }
        }

        public virtual void Initialize(DailyQuest dailyQuestData)
        {
            Data = dailyQuestData;
        }

        public virtual void StartQuest()
        {
        }

        public virtual void EndQuest()
        {
        }

        public virtual bool CheckIfCompleted()
        {
            return Completed;
        }

        public virtual string GetDescription()
        {
            return Localization.Get(Data.DescriptionKey);
        }
    }
}
