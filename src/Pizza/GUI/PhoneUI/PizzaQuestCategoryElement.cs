/*
 * The quests overview's element of one quest category: the category's tier, its progress in the
 * tier, and whether all of its quests are completed. Its reroll button, while the quest reroll perk
 * can be used, uses it and rerolls the category's active quest.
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
        [SerializeField] private Button rerollButton;

        private void Awake()
        {
            rerollButton.onClick.AddListener(RerollQuest);
        }

        private void RerollQuest()
        {
            QuestsManager questsManager = Game.Services.GetService<PizzaService>().QuestsManager;
            PizzaQuest quest = questsManager.GetActiveQuest(category);
            if (SkillSystem.TryGetPerkStatic(out RerollQuestPizzaPerk perk) && perk.CanBeUse && quest != null)
            {
                perk.Use();
                questsManager.RerollQuest(quest);
            }
        }

        public void Refresh(QuestsManager questsManager)
        {
            int questsPerTier = Game.Configurations.Pizza.Quests.Constants.GetCompletedQuestsPerTier(category);
            tierLabel.SetText(questsManager.GetQuestCategoryTier(category).ToString());
            progressFill.fillAmount = (float)questsManager.GetQuestCategoryProgressInTier(category) / questsPerTier;
            completedMark.SetActive(questsManager.IsCategoryCompleted(category));
        }
    }
}
