/*
 * Fills one quest notification card with a category icon, a normal or challenge background, quest
 * and reward texts, a delayed tick animation, tier badges and a segmented progress bar. Refresh is
 * the entry point. It first calls RefreshBar, which rebuilds the bar's divider marks and the
 * newBarFillSizes table that maps a progress step to a pixel width. Refresh then looks up the
 * current step in that table and tweens the fill from the previous step's width to the current
 * one. Both marks and newBarFillSizes are rebuilt on every refresh, so RefreshBar must run before
 * the lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class PizzaQuestNotificationElement : MonoBehaviour
    {
        [SerializeField] private Image background;
        [SerializeField] private Image categoryIcon;
        [SerializeField] private Sprite normalBackground;
        [SerializeField] private Sprite challengeBackground;
        [SerializeField] private Sprite completeBackground;
        [SerializeField] private CategoryIcons categoryIcons;
        [SerializeField] private GameObject activeGameObject;
        [SerializeField] private GameObject challengeGameObject;
        [SerializeField] private List<AutoLocalizedTextMeshProUGUI> questTexts;
        [SerializeField] private List<AutoLocalizedTextMeshProUGUI> rewardExpValue;
        [SerializeField] private Animator tickAnimator;
        [SerializeField] private float tickAnimationDelay = .7f;

        [Header("Tier Info")]
        [SerializeField] private GameObject tiersGameObject;
        [SerializeField] private Image tierLeft;
        [SerializeField] private Image tierRight;
        [SerializeField] private Image tierChallenge;
        [SerializeField] private List<Sprite> tierSprites;
        [SerializeField] private List<Sprite> tierSpritesWhite;

        [Header("Bar Params")]
        [SerializeField] private Image barFill;
        [SerializeField] private int barPixels = 775;
        [SerializeField] private List<BarFillSize> barFillSizes;

        [SerializeField] private GameObject barMarkTemplate;

        [SerializeField] private int barMarkXOffset = 10;

        /// <summary>
        /// Progress-to-width table built by RefreshBar, with one entry per step from 0 to the
        /// tier's step count inclusive. Each width is step × segment width.
        /// </summary>
        private List<BarFillSize> newBarFillSizes = new List<BarFillSize>();
        /// <summary>
        /// Divider instances cloned from barMarkTemplate. They are destroyed and recreated on every
        /// RefreshBar call.
        /// </summary>
        private List<GameObject> marks = new List<GameObject>();

        [Serializable]
        private class CategoryIcons
        {
            public Sprite Base;
            public Sprite Quality;
            public Sprite Quantity;
            public Sprite Speed;
            public Sprite BarBase;
            public Sprite BarQuality;
            public Sprite BarQuantity;
            public Sprite BarSpeed;
        }

        /// <summary>
        /// This is class responsible for handle bar width in px based on current and required size of the progress
        /// </summary>
        [Serializable]
        private class BarFillSize
        {
            /// <summary>
            /// Required progress size
            /// </summary>
            public int progress;

            /// <summary>
            /// Size of progress bar in px
            /// </summary>
            public int size;
        }

        /// <summary>
        /// Splits barPixels into equal segments, one per quest needed for a tier. For example, with
        /// 775 pixels and 3 quests the segment is 258 (integer division), marks sit at x = 268 and
        /// 526, and the table holds widths 0, 258, 516 and 774 for steps 0 to 3.
        /// </summary>
        private void RefreshBar(PizzaQuest quest)
        {
            int questsPerTier = Game.Configurations.Pizza.Quests.Constants.GetCompletedQuestsPerTier(quest.Category);

            // The quests-per-tier count must be positive; zero would throw DivideByZeroException
            // here.
            int segmentSize = barPixels / questsPerTier;

            switch (quest.Category)
            {
                case PizzaQuestCategory.Base:
                    barFill.sprite = categoryIcons.BarBase;
                    break;
                case PizzaQuestCategory.Quality:
                    barFill.sprite = categoryIcons.BarQuality;
                    break;
                case PizzaQuestCategory.Quantity:
                    barFill.sprite = categoryIcons.BarQuantity;
                    break;
                case PizzaQuestCategory.Speed:
                    barFill.sprite = categoryIcons.BarSpeed;
                    break;
                default:
                    barFill.sprite = categoryIcons.BarBase;
                    break;
            }

            // Old dividers are removed first so that repeated refreshes do not pile up marks.
            for (int i = 0; i < marks.Count; i++)
                Destroy(marks[i]);

            marks.Clear();
            newBarFillSizes.Clear();

            int j = 0;

            for (j = 0; j < questsPerTier; j++)
            {
                // Only questsPerTier − 1 dividers are made, one between each pair of segments and
                // none after the last.
                if (j < questsPerTier - 1)
                {
                    GameObject mark = Instantiate(barMarkTemplate);
                    marks.Add(mark);
                    mark.SetActive(true);
                    mark.transform.SetParent(barMarkTemplate.transform.parent);
                    // Moving the mark to the first sibling makes it draw behind the later UI
                    // siblings in the same parent.
                    mark.transform.SetAsFirstSibling();
                    RectTransform markRect = (RectTransform)mark.transform;
                    // SetParent keeps the world transform and can change local scale, so the scale
                    // is reset afterwards.
                    mark.transform.localScale = Vector3.one;
                    markRect.anchoredPosition = new Vector2(barMarkXOffset + (j + 1) * segmentSize, 0f);
                }

                var bar = new BarFillSize();
                bar.progress = j;
                bar.size = j * segmentSize;
                newBarFillSizes.Add(bar);
            }
            // After the loop j equals questsPerTier, so this adds the full-bar entry that the reward
            // state (progress = questsPerTier) looks up.
            newBarFillSizes.Add(new BarFillSize { progress = j, size = j * segmentSize });
        }

        /// <summary>
        /// A null quest returns before anything is touched, so the card keeps its previous
        /// contents.
        /// </summary>
        public void Refresh(QuestsManager questsManager, PizzaQuest quest)
        {
            if (quest == null)
            {
                return;
            }

            RefreshBar(quest);

            switch (quest.Category)
            {
                case PizzaQuestCategory.Base:
                    categoryIcon.sprite = categoryIcons.Base;
                    break;
                case PizzaQuestCategory.Quality:
                    categoryIcon.sprite = categoryIcons.Quality;
                    break;
                case PizzaQuestCategory.Quantity:
                    categoryIcon.sprite = categoryIcons.Quantity;
                    break;
                case PizzaQuestCategory.Speed:
                    categoryIcon.sprite = categoryIcons.Speed;
                    break;
                default:
                    categoryIcon.sprite = categoryIcons.Base;
                    break;
            }

            bool isChallenge = quest?.Challenge == true;

            activeGameObject.SetActive(!isChallenge);
            challengeGameObject.SetActive(isChallenge);
            background.sprite = isChallenge ? challengeBackground : normalBackground;

            questTexts.ForEach(t => { t.text = quest.GetLocalization(); });
            rewardExpValue.ForEach(t =>
            {
                // Shows "<perk label> + <prestige>" when the reward has a perk, and only the
                // prestige number otherwise.
                t.text = (quest.Reward.PerkId > 0 ? Localization.Get("DLC_Pizza_quests_perk") + " + " : "")
                    + quest.Reward.Prestige;

                // Rebuilds the parent layout immediately so that the container resizes to the new
                // text in this frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)t.transform.parent);
            });


            // The tick object is turned off and turned back on after tickAnimationDelay seconds.
            // Re-enabling an Animator's object restarts it from its default state, so the tick
            // plays again after the delay.
            tickAnimator.gameObject.SetActive(false);
            Game.Coroutines.StartWaitForSeconds(() => { tickAnimator.gameObject.SetActive(true); }, tickAnimationDelay);

            PizzaQuestCategory category = quest.Category;
            var tier = questsManager.GetQuestCategoryTier(category);
            var progressInTier = questsManager.GetQuestCategoryProgressInTier(category);
            // A progress of 0 is read as a tier that was just completed (the reward state). The
            // badges then show the previous and the current tier instead of the current and the
            // next. For example, tier 2 at progress 0 uses tierSprites[1] and tierSpritesWhite[2].
            bool isReward = progressInTier == 0;

            if (tierSprites.Count > (isReward ? tier - 1 : tier))
            {
                tierLeft.sprite = tierSprites[isReward ? tier - 1 : tier];
            }

            if (tierSpritesWhite.Count > (isReward ? tier : tier + 1))
            {
                tierRight.sprite = tierSpritesWhite[isReward ? tier : tier + 1];
            }

            // Above tier 2 the right badge is replaced by the challenge badge.
            tierRight.enabled = tier <= 2;
            tierChallenge.enabled = tier > 2;

            // In the reward state the bar is drawn full, which matches the final table entry.
            progressInTier = isReward ? Game.Configurations.Pizza.Quests.Constants.GetCompletedQuestsPerTier(category) : progressInTier;

            var barSize = newBarFillSizes.FirstOrDefault(b => b.progress == progressInTier);

            if (barSize != null)
            {
                barFill.enabled = true;

                // Stops any running size tween so that it cannot overwrite the width set below.
                barFill.rectTransform.DOKill();
                // The fill starts at the previous step's width, clamped at index 0, and moves one
                // segment. With 258-pixel segments and progress 2, it starts at 258 and tweens to
                // 516 over one second.
                barFill.rectTransform.sizeDelta = new Vector2(newBarFillSizes[Mathf.Clamp(barSize.progress - 1, 0, barSize.progress)].size,
                    barFill.rectTransform.sizeDelta.y);

                // Only growth is animated; an equal or smaller width, such as progress 0 giving
                // width 0, is set at once.
                if (barSize.size > barFill.rectTransform.sizeDelta.x)
                {
                    barFill.rectTransform.DOSizeDelta(new Vector2(barSize.size, barFill.rectTransform.sizeDelta.y), 1);
                }
                else
                {
                    barFill.rectTransform.sizeDelta = new Vector2(barSize.size, barFill.rectTransform.sizeDelta.y);
                }
            }
            else
            {
                // A progress with no table entry hides the fill entirely.
                barFill.enabled = false;
            }

            // The tier badges are hidden for quests with no category.
            tiersGameObject.SetActive(category != PizzaQuestCategory.None);
        }
    }
}
