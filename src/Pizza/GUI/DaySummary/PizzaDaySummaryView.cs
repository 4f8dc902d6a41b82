/*
 * The summary of the ended day, a view of the pizza kitchen registered with the kitchen's objects.
 * Opening it shows its window until the player continues, which ends the summary.
 */
using UnityEngine;

namespace Pizza.GUI.DaySummary
{
    public class PizzaDaySummaryView : MonoBehaviour
    {
        [SerializeField]
        private GameObject window = null;

        public bool Ended { get; private set; }

        private void Start()
        {
            Game.KitchenServices?.ObjectContainer?.RegisterObject(this);
        }

        private void OnDestroy()
        {
            Game.KitchenServices?.ObjectContainer?.UnRegisterObject(this);
        }

        public void OpenWindow()
        {
            Ended = false;
            window.SetActive(true);
        }

        public void Continue()
        {
            window.SetActive(false);
            Ended = true;
        }
    }
}
