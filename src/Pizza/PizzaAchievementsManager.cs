/*
 * Turns gameplay events into platform stats and achievements. Initialize subscribes to order
 * collection, order and quest rerolls, quest completion and, if a day flow exists, day end.
 * Deinitialize removes the same subscriptions. Counter achievements are advanced through stats
 * named with a suffix, and quest completion sets bits in mask stats keyed by quest ID. Orders are
 * checked against the summary history for streaks and one-day runs. After every event a delayed
 * coroutine counts the unlocked pizza achievements and unlocks the platinum one once every other
 * is unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BC.GamingPlatforms;
using UnityEngine;
using WIUtils;
using static WIUtils.Utils;
using GamingPlatformManager = BC.GamingPlatforms.GamingPlatformManager;

namespace Pizza
{
    public class PizzaAchievementsManager
    {
        /// <summary>
        /// Maps product category names to the achievement each one unlocks. It is filled in
        /// Initialize from configuration, or left empty if any link of that configuration chain is
        /// null.
        /// </summary>
        private Dictionary<string, string> productCategoriesThatHaveAchievements = new Dictionary<string, string>();

        private const string pizzaAchievementsPrefix = "PIZZA_";
        /// <summary>
        /// Appended to an achievement ID to name its counter stat, e.g. PIZZA_SERVED_PIZZAS
        /// advances PIZZA_SERVED_PIZZAS_COUNTER.
        /// </summary>
        private const string achievementStatSuffix = "_COUNTER";
        /// <summary>
        /// Prefixed to a mask achievement name to name its bit stat, e.g. PIZZA_QUESTS_ALL uses
        /// MASK_PIZZA_QUESTS_ALL.
        /// </summary>
        private const string achievementMaskPrefix = "MASK_";
        private const string questBranchPrefix = "PIZZA_QUESTS";
        private const string challengeQuestsPrefix = "PIZZA_QUESTS_CHALLENGE";
        private const string platinumAchievementID = "PIZZA_AMELINIUM";
        /// <summary>
        /// Seconds of unscaled real time that the platinum check waits before reading unlock
        /// states, so pausing or slowing game time does not stretch it.
        /// </summary>
        private const float platinumUnlockDelay = 2.3f;
        
        public void Deinitialize(PizzaService owner)
        {
            // Removes exactly the handlers Initialize added. The day-end handler is removed only
            // if a day flow exists, matching the condition under which it was added.
            owner.OrdersManager.OrderRerolled -= ProgressRerollOrdersAchievement;
            owner.QuestsManager.QuestRerolled -= ProgressRerollQuestsAchievement;
            owner.OrdersSummaryManager.OnCollectOrder -= ProgressServePizzaAchievements;
            owner.QuestsManager.QuestCompleted -= ProgressQuestsAchievements;

            if (Game.CurrentPizzaGameService.PizzaDayFlow != null)
            {
                Game.CurrentPizzaGameService.PizzaDayFlow.DayEnded -= ProgressDaysOfWorkAchievement;
            }

            productCategoriesThatHaveAchievements = null;
        }
        
        public void Initialize(PizzaService owner)
        {
            owner.OrdersSummaryManager.OnCollectOrder += ProgressServePizzaAchievements;
            owner.OrdersManager.OrderRerolled += ProgressRerollOrdersAchievement;
            owner.QuestsManager.QuestRerolled += ProgressRerollQuestsAchievement;
            owner.QuestsManager.QuestCompleted += ProgressQuestsAchievements;
            if (Game.CurrentPizzaGameService.PizzaDayFlow != null)
            {
                Game.CurrentPizzaGameService.PizzaDayFlow.DayEnded += ProgressDaysOfWorkAchievement;
            }

            productCategoriesThatHaveAchievements = Game.Configurations?.Pizza?.AchievementsConfiguration?.GetProductCategoriesAchievements() ?? new Dictionary<string, string>();
        }

        private void ProgressQuestsAchievements(PizzaQuest pizzaQuest)
        {
            // A quest is either a challenge quest or a normal one, so only one of these two calls
            // acts. The platinum check runs in both cases.
            ProgressChallengeQuestsAchievements(pizzaQuest);
            ProgressNormalQuestsAchievements(pizzaQuest);
            
            PerformAllAchievementsDoneCheck();
        }

        private int[] GetQuestCategoryBitMask(PizzaQuestCategory pizzaQuestCategory)
        {
            // Only non-challenge quests of the given category feed the mask. With none, an empty
            // array is returned without calling GetBitMask.
            var allActiveQuestsInCategory = Game.Configurations.Pizza.Quests.AllQuests.Where(questData =>
                questData.Category == pizzaQuestCategory && !questData.Challenge);
            if (allActiveQuestsInCategory.Count() > 0)
            {
                return GetBitMask(allActiveQuestsInCategory.Select(questdata => questdata.Id));
            }

            return new int[0];
        }

        private void UpdateAchievementMaskStat(string achievementName, int index, int[] data)
        {
            // Passes the platform helper the mask stat name, the quest ID as the bit index, and
            // the achievement name paired with the quest mask.
            GamingPlatformUtils.UpdateBitStat(GamingPlatformManager.StatsAchievements, achievementMaskPrefix + achievementName, true,
                index, new KeyValuePair<string, int[]>( achievementName, data));
        }

        private void PerformAllAchievementsDoneCheck()
        {
            // Each call starts its own coroutine, so several checks can be pending at once when
            // events arrive close together.
            Game.Coroutines.StartCoroutine(CheckAllAchievementsCoroutine());
        }

        private void ProgressNormalQuestsAchievements(PizzaQuest pizzaQuest)
        {
            // Challenge quests and the Default category never feed the normal masks. A quest of
            // category X updates PIZZA_QUESTS_X and PIZZA_QUESTS_ALL.
            if (!pizzaQuest.Challenge && pizzaQuest.Category != PizzaQuestCategory.Default)
            { 
                var achievementCategoryName = $"{questBranchPrefix}_{pizzaQuest.Category}";
                //Update mask for category achievement
                UpdateAchievementMaskStat(achievementCategoryName, pizzaQuest.Id, GetQuestCategoryBitMask(pizzaQuest.Category));
            
                //Update mask for all-categories achievement
                var allActiveQuests = Game.Configurations.Pizza.Quests.AllQuests.Where(data =>
                    !data.Challenge && data.Category != PizzaQuestCategory.Default);
                // The all-categories mask is built from every non-challenge quest outside Default,
                // so its ID set is the union of the IDs used by all the category masks.
                UpdateAchievementMaskStat($"{questBranchPrefix}_ALL", pizzaQuest.Id, GetBitMask(allActiveQuests.Select(data => data.Id)));
            }
        }

        private void CheckAllChallengeQuestsDone(int questID)
        {
            var activeChallengeQuests =
                Game.Configurations.Pizza.Quests.AllQuests.Where(questData => questData.Challenge);
            // No stat is updated when the configuration has no challenge quests.
            if (activeChallengeQuests.Count() > 0)
            {
                UpdateAchievementMaskStat("PIZZA_CHALLENGE_QUESTS_ALL", questID, GetBitMask(activeChallengeQuests.Select(data => data.Id)));
            }
        }

        private void ProgressChallengeQuestsAchievements(PizzaQuest pizzaQuest)
        {
            if (pizzaQuest.Challenge)
            {
                // A challenge quest unlocks its category achievement directly, e.g.
                // PIZZA_QUESTS_CHALLENGE_X, and then sets its bit in the all-challenges mask.
                GamingPlatformManager.StatsAchievements.UnlockAchievement(challengeQuestsPrefix + "_" + pizzaQuest.Category);
                CheckAllChallengeQuestsDone(pizzaQuest.Id);
            }
        }

        private void ProgressDaysOfWorkAchievement()
        {
            ProgressAchievement("PIZZA_WORKED_DAYS");
            
            PerformAllAchievementsDoneCheck();
        }

        private IEnumerator CheckAllAchievementsCoroutine()
        {
            yield return new WaitForSecondsRealtime(platinumUnlockDelay);
            // Takes every configured achievement whose key contains PIZZA_ anywhere, the platinum
            // one included, and counts how many are unlocked. A query that reports failure is not
            // counted.
            var platinumUnlockConditionTypes = GamingPlatformManager.Settings.GetEntries(GPSettingsType.Achievements)
                .Where(a => a.gameKey.Contains(pizzaAchievementsPrefix)).ToList();
            var unlockedAchievementsCount = 0;
            var isAchievementUnlocked = false;
            foreach (var platinumUnlockCondition in platinumUnlockConditionTypes)
            {
                if (GamingPlatformManager.StatsAchievements.IsAchievementUnlocked(platinumUnlockCondition.gameKey, ref isAchievementUnlocked) && isAchievementUnlocked)
                {
                    unlockedAchievementsCount++;
                }
            }

            // Example: 30 matching entries with 29 unlocked pass this test. The platinum
            // achievement is then unlocked only if it is one of the entries and still locked,
            // which makes the 29 exactly all the others.
            if (platinumUnlockConditionTypes.Count > 0 && unlockedAchievementsCount == platinumUnlockConditionTypes.Count - 1)
            {
                //platinum count for all achievements + platinum achivment, but platinium achiv it selv is not yet unlocked, we can unlock
                var isPlatinumUnlocked = false;
                if (platinumUnlockConditionTypes.Any(a => a.gameKey == platinumAchievementID) && GamingPlatformManager.StatsAchievements.IsAchievementUnlocked(platinumAchievementID, ref isPlatinumUnlocked) && !isPlatinumUnlocked)
                {
                    GamingPlatformManager.StatsAchievements.UnlockAchievement(platinumAchievementID); 
                }
            }
        }
        private void ProgressServePizzaAchievements(PizzaOrder pizzaOrder, OrderSummaryData summaryData, PizzaBase pizzaBase)
        {
            ProgressAchievement("PIZZA_SERVED_PIZZAS");
            // Every served pizza advances the served counter, and a perfect one also advances the
            // perfect-orders counter. An order whose components all failed unlocks the
            // failed-order achievement.
            if (summaryData.IsPerfect())
            {
                ProgressAchievement($"PIZZA_PERFECT_ORDERS");
            }

            if (summaryData.AllComponentsFailed())
            {
                GamingPlatformManager.StatsAchievements.UnlockAchievement("PIZZA_FAILED_ORDER"); 
            }

            // Runs for every served pizza, before the gold-star check, and reads a history that
            // already contains this order.
            CheckConsecutiveOrdersAchievements();

            // The threshold falls back to 4 when any link of the configuration chain is null.
            // Order-type and ingredient-category achievements need at least that many gold stars,
            // so 3 stars skips both.
            var goldStarMinimum = Game.Configurations?.Pizza?.AchievementsConfiguration?.PizzaAchievementConstants
                ?.OrdersMinGoldStarsToCompleteQuest ?? 4f;
            var numberOfCurrentlyGoldStars = summaryData.GetNumberOfGoldStars();
            if (numberOfCurrentlyGoldStars >= goldStarMinimum)
            {
                CheckOrdersTypesAchievements(pizzaOrder.OrderId);
                CheckOrderProductCategoriesAchievements(pizzaOrder.Ingredients, pizzaBase);
            }
            
            PerformAllAchievementsDoneCheck();
        }

        private void CheckOrdersTypesAchievements(int orderID)
        {
            var achievementID = string.Empty;
            // Unlocks only when the configuration exists, maps this order ID to an achievement,
            // and the mapped ID is not empty.
            if (Game.Configurations?.Pizza?.AchievementsConfiguration?.TryGetOrderAchievement(orderID, out achievementID) is true && !string.IsNullOrEmpty(achievementID))
            {
                GamingPlatformManager.StatsAchievements.UnlockAchievement(achievementID);
            } 
        }

        private void CheckOrderProductCategoriesAchievements(IReadOnlyCollection<int> inputProductIDs, PizzaBase pizzaBase)
        {
            foreach (var productID in inputProductIDs)
            {
                // An ordered product counts only if a product with that ID is actually on the
                // pizza. Each of its categories for the current content IDs that appears in the
                // map unlocks the mapped achievement.
                if (pizzaBase.PizzaIngredientsComponent.AttachedProducts.Any(prod => prod.ProductID == productID))
                {
                    foreach (var category in Game.Configurations.Common.Products.GetProductCategories(productID, WIUtils.Singleton<GameManager>.Me.CurrentContentIDs))
                    {
                        if (productCategoriesThatHaveAchievements.ContainsKey(category))
                        {
                            GamingPlatformManager.StatsAchievements.UnlockAchievement(productCategoriesThatHaveAchievements[category]); 
                        }
                    }
                }
            }
        }
        
        private void Check4ConsecutivePerfectOrders(OrdersSummaryManager ordersSummaryManager)
        {
            if (ordersSummaryManager == null)
                return;

            var numberOfOrders = 4;
            var ordersData = ordersSummaryManager.GetHistory(numberOfOrders);

            // GetHistory returns the whole history when it holds fewer than 4 orders, so this
            // count check rejects short histories. Past it, the last 4 orders must all be perfect.
            if (ordersData.Count < numberOfOrders)
                return;

            var isAnyNotPerfectOrder = ordersData.Any(orderData => !orderData.IsPerfect());

            if (isAnyNotPerfectOrder)
                return;
            
            GamingPlatformManager.StatsAchievements.UnlockAchievement( "PIZZA_PERFECT_ORDER_STREAK");
        }
        
        private void CheckConsecutiveOrdersAchievements()
        {
            if (Game.Services.TryGetService(out PizzaService pizzaService))
            {
                Check4ConsecutivePerfectOrders(pizzaService.OrdersSummaryManager);
                // The ten-in-a-day check is skipped while the game state has the Sandbox flag. The
                // perfect streak is checked in every mode.
                if (!WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Sandbox))
                {
                    Check10PizzasInOneDay(pizzaService.OrdersSummaryManager);
                }
            }
        }
        
        private void Check10PizzasInOneDay(OrdersSummaryManager ordersSummaryManager)
        {
            if (ordersSummaryManager == null)
                return;

            var numberOfOrders = 10;
            var ordersData = ordersSummaryManager.GetHistory(numberOfOrders);

            if (ordersData.Count < numberOfOrders)
                return;

            // The newest of the last 10 orders sets the day. For example, nine orders on day 3
            // followed by one on day 4 fail the check.
            var lastOrderDay = ordersData.Last().Day;

            var isAnyNextDayOrder = ordersData.Any(orderData => orderData.Day != lastOrderDay);

            if (isAnyNextDayOrder)
                return;
            
            GamingPlatformManager.StatsAchievements.UnlockAchievement( "PIZZA_TEN_IN_A_DAY");
        }

        private void ProgressAchievement(string achievementId, int value = 1)
        {
            // Adds value, 1 by default, to the stat named by the achievement ID plus _COUNTER.
            GamingPlatformManager.StatsAchievements
                .IncrementStatForAchievements(achievementId + achievementStatSuffix, value);
            Debug.Log("PIZZA ACHIEVEMENTS PROGRESS: " + achievementId);
        }

        private void ProgressRerollOrdersAchievement(PizzaOrder order, PizzaOrder newOrder)
        {
            // Counts every reroll, whatever the old and new orders are.
            ProgressAchievement("PIZZA_REROLL_ORDERS");
            
            PerformAllAchievementsDoneCheck();
        }

        private void ProgressRerollQuestsAchievement(PizzaQuest quest)
        {
            ProgressAchievement("PIZZA_REROLL_QUESTS");
            
            PerformAllAchievementsDoneCheck();
        }
    }
}
