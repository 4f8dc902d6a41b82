/*
 * The main menu's game modes screen: it opens the leaderboards and gallarix mode screens, and a
 * mode's buy button reports the content to analytics and watches for its purchase.
 */
using BCS.Analytics;
using CS.Analytics.Events;
using UnityEngine;

namespace CS.GUI
{
    public class GameModesUI : MonoBehaviour
    {
        [SerializeField] private GameObject leaderboardsScreen;
        [SerializeField] private GameObject gallarixModeScreen;

        public void Leaderboards()
        {
            leaderboardsScreen.SetActive(true);
        }

        public void GallarixMode()
        {
            gallarixModeScreen.SetActive(true);
        }

        public void BuyGameMode(string dlcID)
        {
            AnalyticsWrapper.Instance.SendEvent(new MainMenuGameModeBuyTrackAnalyticEvent(dlcID));
            StartCoroutine(MainMenuGameModeBuyTrackAnalyticEvent.CheckBuy(dlcID));
        }
    }
}
