/*
 * Runs the pizza workday as phases: PizzaTime, then PizzaOverTime if orders are still open, then
 * FreeTime, and ending the day from FreeTime. Ending the day runs a coroutine that locks the UI,
 * input, audio and actions, fades into the day summary, processes end-of-day objects, waits for
 * the summary to close, then prepares and starts the next day. After that it quicksaves, fades
 * back and releases the locks in roughly reverse order. DuringNextDayCoroutine stays true for the
 * whole sequence, which lets callers such as the clock refuse to end the day twice. Phase changes
 * made through the property raise OnPhaseChanged; phases applied from a save do not.
 */
using System;
using System.Collections;
using CS.GUI;
using CS.GUI.ScreenUI;
using DarkTonic.MasterAudio;
using Pizza.GUI.DaySummary;
using UnityEngine;
using WIUtils;

namespace Pizza {
	public class PizzaDayFlowManager : DayFlowManager {
		public const float FADE_DURATION = 1f;
		
		public Action EndOfDayBegan;
		public Action EndOfDayEnded;

		private PizzaDayPhase currentPhase;
		public event Action<PizzaDayPhase> OnPhaseChanged;

		/// <summary>
		/// Setting Phase always raises OnPhaseChanged, even if the value is unchanged.
		/// </summary>
		public PizzaDayPhase Phase {
			get => currentPhase;
			private set {
				currentPhase = value;
				TriggerPhaseEvents(currentPhase);
			}
		}

		/// <summary>
		/// Restores a saved phase without raising OnPhaseChanged.
		/// </summary>
		public void ApplySavePhase(PizzaDayPhase phase) {
			currentPhase = phase;
		}
		
		void TriggerPhaseEvents(PizzaDayPhase currentPhase) {
			OnPhaseChanged?.Invoke(currentPhase);
		}

		public bool CanTakeOrders => Phase == PizzaDayPhase.PizzaTime;

		/// <summary>
		/// The flag is set before the coroutine starts, so checks made in the same frame already
		/// see the day as ending.
		/// </summary>
		public override void EndDay() {
			DuringNextDayCoroutine = true;
			Game.Coroutines.StartCoroutine(NextDayCoroutine());
		}

		IEnumerator NextDayCoroutine(Action onEnd = null) {
			EndOfDayBegan?.Invoke();

			OnStartDayEndingProcess();
			Baking.GUI.PhoneUI.PhoneController.Me?.ToggleVisible(false);
			GUIKitchen.Me.BlockPauseMenu(true);
			Singleton<AchievementsManager>.Me.ExecuteEvent(AchievementsManager.Action.NoRefundDay);
			RecipesManager.Me.active = false;

			PizzaService pizzaService;
			PizzaCustomMenuService customMenuService;
			GetPizzaAndMenuServices(out customMenuService, out pizzaService);

			// The custom menu is saved at the start of the sequence, before any of the waits.
			HandleCustomMenuAutoSave(customMenuService, out bool shouldOpenCustomRecipeMenuWindow);

			yield return new WaitForSeconds(2f);

			Game.KitchenServices.KitchenInput.DisableClick();
			yield return Game.Coroutines.StartCoroutine(CloseBoxOfStuff());
			yield return Game.Coroutines.StartCoroutine(CompleteCurrentStrategy());
			yield return Game.Coroutines.StartCoroutine(LockPlayerStand());
			Game.KitchenServices.KitchenInput.PlayerMovementEnabled = false;
			Singleton<PhotoModeEffects>.Me.BlockPhotomode = true;
			Singleton<ActionsManager>.Me.StandardActionsAreLocked = true;
			if (Game.KitchenServices.FracturedObjects.FracturedObjectsCount != 0) {
				PlayerStats.Me.AchieveMilestone(PlayerStats.Milestones.DirtyKitchenAtEndDay);
			}

			MasterAudio.MuteEverything();
			MusicManager.Me.InstantMute(MusicManager.MusicMode.Radio);
			bool fadeEnded = false;
			PizzaDaySummaryView daySummary = Game.KitchenServices?.ObjectContainer?.GetObject<PizzaDaySummaryView>();
			// OpenWindow is passed as the fade's action, and the coroutine continues only once the
			// fade reports its end through fadeEnded.
			Game.UIFacade.FadeOutIn
			(
				daySummary.OpenWindow,
				onEnd: () => fadeEnded = true,
				duration: FADE_DURATION
			);
			yield return new WaitUntil(() => fadeEnded);

			// End-of-day processing of objects runs only after the summary has been opened behind
			// the fade.
			ProcessTimersAtEndOfDay();
			ProcessInfiniteProductsAtEndOfDay();
			ProcessSwitchesAtEndOfDay();
			ProcessMicrowavesAtEndOfDay();
			ProcessPhonesAtEndOfDay();
			ProcessPerksAtEndOfDay();
			ProcessPlayerMovableAtEndOfDay();
			UnityEngine.Resources.UnloadUnusedAssets();

			// This blocks until the summary view reports Ended.
			yield return Game.Coroutines.StartCoroutine(ShowDayEndSummary(daySummary));
			if (shouldOpenCustomRecipeMenuWindow)
				yield return Game.Coroutines.StartCoroutine(PizzaUI.Me.ShowCustomMenu(customMenuService.MenuItemsManager));
			OnDayEnded();

			// StartDay sets Phase to PizzaTime, which raises OnPhaseChanged before the quicksave.
			PlayerStats.Me.ResetDailyStats();
			PrepareDay();
			StartDay();
			onEnd?.Invoke();
			RecipesManager.Me.disallowRecipeTrigger = false;
			// Because of the order, the quicksave holds the freshly started day and its phase.
			Game.SaveLoadManager.QuickSave();
			fadeEnded = false;
			// The second fade has no action; fadeEnded is reset first so the wait below does not
			// pass at once.
			Game.UIFacade.FadeOutIn
			(
				onEnd: () => fadeEnded = true,
				duration: FADE_DURATION
			);
			yield return new WaitUntil(() => fadeEnded);
			Game.KitchenServices.KitchenInput.PlayerMovementEnabled = true;
			MusicManager.Me.InstantUnmute(MusicManager.MusicMode.Radio);
			MasterAudio.UnmuteEverything();
			Singleton<PhotoModeEffects>.Me.BlockPhotomode = false;
			Singleton<ActionsManager>.Me.StandardActionsAreLocked = false;
			Game.KitchenServices.KitchenInput.EnableClick();
			RecipesManager.Me.active = true;
			ScreenGUI.Me?.RefreshOpened();
			GUIKitchen.Me.BlockPauseMenu(false);
			Baking.GUI.PhoneUI.PhoneController.Me?.ToggleVisible(true);
			
			DuringNextDayCoroutine = false;
			EndOfDayEnded?.Invoke();
		}

