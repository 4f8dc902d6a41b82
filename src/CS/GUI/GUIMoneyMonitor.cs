/*
 * A money display: a change is shown as the new amount, with a bump unless bumping is ignored.
 */
using TMPro;
using UnityEngine;

namespace CS.GUI
{
    public class GUIMoneyMonitor : MonoBehaviour
    {
        [SerializeField] private TMP_Text label;

        public bool ShowIgnoringBumping { get; set; }

        public bool Bumped { get; private set; }

        public float Amount { get; private set; }

        public void Change(float from, float to)
        {
            Amount = to;
            Bumped = !ShowIgnoringBumping && from != to;
            label.text = to.ToString("0");
        }
    }
}
