/*
 * The main menu's game modes screen: it opens the leaderboards and gallarix mode screens, shows the
 * buy button of each mode whose content is not owned, and a mode's buy button reports the content
 * to analytics and watches for its purchase.
 */
using System;
using System.Collections.Generic;
using BC.GamingPlatforms;
using BCS.Analytics;
using CS.Analytics.Events;
using UnityEngine;

namespace CS.GUI
{
    public class GameModesUI : MonoBehaviour
    {
        [Serializable]
        private class ModeBuyButton
        {
            public string dlcID;
            public GameObject button;
        }

        [SerializeField] private GameObject leaderboardsScreen;
        [SerializeField] private GameObject gallarixModeScreen;
        [SerializeField] private List<ModeBuyButton> buyButtons = new List<ModeBuyButton>();

        private void OnEnable()
        {
            foreach (ModeBuyButton buyButton in buyButtons)
            {
                buyButton.button.SetActive(!(GamingPlatformManager.InAppPurchases.IsDlcPurchased(buyButton.dlcID, out bool isOwned) && isOwned));
            }
        }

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
