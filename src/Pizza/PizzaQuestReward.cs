/*
 * What completing a pizza quest gives: prestige, and a perk when PerkId is above 0.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class PizzaQuestReward
    {
        public int Prestige;
        public int PerkId;
    }
}
