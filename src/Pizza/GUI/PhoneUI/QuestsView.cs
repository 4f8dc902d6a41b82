/*
 * Drives the quests overview screen, which shows the prestige value, the main hints, a reroll hint
 * with the remaining uses, and one element per quest category. Showing the view redraws it and
 * subscribes to quest manager, player stats and reroll perk events; hiding it removes the same
 * handlers. Every quest or perk event goes to the parameterless Refresh, which reads the quest
 * manager again and redraws the hints and categories. The view also keeps a push-notification flag
 * that is set by OnPushNotification and cleared by MarkAsRead.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WIUtils;

namespace Pizza.GUI.PhoneUI
{
    using Baking.GUI.PhoneUI;

    [AddComponentMenu("UI Pizza Quests View")]
    public class QuestsView : MobileAppView, IPushNotification
    {
        [SerializeField] private GameObject mainHintGameObject;
        [SerializeField] private GameObject hintsGameObjects;
        [SerializeField] private GameObject rerollHintGameObject;
        [SerializeField] private TMP_Text expValue;
        [SerializeField] private TMP_Text rerollRemainingValue;
        [SerializeField] private BattlePassBar battlePassBar;

        /// <summary>
        /// Collected once in InitView. GetComponentsInChildren without includeInactive skips
        /// category elements that are inactive at that moment.
        /// </summary>
        private List<PizzaQuestCategoryElement> questCategories;

        public bool PushedNotification { get; private set; }

        protected override void InitView()
        {
            base.InitView();
            this.questCategories = transform.GetComponentsInChildren<PizzaQuestCategoryElement>().ToList();
            this.battlePassBar.Init();
        }

        /// <summary>
        /// The view is redrawn before subscribing so that it is current when it opens. Every
        /// handler added here must be removed in OnHideView, or the events keep reaching the hidden
        /// view.
        /// </summary>
        protected override void OnShowView()
        {
            base.OnShowView();

            if (Game.Services.TryGetService<PizzaService>(out PizzaService pizzaService))
            {
                if (pizzaService.QuestsManager != null)
                {
                    this.RefreshQuests(pizzaService.QuestsManager);
                    pizzaService.QuestsManager.QuestActivated += this.Refresh;
                    pizzaService.QuestsManager.QuestCompleted += this.Refresh;
                    pizzaService.QuestsManager.QuestDeactivated += this.Refresh;
                }

                if (pizzaService.PlayerStats != null)
                {
                    this.RefreshExp(pizzaService.PlayerStats.Prestige);
                    pizzaService.PlayerStats.PrestigeChanged += this.RefreshExp;
                }
            }

            if (SkillSystem.TryGetPerkStatic(out RerollQuestPizzaPerk perk))
            {
                perk.OnPerkUnlock += this.Refresh;
                perk.PerkReset += this.Refresh;
                perk.PerkUsed += this.Refresh;
            }
        }

        protected override void OnHideView()
        {
            base.OnHideView();

            if (Game.Services.TryGetService<PizzaService>(out PizzaService pizzaService))
            {
                if (pizzaService.QuestsManager != null)
                {
                    pizzaService.QuestsManager.QuestActivated -= this.Refresh;
                    pizzaService.QuestsManager.QuestCompleted -= this.Refresh;
                    pizzaService.QuestsManager.QuestDeactivated -= this.Refresh;
                }

                if (pizzaService.PlayerStats != null)
                {
                    pizzaService.PlayerStats.PrestigeChanged -= this.RefreshExp;
                }
            }

            if (SkillSystem.TryGetPerkStatic(out RerollQuestPizzaPerk perk))
            {
                perk.OnPerkUnlock -= this.Refresh;
                perk.PerkReset -= this.Refresh;
                perk.PerkUsed -= this.Refresh;
            }
        }

        /// <summary>
        /// Adapts the perk events' bool signature; the argument is ignored.
        /// </summary>
        private void Refresh(bool canBeUsed)
        {
            this.Refresh();
        }

        /// <summary>
        /// Adapts the quest events' signature; the quest argument is ignored.
        /// </summary>
        private void Refresh(PizzaQuest pizzaQuest)
        {
            this.Refresh();
        }

        private void Refresh()
        {
            if (Game.Services.TryGetService<PizzaService>(out PizzaService pizzaService))
            {
                if (pizzaService.QuestsManager != null)
                {
                    this.RefreshQuests(pizzaService.QuestsManager);
                }
            }
        }

        private void RefreshQuests(QuestsManager questsManager)
        {
            // True only when the manager exists and the Base category is not yet completed; a null
            // manager gives false.
            bool isBaseCategoryIncomplete = questsManager?.IsCategoryCompleted(PizzaQuestCategory.Base) == false;

            if (mainHintGameObject != null)
            {
                mainHintGameObject.SetActive(isBaseCategoryIncomplete);
            }

            if (hintsGameObjects != null)
            {
                hintsGameObjects.SetActive(isBaseCategoryIncomplete);
            }

            // The reroll hint appears only once the perk is unlocked, after Base is done, and
            // while at least one category is still unfinished.
            if (SkillSystem.TryGetPerkStatic(out RerollQuestPizzaPerk perk) && perk.IsUnlock)
            {
                if (rerollHintGameObject != null)
                {
                    this.rerollHintGameObject.SetActive(!isBaseCategoryIncomplete && !questsManager.IsAllCategoriesCompleted());
                }

                if (rerollRemainingValue != null)
                {
                    this.rerollRemainingValue.SetText(perk.UsageLeft.ToString());
                }

                if (this.IsNull())
                {
                    Debug.LogError($"{nameof(QuestsView)} is null, early return.");
                    return;
                }

                // Rebuilds the hint layout so that it resizes to fit the updated remaining-uses
                // text.
                LayoutRebuilder.ForceRebuildLayoutImmediate(rerollHintGameObject.transform as RectTransform);
            }
            else if (rerollHintGameObject != null)
            {
                rerollHintGameObject.SetActive(false);
            }

            // Each category element redraws itself from the manager; this also runs when the
            // manager is null.
            this.questCategories.ForEach(c => c.Refresh(questsManager));
        }

        private void RefreshExp(int prestige)
        {
            this.expValue.SetText(prestige.ToString());
        }

        public void OnPushNotification()
        {
            this.PushedNotification = true;
        }

        public void MarkAsRead()
        {
            this.PushedNotification = false;
        }
    }
}
