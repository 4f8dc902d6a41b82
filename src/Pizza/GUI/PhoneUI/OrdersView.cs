/*
 * Orders list screen with active and archived tabs, switched by tab buttons or the gamepad tab
 * axis. It shows the reroll count when the reroll perk is unlocked outside sandbox mode, and stays
 * current by listening to the perk's events while visible. It also carries a push-notification
 * flag that is set on push and cleared by MarkAsRead.
 */
using Baking.GUI.PhoneUI;
using CS.GUI;
using Rewired;
using TMPro;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    [AddComponentMenu("UI Pizza Orders View")]
    public class OrdersView : MobileAppView, IPushNotification
    {
        [SerializeField] private GUIButtonGroup tabs;
        [SerializeField] private ActiveOrdersPanel activeOrders;
        [SerializeField] private ArchivedOrdersPanel archivedOrders;
        [SerializeField] private GameObject rerollPanel;
        [SerializeField] private TMP_Text rerollLabel;

        public bool PushedNotification { get; private set; }

        protected override void InitView()
        {
            base.InitView();

            tabs.AddListenerToButtons(ShowCurrentTab);
        }

        protected override void OnShowView()
        {
            base.OnShowView();

            // These subscriptions are paired with removals in OnHideView, so a hidden view gets no
            // reroll updates.
            if (SkillSystem.TryGetPerkStatic(out RerollOrderPizzaPerk perk))
            {
                perk.OnPerkUnlock += RefreshReroll;
                perk.PerkReset += RefreshReroll;
                perk.PerkUsed += RefreshReroll;
            }

            activeOrders.SetupSelectionToFirstRecipe();
        }

        protected override void OnHideView()
        {
            base.OnHideView();

            if (SkillSystem.TryGetPerkStatic(out RerollOrderPizzaPerk perk))
            {
                perk.OnPerkUnlock -= RefreshReroll;
                perk.PerkReset -= RefreshReroll;
                perk.PerkUsed -= RefreshReroll;
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            // Both panels are switched off first so ShowCurrentTab turns on only the one chosen;
            // Refresh always returns to the first tab.
            activeOrders.gameObject.SetActive(false);
            archivedOrders.gameObject.SetActive(false);
            tabs.SelectIndex(0);
            ShowCurrentTab();
        }

        private void ShowCurrentTab()
        {
            // Tab 0 is active orders and tab 1 is archived; any other index leaves both hidden.
            activeOrders.gameObject.SetActive(tabs.SelectedIndex == 0);
            archivedOrders.gameObject.SetActive(tabs.SelectedIndex == 1);

            RefreshReroll();
        }

        /// <summary>
        /// Matches the perk events' bool signature. The flag is ignored because the state is read
        /// again from the perk.
        /// </summary>
        private void RefreshReroll(bool canBeUsed) => RefreshReroll();

        private void RefreshReroll()
        {
            if (SkillSystem.TryGetPerkStatic(out RerollOrderPizzaPerk perk))
            {
                // The panel stays hidden in sandbox even with the perk unlocked; the label shows
                // the uses left.
                rerollPanel.gameObject.SetActive(perk.IsUnlock && !(WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Sandbox)));
                rerollLabel.SetText(perk.UsageLeft.ToString());
            }
        }

        public void OnPushNotification()
        {
            PushedNotification = true;
        }

        public void MarkAsRead()
        {
            PushedNotification = false;
        }

        private void Update()
        {
            // Gamepad only: the negative tab axis goes back one tab and the positive axis goes
            // forward. Each press refreshes the panels and the reroll count.
            if (Active && Game.Input.JoystickControl)
            {
                ShowHintsForGamepad();

                if (Game.Input.UITabs.GetButtonDown(AxisRange.Negative))
                {
                    tabs.SelectPrevious();
                    ShowCurrentTab();
                }
                else if (Game.Input.UITabs.GetButtonDown(AxisRange.Positive))
                {
                    tabs.SelectNext();
                    ShowCurrentTab();
                }
            }
        }
    }
}
