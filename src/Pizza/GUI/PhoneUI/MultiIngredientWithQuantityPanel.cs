/*
 * A list of ingredient rows with their amounts, such as a pizza's cheeses or toppings: one pooled
 * row a shown ingredient, the rows left over hidden; the displayed elements are the rows shown.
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

            private readonly List<IngredientPanelSimple> pool = new List<IngredientPanelSimple>();

            public List<IngredientPanelSimple> DisplayedElements { get; } = new List<IngredientPanelSimple>();

            public void Show(List<IngredientPanelSimple.IngredientUIData> data)
            {
                while (pool.Count < data.Count)
                {
                    pool.Add(UnityEngine.Object.Instantiate(elementPrefab, holder));
                }

                DisplayedElements.Clear();
                for (int i = 0; i < pool.Count; i++)
                {
                    pool[i].gameObject.SetActive(i < data.Count);

                    if (i < data.Count)
                    {
                        pool[i].SetData(data[i]);
                        DisplayedElements.Add(pool[i]);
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
