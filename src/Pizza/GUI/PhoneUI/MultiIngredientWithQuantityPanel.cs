/*
 * A list of ingredient rows with their amounts, such as a pizza's cheeses or toppings: one pooled
 * row a shown ingredient, the rows left over hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    public class MultiIngredientWithQuantityPanel : MonoBehaviour
    {
        [Serializable]
        public class IngredientPanelsList
        {
            [SerializeField] private IngredientPanelSimple elementPrefab;
            [SerializeField] private Transform holder;

            public List<IngredientPanelSimple> DisplayedElements { get; } = new List<IngredientPanelSimple>();

            public void Show(List<IngredientPanelSimple.IngredientUIData> data)
            {
                while (DisplayedElements.Count < data.Count)
                {
                    DisplayedElements.Add(UnityEngine.Object.Instantiate(elementPrefab, holder));
                }

                for (int i = 0; i < DisplayedElements.Count; i++)
                {
                    DisplayedElements[i].gameObject.SetActive(i < data.Count);

                    if (i < data.Count)
                    {
                        DisplayedElements[i].SetData(data[i]);
                    }
                }
            }
        }

        [SerializeField] private IngredientPanelsList ingredientsList = new IngredientPanelsList();

        public IngredientPanelsList IngredientsList => ingredientsList;

        public void SetData(List<IngredientPanelSimple.IngredientUIData> data)
        {
            ingredientsList.Show(data);
        }
    }
}
