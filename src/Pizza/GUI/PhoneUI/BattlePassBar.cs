/*
 * The quests overview's bar of overall progress: the share of all pizza quests completed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class BattlePassBar : MonoBehaviour
    {
        [SerializeField] private Image fill;

        public void Init()
        {
            int quests = Game.Configurations.Pizza.Quests.AllQuests.Count;
            fill.fillAmount = quests == 0 ? 0f : (float)Game.CurrentPizzaGameService.QuestsManager.CompletedQuests.Count / quests;
        }
    }
}
