/*
 * Screen view for the pizza filters. The back button and a completed filter apply both return to
 * ViewOnBack, and Show and Hide are passed on to the PizzaFilters component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    using global::Baking.GUI.PhoneUI;

    public class PizzaFiltersView : MobileAppView
    {
        [SerializeField] private Button backButton;

        private PizzaFilters filters;

        public PizzaFilters Filters
        {
            get
            {
                // Found lazily with GetComponent; Unity's null check also treats a destroyed
                // component as missing.
                if (!filters)
                {
                    return filters = GetComponent<PizzaFilters>();
                }
                return filters;
            }
        }
        protected override void Awake()
        {
            backButton.onClick.AddListener(ShowPreviousView);
        }

        protected override void Start()
        {
            base.Start();

            // Subscribed in Start and removed in OnDestroy, so that an applied filter closes this
            // view.
            Filters.AfterApplyFilterCallback += ShowPreviousView;
        }

        protected override void OnDestroy()
        {
            RemoveButtonListeners();
            Filters.AfterApplyFilterCallback -= ShowPreviousView;
        }

        private void RemoveButtonListeners()
        {
            backButton.onClick.RemoveAllListeners();
        }

        public override void Show(bool fromRight)
        {
            base.Show(fromRight);
            Filters.Show();
        }

        public override void Hide(bool toRight)
        {
            base.Hide(toRight);
            Filters.Hide();
        }

        private void ShowPreviousView()
        {
            ViewOnBack.Show(true);
        }
    }
}
