/*
 * Lists the available perks as pooled PerkElement rows, rebuilt when the view is shown and when
 * the language changes. Toggling a row sets that perk's unlock state and refreshes every row. The
 * first unlocked perk gets focus on show and on controller change. With a gamepad, the scroll view
 * follows the selection and the scroll bar takes stick input.
 */
using System.Collections.Generic;
using System.Linq;
using Baking.GUI.PhoneUI;
using CS.GUI;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    [AddComponentMenu("UI Pizza Perks View")]
    public class PerksView : MobileAppView
    {
        [SerializeField] private RectTransform spawningParent;
        [SerializeField] private PerkElement perkElementPrefab;

        [SerializeField] protected GUIJoystickScrollViewUpdater scrollTracker;
        [SerializeField] private Scrollbar scrollBar;

        private List<PerkElement> SpawnedPerkElements { get; set; } = new List<PerkElement>();

        private void Update()
        {
            if (Game.Input.JoystickControl)
            {
                // Selection tracking runs only while the vertical axis is at rest.
                if (Game.Input.CameraVertical.GetAxis() == 0)
                {
                    scrollTracker.Update(SpawnedPerkElements.Select(x => x.gameObject), false);
                }

                if (scrollBar.isActiveAndEnabled)
                {
                    FakeCanvasPointer.ControlVerticalScroll(scrollBar, 10.0f);
                }
            }
        }

        protected override void OnShowView()
        {
            base.OnShowView();

            UpdateView(PizzaSkillSystem.Me.GetAvailablePerks());
            Localization.OnLanguageChange += OnLanguageChange;
            Game.Input.OnControllerChanged += MeOnOnControllerChanged;
            // When no perk is unlocked, the current selection is left alone.
            if (SpawnedPerkElements.Any(x => x.AssignedPerk?.IsUnlock == true))
            {
                EventSystem.current.SetSelectedGameObject(SpawnedPerkElements.First(x => x.AssignedPerk?.IsUnlock == true).gameObject);
            }
        }

        private void MeOnOnControllerChanged(ControllerType type)
        {
            if (SpawnedPerkElements.Any(x => x.AssignedPerk?.IsUnlock == true))
            {
                EventSystem.current.SetSelectedGameObject(SpawnedPerkElements.First(x => x.AssignedPerk?.IsUnlock == true).gameObject);
            }
        }

        /// <summary>
        /// Removes the handlers added in OnShowView.
        /// </summary>
        protected override void OnHideView()
        {
            base.OnHideView();

            Localization.OnLanguageChange -= OnLanguageChange;
            Game.Input.OnControllerChanged -= MeOnOnControllerChanged;
        }

        private void OnLanguageChange(string language)
        {
            UpdateView(PizzaSkillSystem.Me.GetAvailablePerks());
        }

        private void UpdateView(List<BasicPerk> perksToDisplay)
        {
            // The pool only grows: 5 rows with 3 perks hides 2, and 7 perks instantiates 2 more.
            int spawnAddCount = perksToDisplay.Count - SpawnedPerkElements.Count;
            for (int i = 0; i < spawnAddCount; i++)
            {
                PerkElement spawned = Instantiate(perkElementPrefab, spawningParent);
                SpawnedPerkElements.Add(spawned);
            }

            for (int i = 0; i < SpawnedPerkElements.Count; i++)
            {
                if (i < perksToDisplay.Count)
                {
                    // A row re-enabled here finds no perk in OnEnable, since OnDisable cleared it.
                    // The SetData and RefreshView calls that follow fill it.
                    SpawnedPerkElements[i].gameObject.SetActive(true);
                    SpawnedPerkElements[i].SetData(perksToDisplay[i], PerkUnlockStateChangedEventHandler);
                    SpawnedPerkElements[i].RefreshView();
                }
                else
                {
                    SpawnedPerkElements[i].gameObject.SetActive(false);
                }
            }
        }

        private void PerkUnlockStateChangedEventHandler(PerkElement perkElement, bool selected)
        {
            // The toggle is written straight to the perk, then every row is refreshed, not only
            // the toggled one.
            perkElement.AssignedPerk.ForceSetUnlock(selected);
            SpawnedPerkElements.ForEach(delegate(PerkElement element)
                                        {
                                            element.RefreshView();
                                        });
        }
    }
}
