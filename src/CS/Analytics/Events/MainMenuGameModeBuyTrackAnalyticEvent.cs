/*
 * Holds an analytics event that reports a game-mode content ID under the GameModeBuyTrack key, and
 * a coroutine that watches for that content to be bought. CheckBuy must be started from a
 * MonoBehaviour. Each frame it subtracts unscaled time, so pauses and time scale do not stretch
 * the window, and then asks the platform whether the pack is owned.
 */
using System.Collections;
using System.Collections.Generic;
using BC.GamingPlatforms;
using BCS.Analytics;
using UnityEngine;

namespace CS.Analytics.Events
{
    public class MainMenuGameModeBuyTrackAnalyticEvent : IAnalyticsEvent
    {
        private const string MAINMENU_EVENTDATAKEY_GAMEMODE_BUY_TRACK = "GameModeBuyTrack";

        private string DLC_ID;
        /// <summary>
        /// 60 * 70 gives a window of 4200 seconds of real time.
        /// </summary>
        private const float DLC_BUY_TIMER = 60 * 70; //Analyitcs want a 70 min number.

        public MainMenuGameModeBuyTrackAnalyticEvent(string dlcID)
        {
            this.DLC_ID = dlcID;
        }

        public Dictionary<string, object> ConvertData()
        {
            return new Dictionary<string, object> {
                { MAINMENU_EVENTDATAKEY_GAMEMODE_BUY_TRACK, this.DLC_ID }
            };
        }

        public static IEnumerator CheckBuy(string dlcName)
        {
            float timer = DLC_BUY_TIMER;

            while (timer > 0)
            {
                timer -= Time.unscaledDeltaTime;
                yield return null;

                bool isPurchased;
                // The first check comes only after one frame has passed. A check that fails simply
                // retries on the next frame. After 4200 seconds without a purchase, the coroutine
                // ends without sending anything.
                bool purchaseChecked = GamingPlatformManager.InAppPurchases.IsDlcPurchased(dlcName, out isPurchased);

                if (purchaseChecked && isPurchased)
                {
                    timer = 0;
                    AnalyticsWrapper.Instance.SendEvent(new DLCPurchasedAfterBuyButton(dlcName));
                    break;
                }
            }
        }
    }
}
