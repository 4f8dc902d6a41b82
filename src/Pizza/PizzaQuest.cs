/*
 * A pizza quest of the quests configuration: its ID, category and whether it is a challenge.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class PizzaQuest
    {
        public int Id;
        public PizzaQuestCategory Category;
        public bool Challenge;
    }
}
