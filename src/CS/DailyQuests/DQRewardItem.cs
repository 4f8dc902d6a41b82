/*
 * Shows one reward amount as text and hides the whole object when the amount is zero or negative.
 */
using UnityEngine;

using UnityEngine.UI;

namespace CS.DailyQuests
{
    public class DQRewardItem : MonoBehaviour
    {
        [SerializeField]
        private Text txtValue;

        public void Init(int value)
        {
            gameObject.SetActive(value > 0);
            txtValue.text = value.ToString();
        }

    }
}
