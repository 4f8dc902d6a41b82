/*
 * A product's row in the results window: its name and its score in the shown category, or "-"
 * without one. Clicking it raises OnSelect.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUILeaderboardsSummaryProductButton : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI nameLabel;
        [SerializeField] private TextMeshProUGUI scoreLabel;

        public Action OnSelect;

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => OnSelect?.Invoke());
        }

        public void SetData(int productID, float score)
        {
            nameLabel.text = Localization.Get("product_" + productID);
            scoreLabel.text = score >= 0f ? score.ToString("P0") : "-";
        }
    }
}
