/*
 * Drives the pizza day clock. During PizzaTime it counts real seconds toward a configured phase
 * length and moves game time forward timeAcceleration times faster. During PizzaOverTime the clock
 * keeps running only while orders remain, and it moves to the next phase once none are left; in
 * FreeTime the clock stands still. Each day starts at noon of today's date, and the elapsed
 * seconds, day counter and current phase go into the save data.
 */
using System;
using WIUtils;
using DateTime = System.DateTime;

namespace Pizza {
	public class PizzaTimeManager : DateTimeTimeManager {
		public int CurrentDay { get; private set; }
		
		[UnityEngine.SerializeField] float timeAcceleration = 20.0f;
		float elapsedTimeSinceDayStart = 0;
		float pizzaDayTime;
		/// <summary>
		/// Real seconds left in PizzaTime; for example, 300 configured and 120 elapsed gives 180.
		/// It goes negative if elapsed time runs past the limit.
		/// </summary>
		public float SecondsTillEndOfPizzaPhase => pizzaDayTime - elapsedTimeSinceDayStart;
		
		public override void PrepareNextDay() {
			base.PrepareNextDay();
			
			elapsedTimeSinceDayStart = 0;
			CurrentDateTime = DateTime.Today.AddHours(12);
			CurrentDay += 1;
		}

		protected override void InitializeInternal(Action initialized) {
			pizzaDayTime = Game.Configurations.Pizza.Constants.PizzaTimeDayPhaseTimeInSeconds;
			CurrentDay = 0;
			initialized?.Invoke();
		}
		
		public override void ApplySaveData(TimeManagerSave timeManagerSave) {
			if (timeManagerSave is PizzaTimeManagerSaveData pizzaTimeManagerSavedData) {
				elapsedTimeSinceDayStart = pizzaTimeManagerSavedData.elapsedTime;
				CurrentDay = pizzaTimeManagerSavedData.dayCounter;
				// Game time is the day's noon moved forward by the saved real seconds times the
				// acceleration; for example, 30 s at 20 gives 600 s, which is 12:10.
				CurrentDateTime = DateTime.Today.AddHours(12).AddSeconds(elapsedTimeSinceDayStart * timeAcceleration);
				UpdateEvents(CurrentDateTime.TimeOfDay);
				
				// The phase is applied through ApplySavePhase, so no phase-changed event fires on
				// load.
				Game.CurrentPizzaGameService.PizzaDayFlow?.ApplySavePhase(pizzaTimeManagerSavedData.phase);
			}
		}

		protected override TimeManagerSave CreateSaveInstance() {
			return new PizzaTimeManagerSaveData() {
				elapsedTime = elapsedTimeSinceDayStart,
				dayCounter = CurrentDay,
				phase = Game.CurrentPizzaGameService.PizzaDayFlow?.Phase ?? PizzaDayPhase.PizzaTime,
			};
		}

		public void ResetDayTo0() {
			CurrentDay = 0;
		}

		public override void UpdateDayTime(float timeInRealSecondsSinceLastCheck) {
			if (Singleton<GameManager>.Me.GameState.HasFlag(GameState.PizzaSandbox)) { //Stops IF in sandbox.
				return;
			}
			
			base.UpdateDayTime(timeInRealSecondsSinceLastCheck);
			PizzaDayPhase dayPhase = Game.CurrentPizzaGameService.PizzaDayFlow?.Phase ?? PizzaDayPhase.PizzaTime;
			if (dayPhase == PizzaDayPhase.PizzaTime) {
				// For example, 0.5 real seconds at an acceleration of 20 moves the clock 10 game
				// seconds.
				CurrentDateTime = CurrentDateTime.AddSeconds(timeInRealSecondsSinceLastCheck * timeAcceleration);
				elapsedTimeSinceDayStart += timeInRealSecondsSinceLastCheck;
				if (elapsedTimeSinceDayStart >= pizzaDayTime) {
					SkipToNextDayPhase();
				}
			} else if (dayPhase == PizzaDayPhase.PizzaOverTime) {
				// This moves on once the open order count reaches zero; a missing service means
				// neither branch runs and the clock does not advance.
				if (Game.Services.GetService<PizzaService>()?.OrdersManager.CurrentOrders.Count == 0) {
					SkipToNextDayPhase();
				} else {
					CurrentDateTime = CurrentDateTime.AddSeconds(timeInRealSecondsSinceLastCheck * timeAcceleration);
				}
			}

			UpdateEvents(CurrentDateTime.TimeOfDay);
		}
		
		/// <summary>
		/// Phase changes go through the day flow's NextPhase, which ends the day when called in
		/// FreeTime.
		/// </summary>
		public override void SkipToNextDayPhase() {
			Game.CurrentPizzaGameService.PizzaDayFlow?.NextPhase();
		}
		
		[Serializable]
		public class PizzaTimeManagerSaveData : TimeManagerSave {
			public float elapsedTime;
			public PizzaDayPhase phase;
			public int dayCounter;
		}
	}
}
