/*
 * Runs the window in which the player takes or refuses time limits on recipes. Opening it locks
 * kitchen input, stops player movement and blocks photo mode. Closing it restarts the game clock
 * and starts a fade. Only when the fade callback runs are input, movement, the pause menu and
 * photo mode released again. Declining also turns off the perks and skills tied to recipe time,
 * along with their TV order buttons, before the time manager is told that the setting changed.
 */
using System;
using System.Collections.Generic;
using CS.GUI.TV;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUITimeConstraintSelection : GUIGenericWindow
    {
        /// <summary>
        /// Length of the fade, passed to ToggleFade, after which the kitchen controls are released.
        /// </summary>
        private const float FADE_DURATION = 1f;

        [SerializeField] private Button acceptButton;
        [SerializeField] private Button declineButton;

        private void Awake()
        {
            acceptButton.onClick.AddListener(AcceptTimeConstraint);
            declineButton.onClick.AddListener(DeclineTimeConstraint);
        }

        /// <summary>
        /// Removes the same pairings that Awake added, so the buttons keep no references to a
        /// destroyed window.
        /// </summary>
        protected override void OnDestroy()
        {
            acceptButton.onClick.RemoveListener(AcceptTimeConstraint);
            declineButton.onClick.RemoveListener(DeclineTimeConstraint);
            
            base.OnDestroy();
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            Game.KitchenServices.KitchenInput.SetCursor(Game.Input.JoystickControl, !Game.Input.JoystickControl);
            Game.KitchenServices.KitchenInput.IsLocked = true;
            Game.KitchenServices.KitchenInput.PlayerMovementEnabled = false;
            LanleTix.Singleton<PhotoModeEffects>.Me.BlockPhotomode = true;
        }

        /// <summary>
        /// base.CloseWindow runs at once, while the unlocking waits for the fade callback. The
        /// player therefore stays locked for the fade duration after the window is gone.
        /// </summary>
        public override void CloseWindow()
        {
            Game.KitchenServices.KitchenInput.SetCursor(true, false);
            Game.CurrentClassicGameService.Time.timeRunning = true;
            Game.UIFacade.ToggleFade(false, FADE_DURATION, () => {
                Game.KitchenServices.KitchenInput.IsLocked = false;
                Game.KitchenServices.KitchenInput.PlayerMovementEnabled = true;
                Game.UIFacade.BlockPauseMenu(false);
                LanleTix.Singleton<PhotoModeEffects>.Me.BlockPhotomode = false;
            });
            
            base.CloseWindow();
        }

        /// <summary>
        /// The flag is set only when a classic game service exists, but the window closes in either
        /// case.
        /// </summary>
        private void AcceptTimeConstraint()
        {
            if (LanleTix.Extensions.IsNotNull(Game.CurrentClassicGameService))
            {
                Game.CurrentClassicGameService.StandardTime.SetIsRecipeTimeConstrained(true);
            }

            CloseWindow();
        }

        /// <summary>
        /// Perks and skills are disabled before the flag is cleared and
        /// OnRecipeTimeConstrainChanged is called, so whatever reacts to that notification no
        /// longer sees them active.
        /// </summary>
        private void DeclineTimeConstraint()
        {
            if (LanleTix.Extensions.IsNotNull(Game.CurrentClassicGameService))
            {
                List<TVUI> tvUIs = TVUI.GetTVs();
                
                TryDisablePerks(tvUIs);
                TryDisableSkills();
                
                var timeManager = Game.CurrentClassicGameService.StandardTime;
                Game.CurrentClassicGameService.StandardTime.SetIsRecipeTimeConstrained(false);
                timeManager.OnRecipeTimeConstrainChanged();
            }

            CloseWindow();
        }

        /// <summary>
        /// Each skill is disabled only if SkillSystem reports that it exists; a skill that is not
        /// found is skipped.
        /// </summary>
        private void TryDisableSkills()
        {
            if (SkillSystem.TryGetSkillStatic(out LongerRecipeTime longerRecipeTime))
            {
                TryDisableSkill(longerRecipeTime);
            }

            if (SkillSystem.TryGetSkillStatic(out LongerOvertime longerOvertime))
            {
                TryDisableSkill(longerOvertime);
            }
        }

        /// <summary>
        /// Each found perk is disabled, and then the matching button is deactivated on every TV
        /// order panel from the given list.
        /// </summary>
        private void TryDisablePerks(List<TVUI> TVUIs)
        {
            if (SkillSystem.TryGetPerkStatic(out ResetDishTimePerk resetDishTimePerk))
            {
                TryDisablePerk(resetDishTimePerk, () =>
                {
                    DeactivateResetButtons(TVUIs);
                });
            }

            if (SkillSystem.TryGetPerkStatic(out TimeEnhancerPerk timeEnhancerPerk))
            {
                TryDisablePerk(timeEnhancerPerk, () =>
                {
                    DeactivateEnhanceButtons(TVUIs);
                });
            }
        }

        /// <summary>
        /// The callback runs after TryDisablePerk whatever that call does.
        /// </summary>
        private void TryDisablePerk<T>(T perk, Action callback) where T : BasicPerk
        {
            perk.TryDisablePerk();
            callback?.Invoke();
        }

        private void TryDisableSkill<T>(T skill) where T : BasicSkill
        {
            skill.TryDisableSkill();
        }

        private void DeactivateResetButtons(List<TVUI> TVUIs)
        {
            foreach (TVUI tv in TVUIs)
            {
                tv.orders.DeactivateResetButton(); 
            }
        }

        private void DeactivateEnhanceButtons(List<TVUI> TVUIs)
        {
            foreach (TVUI tv in TVUIs)
            {
                tv.orders.DeactivateEnhanceButton();
            }
        }
    }
}
