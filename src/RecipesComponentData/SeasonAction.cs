/*
 * Seasoning step: the chosen spices are spread as flavour amounts across every product being
 * seasoned. Spices and SpiceQuantity are parallel lists kept aligned by the add and remove
 * helpers, and CountResult, GetInstructions and the workload and time estimates all read them by
 * the same index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RecipesComponentData
{
    public class SeasonAction : Action
    {
        /// <summary>
        /// Each spice pairs with the SpiceQuantity entry at the same index, shown in grams in the
        /// instructions.
        /// </summary>
        public List<ProductPartStats> Spices = new List<ProductPartStats>();
        public List<int> SpiceQuantity = new List<int>();

        public override List<int> AvailableProducts
        {
            get => availableProducts;
            set => availableProducts = value.Where(x => AdditionalEditorData.GetProductGroup(x).type.Is(ProductType.Spice)).ToList();
        }

        private void AddSpice(ProductPartStats product)
        {
            this.Spices.Add(product);
            this.OnSpiceAdded();
        }

        private void RemoveSpice(ProductPartStats product)
        {
            // The index is taken before removal so the matching quantity can be dropped too;
            // nothing changes if the spice is absent.
            int index = this.Spices.IndexOf(product);
            if (this.Spices.Remove(product))
            {
                this.OnSpiceRemoved(index);
            }
        }

        private void RemoveSpice(int index)
        {
            // An index outside the list only logs an error, and both lists stay unchanged.
            if (index < 0 || index >= this.Spices.Count)
            {
                Debug.LogError("Index out of range when trying to remove product from list.");
                return;
            }
            this.Spices.RemoveAt(index);
            this.OnSpiceRemoved(index);
        }

        protected void OnSpiceAdded()
        {
            // A quantity of 1 is added only when the lists are out of step, so a quantity already
            // present at that index is reused.
            if (this.SpiceQuantity.Count < this.Spices.Count)
            {
                this.SpiceQuantity.Add(1);
            }
        }

        protected void OnSpiceRemoved(int index)
        {
            this.SpiceQuantity.RemoveAt(index);
        }

        public override void CountResult()
        {
            ResultProducts = new List<ProductPartStats>();
            // Inputs and prep work are cloned so flavours are written to copies; items Union
            // treats as equal are cloned once.
            foreach (var prod in InputProducts.Union(InputPrepWork))
            {
                ResultProducts.Add(prod.Clone());
            }

            var resultCount = ResultProducts.Count;
            for (int i = 0; i < Spices.Count; i++)
            {
                // A spice's quantity times 100 is split evenly over the results, e.g. 2 g over 4
                // products gives 50 per product; with no results the inner loop never runs.
                float spicePerAction = SpiceQuantity[i] * 100f / resultCount;
                for (int j = 0; j < ResultProducts.Count; j++)
                {
                    // A missing flavour key starts at 0, so spices sharing a productID add up.
                    if (!ResultProducts[j].takenFlavours.ContainsKey(Spices[i].productID))
                    {
                        ResultProducts[j].takenFlavours.Add(Spices[i].productID, 0);
                    }
                    ResultProducts[j].takenFlavours[Spices[i].productID] += spicePerAction;
                }
            }
        }

        public override List<InstructionPart> GetInstructions()
        {
            List<InstructionPart> parts = new List<InstructionPart>();
            // The colon and AddNewLine on the header are used only when there are several spices.
            InstructionPart instruction = new InstructionPart()
            {
                LocId = $"desc_season_03_with",
                Suffixes = new string[] { Spices.Count > 1 ? ":" : ""},
                SuffixesColors = new TextColor[] { TextColor.Normal },
                AddNewLine = Spices.Count > 1
            };
            parts.Add(instruction);
            for (int i = 0; i < Spices.Count; i++)
            {
                instruction = new InstructionPart()
                {
                    LocId = $"product_{Spices[i].productID}",
                    ColorType = TextColor.Orange,
                    Prefix = " ",
                    Suffixes = new string[] { $" [{SpiceQuantity[i]}g]", i == Spices.Count - 1 ? "." : "," },
                    SuffixesColors = new TextColor[] { TextColor.Orange, TextColor.Normal },
                    AddNewLine = true
                };
                parts.Add(instruction);
            }
            return parts;
        }
		/// <summary>
		/// 30 workload per spice, whatever its quantity.
		/// </summary>
		public override float GetWorkLoad() => 30f * Spices.Count;
		
		public override float GetWorkTime(out float freeTime)
		{
			freeTime = 0f;
			float result = 0f;
			for (int i = 0; i < Spices.Count; i++)
			{
				result += 3f;
				// Each spice costs 3 s plus 0.8 s per gram; with the fixed 8, one 5 g spice gives
				// 3 + 4 + 8 = 15.
				result += (0.8f * SpiceQuantity[i]);
			}
			return result + 8f;
		}

		protected override void CheckForInconsistencies()
		{
			base.CheckForInconsistencies();
			if (Spices == null)
			{
				Spices = new List<ProductPartStats>();
			}
			if (SpiceQuantity == null)
			{
				SpiceQuantity = new List<int>();
			}
		}
	}
}
