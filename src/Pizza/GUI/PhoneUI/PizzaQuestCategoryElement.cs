/*
 * The quests overview's element of one quest category: the category's tier, its progress in the
 * tier, and whether all of its quests are completed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class PizzaQuestCategoryElement : MonoBehaviour
    {
        [SerializeField] private PizzaQuestCategory category;
        [SerializeField] private TMP_Text tierLabel;
        [SerializeField] private Image progressFill;
        [SerializeField] private GameObject completedMark;

        public void Refresh(QuestsManager questsManager)
        {
            int questsPerTier = Game.Configurations.Pizza.Quests.Constants.GetCompletedQuestsPerTier(category);
            tierLabel.SetText(questsManager.GetQuestCategoryTier(category).ToString());
            progressFill.fillAmount = (float)questsManager.GetQuestCategoryProgressInTier(category) / questsPerTier;
            completedMark.SetActive(questsManager.IsCategoryCompleted(category));
        }
    }
}