		/// <summary>
		/// pizzaService is whatever TryGetService returned; menuService is null when there is no
		/// pizza service or it has no custom menu.
		/// </summary>
		void GetPizzaAndMenuServices(out PizzaCustomMenuService menuService, out PizzaService pizzaService) {
			if (Game.Services.TryGetService(out pizzaService)) {
				if (pizzaService.CustomMenuService != null) {
					menuService = pizzaService.CustomMenuService;
					return;
				}
			}
			menuService = null;
		}

		/// <summary>
		/// The flag is true only when a menu service exists, its recipe threshold is reached and
		/// the menu is enabled. The named save happens only before the menu has been introduced.
		/// </summary>
		void HandleCustomMenuAutoSave(PizzaCustomMenuService menuService, out bool shouldOpenCustomRecipeMenuWindow) {
			shouldOpenCustomRecipeMenuWindow = 
				menuService != null &&
				menuService.MenuItemsManager?.IsRecipeThresholdReached == true && 
				menuService.IsMenuEnabled;

			if (menuService != null && !menuService.WasAlreadyIntroduced) {
				if (shouldOpenCustomRecipeMenuWindow) {
					Game.SaveLoadManager.Save("[Pizza] EnableCustomMenu");
				}
			}
		}

		/// <summary>
		/// One frame is skipped before the cursor is changed, and then the summary is polled every
		/// frame.
		/// </summary>
		IEnumerator ShowDayEndSummary(PizzaDaySummaryView daySummary) {
			yield return null;
			Game.KitchenServices.KitchenInput.SetCursor(false, !Game.Input.JoystickControl);
			while (!daySummary.Ended) {
				yield return null;
			}
		}

		/// <summary>
		/// Daily pizza stats and the quest counter are reset only if a PizzaService is registered;
		/// the time manager is prepared in every case.
		/// </summary>
		public override void PrepareDay() {
			if (Game.Services.TryGetService(out PizzaService pizzaService)) {
				pizzaService.PlayerStats.ResetDaily();
				pizzaService.QuestsManager.ResetDailyCounter();
			}

			Game.CurrentGameService.Time.PrepareNextDay();
		}

		public override void StartDay() {
			OnDayStarted();
			Phase = PizzaDayPhase.PizzaTime;
			Game.CurrentGameService.Time.StartDay();
		}

		/// <summary>
		/// A loaded day goes on in the phase applied from its save, without a phase event.
		/// </summary>
		public override void StartLoadedDay() {
			OnDayStarted();
			Game.CurrentGameService.Time.StartDay();
		}

		/// <summary>
		/// The return value is true only when this call ended the day. For example, PizzaTime with
		/// 0 open orders goes straight to FreeTime and returns false; with 2 open orders it goes to
		/// PizzaOverTime.
		/// </summary>
		public bool NextPhase() {
			switch (Phase) {
				case PizzaDayPhase.PizzaTime:
					// A missing service, orders manager or order list counts as zero orders.
					if ((Game.Services.GetService<PizzaService>()?.OrdersManager?.CurrentOrders?.Count ?? 0) == 0) {
						Phase = PizzaDayPhase.FreeTime;
						return false;
					}
					Phase = PizzaDayPhase.PizzaOverTime;
					break;

				case PizzaDayPhase.PizzaOverTime:
					Phase = PizzaDayPhase.FreeTime;
					break;

				case PizzaDayPhase.FreeTime:
					EndDay();
					return true;
			}
			
			return false;
		}
	}
}
