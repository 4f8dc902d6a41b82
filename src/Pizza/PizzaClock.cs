/*
 * A clickable clock that ends the day after a confirmation window, allowed only in the FreeTime
 * phase and only while no end-of-day sequence is running. It registers itself with the kitchen
 * object container for its lifetime and shows an outline and a click prompt only when ending the
 * day is allowed.
 */
using CS.GUI;

namespace Pizza {
	public class PizzaClock : Clock {
		public bool CanEndDay 
		{
			get
			{
				if (!CanBeClicked || Game.CurrentPizzaGameService.PizzaDayFlow == null) {
					return false;
				}

				return 
					!Game.CurrentPizzaGameService.PizzaDayFlow.DuringNextDayCoroutine && 
					(Game.CurrentPizzaGameService.PizzaDayFlow.Phase == PizzaDayPhase.FreeTime);
			}
		}

		public override void OnHover(bool over, bool beforeClick, bool lookForRange = true) {
			// The outline is touched only when the hover state actually changes, and only while
			// the day can be ended.
			if ((!this.IsHovered & over) || (this.IsHovered && !over)) {
				if (CanEndDay) {
					base.ShowOutline(over, beforeClick);
				}
			}
		}
		
		public override void Start() {
			base.Start();
			Game.KitchenServices?.ObjectContainer?.RegisterObject(this);
		}
		
		protected override void OnDestroy() {
			base.OnDestroy();
			Game.KitchenServices?.ObjectContainer?.UnRegisterObject(this);
		}

		public override void OnLeftClick() {
			if (CanEndDay) {
				// The confirmation window is set up with OnAccept before it opens, so accepting
				// calls EndDay.
				PizzaUI.Me?.SkipDay?.InitBeforeOpen(OnAccept, true);
				PizzaUI.Me ?.SkipDay?.OpenWindow();
			}
		}

		public void OnAccept()
		{
			Game.CurrentGameService.DayFlow?.EndDay();
		}

		void Update() {
			if (Game.KitchenServices.KitchenInput.CurrentHovered == this && CanEndDay) {
				// A click prompt with a tooltip is shown each frame while this clock is hovered
				// and the day can be ended.
				Game.Input.LeftClick.GetButtonDown(true, ("DLC_CC_tltp_clock"));
			}
		}
	}
}
