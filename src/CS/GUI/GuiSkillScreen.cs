/*
 * Runs the skill-spending window. Each time it opens, it rebuilds one item per accessible skill,
 * chains the items for up/down pad navigation, selects the first item and shows the remaining
 * skill points. Upgrading goes through a delegate chain that is built once: it upgrades the
 * selected skill, then refreshes the points, the items and the selected description. The content
 * is scrolled so that the selected item stays between two marker rects. Input is read every frame,
 * but only while the window is fully visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LanleTix;


namespace CS.GUI
{
    public class GuiSkillScreen : GUIGenericWindow
    {
        [SerializeField] private SelectableGUISkillItem prefabSkillItem = null;
        [SerializeField] private RectTransform content = null;
        [SerializeField] private RectTransform viewport = null;
        [SerializeField] private Text txtSkillPoints = null;
        [SerializeField] private AutoLocalizedTextMeshProUGUI btnNextLabel = null;
        [SerializeField] private RectTransform rtTop = null;
        [SerializeField] private RectTransform rtBottom = null;

        private List<GUISkillItem> spawnedSkillItems = new List<GUISkillItem>();
        private GUISkillItem selectedSkill;

        private Action onExitView;
        private Action onSkillUpgrade;

        private bool initialized = false;

        /// <summary>
        /// The window can be shown only while there is a point to spend and at least one accessible
        /// skill, so SelectDefaultSkill always finds an item at index 0.
        /// </summary>
        protected override bool CanBeShown
        {
            get => TemporalSingleton<SkillSystem>.Me.SkillPoints > 0 && TemporalSingleton<SkillSystem>.Me.GetAllAccessibleSkills().Count > 0;
        }

        protected override bool ShouldHideCursorForJoystick => true;


        public override void OpenWindow()
        {
            base.OpenWindow();
            if (!FullyVisible)
            {
                return;
            }
            Init();
            PrepareView();
        }

        public void UpgradeSkillAction()
        {
            onSkillUpgrade?.Invoke();
        }

        public void ExitViewAction()
        {
            onExitView?.Invoke();
        }

        /// <summary>
        /// Guards the delegate setup so that reopening the window does not add UpgradeSkill and the
        /// refreshes to onSkillUpgrade a second time, which would upgrade twice per press.
        /// </summary>
        private void Init()
        {
            if (initialized)
            {
                return;
            }

            initialized = true;
            SetExitAction();
            SetUpgradeAction();
        }

        private void SetExitAction()
        {
            onExitView = CloseWindow;
        }

        /// <summary>
        /// The order matters: the upgrade must finish before the point count, the item states and
        /// the selected description are read back for display.
        /// </summary>
        private void SetUpgradeAction()
        {
            onSkillUpgrade = UpgradeSkill;
            onSkillUpgrade += RefreshAvailablePoints;
            onSkillUpgrade += RefreshSkillItems;
            onSkillUpgrade += RefreshSelectedSkillItemDescription;
        }

        /// <summary>
        /// Runs on every open, so the item list, navigation, selection and point count always
        /// reflect the current SkillSystem state.
        /// </summary>
        private void PrepareView()
        {
            SpawnSkillItems();
            SetPadNavigation();
            SelectDefaultSkill();
            RefreshAvailablePoints();
            Game.KitchenServices.KitchenInput.SetCursor(false, !Game.Input.JoystickControl);
            // The next-button label reads "choose recipes" when the end-of-day recipe unlock
            // window is due, and "next day" otherwise, with an arrow icon appended in both cases.
            btnNextLabel.text = TemporalSingleton<UnlockRecipeAtEndDayManager>.Me.ShouldShowWindow()
                ?Localization.Get("ui_choose_recipes") + TextIconsBank.Me.textIconArrow
                :Localization.Get("ui_next_day") + TextIconsBank.Me.textIconArrow;
        }

        /// <summary>
        /// Destroys the items from the previous opening before spawning fresh ones, so repeated
        /// opens do not stack duplicates under content.
        /// </summary>
        private void SpawnSkillItems()
        {
            foreach (GUISkillItem item in spawnedSkillItems)
            {
                Destroy(item.gameObject);
            }
            spawnedSkillItems.Clear();

            foreach (BasicSkill skill in TemporalSingleton<SkillSystem>.Me.GetAllAccessibleSkills())
            {
                var go = Instantiate(prefabSkillItem, content);
                go.SetData(skill);
                go.SetClickAction(SelectSkill);

                spawnedSkillItems.Add(go);
            }
        }

        /// <summary>
        /// Builds an explicit vertical chain: each button points up to the previous item and down
        /// to the next. The first item has no up link and the last has no down link, so pad
        /// navigation stops at the ends instead of wrapping.
        /// </summary>
        private void SetPadNavigation()
        {
            for (int i = 0; i < spawnedSkillItems.Count; ++i)
            {
                Navigation nav = new Navigation();
                nav.mode = Navigation.Mode.Explicit;

                if (i - 1 >= 0)
                {
                    nav.selectOnUp = spawnedSkillItems[i-1].MyButton;
                }

                if (i + 1 < spawnedSkillItems.Count)
                {
                    nav.selectOnDown = spawnedSkillItems[i+1].MyButton;
                }

                spawnedSkillItems[i].MyButton.navigation = nav;
            }
        }

        private void SelectDefaultSkill()
        {
            SelectSkill(spawnedSkillItems[0]);
            EventSystem.current.SetSelectedGameObject(spawnedSkillItems[0].gameObject);
        }

        private void RefreshAvailablePoints()
        {
            txtSkillPoints.text = TemporalSingleton<SkillSystem>.Me.SkillPoints.ToString();
        }

        /// <summary>
        /// Selecting the current item again reapplies the selected visuals and the scroll after
        /// every item has refreshed its own state.
        /// </summary>
        private void RefreshSkillItems()
        {
            foreach (GUISkillItem item in spawnedSkillItems)
            {
                item.RefreshSkillItem();
            }

            SelectSkill(selectedSkill);
        }
        
        private void RefreshSelectedSkillItemDescription()
        {
            selectedSkill.RefreshLocalization();
        }

        private void SelectSkill(GUISkillItem skillItem)
        {
            foreach (GUISkillItem item in spawnedSkillItems)
            {
                item.SetSelected(item == skillItem);
            }

            selectedSkill = skillItem;
            UpdateScrollView(selectedSkill.RTTop, selectedSkill.RTBottom);
        }

        /// <summary>
        /// Compares world-space y positions of the item's top and bottom rects with the window's
        /// rtTop and rtBottom markers, allowing a tolerance of 10 units. For example, an item
        /// bottom at y 40 against a marker at 100 gives -60, so content moves up 60. The top check
        /// runs only when the bottom did not need a correction.
        /// </summary>
        private void UpdateScrollView(RectTransform top, RectTransform bottom)
        {
            float bottomPos = bottom.position.y - rtBottom.position.y;
            float topPos = top.position.y - rtTop.position.y;

            if(bottomPos < -10f)
            {
                content.transform.Translate(new Vector3(0f, -bottomPos));
            }

            else if(topPos > 10)
            {
                content.transform.Translate(new Vector3(0f, -topPos));
            }
        }

        private void UpgradeSkill()
        {
            if (selectedSkill != null)
            {
                selectedSkill.Skill.Upgrade();
            }
        }

        private void Update()
        {
            if (!FullyVisible)
            {
                return;
            }

            // SpecialAction upgrades the selected skill and Accept closes the window. Only one of
            // them is handled per frame, and the upgrade wins.
            if (Game.Input.SpecialAction.GetButtonDown())
            {
                UpgradeSkillAction();
            }
            else if(Game.Input.Accept.GetButtonDown())
            {
                ExitViewAction();
            }
        }
    }
}
