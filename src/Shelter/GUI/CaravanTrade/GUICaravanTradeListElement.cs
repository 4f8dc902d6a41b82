/*
 * One row of a caravan trade list: its button, name and quantity labels, the data it shows, and
 * whether it is its list's selected row. Clicking the button makes the list act on the row.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Shelter.GUI.CaravanTrade
{
    public class GUICaravanTradeListElement : MonoBehaviour
    {
        [SerializeField] private Button button;
        [SerializeField] private TMP_Text nameLabel;
        [SerializeField] private TMP_Text quantityLabel;

        private GUICaravanTradeWindowList list;

        public Button Button => button;

        public GUICaravanTradeListElementData Data { get; private set; }

        public bool IsSelected
        {
            get => list.SelectedElement == this;
            set => list.SelectedElement = value ? this : list.SelectedElement == this ? null : list.SelectedElement;
        }

        public void Initialize(GUICaravanTradeWindowList owner, GUICaravanTradeListElementData data)
        {
            list = owner;
            Data = data;
            Data.Updated += Refresh;
            button.onClick.AddListener(() => list.PerformAction(this));
            Refresh();
        }

        private void Refresh()
        {
            nameLabel.text = Data.Name;
            quantityLabel.text = Data.Quantity > 0 ? Data.Quantity.ToString() : string.Empty;
        }

        private void OnDestroy()
        {
            if (Data != null)
            {
                Data.Updated -= Refresh;
            }
        }
    }
}
