/*
 * Garnish step: only garnish-type products and prep work can be offered, and each distinct input
 * is repeated by its own count. ProductCount follows InputProducts through the add and remove
 * hooks, while PrepWorkCount is rebuilt to all ones whenever the number of distinct prep-work
 * items changes. CountResult, GetInstructions and GetWorkTime read these counts by the index of
 * the deduplicated lists.
 */
using System.Collections.Generic;
using System.Linq;

namespace RecipesComponentData
{
    public class GarnishAction : Action
    {
        /// <summary>
        /// Copies per distinct input product; a newly added product starts at 1.
        /// </summary>
        public List<int> ProductCount;
        public List<int> PrepWorkCount;

        public override List<int> AvailableProducts
        {
            get => base.AvailableProducts;
            // The setter filters incoming IDs, keeping only those whose product group is a
            // garnish.
            set => base.AvailableProducts = value.Where(x => AdditionalEditorData.GetProductGroup(x).type.Is(ProductType.Garnish)).ToList();
        }

        public override List<ProductPartStats> PreviousPrepWork
        {
            get => base.PreviousPrepWork;
            // Only garnish-type prep work from earlier steps is kept as selectable.
            set => base.PreviousPrepWork = value.Where(x => x.type.Is(ProductType.Garnish)).ToList();
        }

		public override void CountResult()
		{
			this.ResultProducts = new List<ProductPartStats>();
			// Each distinct product, by HashedID, is cloned ProductCount[i] times; e.g. a count of
			// 2 puts two clones into the result.
			List<ProductPartStats> uniqueProducts = InputProducts.DistinctBy(d => d.HashedID).ToList();
			for (int i = 0; i < uniqueProducts.Count; i++)
			{
				for (int j = 0; j < ProductCount[i]; j++)
				{
					ResultProducts.Add(uniqueProducts[i].Clone());
				}
			}
			List<ProductPartStats> uniquePrepWork = InputPrepWork.DistinctBy(d => d.HashedID).ToList();
			for (int k = 0; k < uniquePrepWork.Count; k++)
			{
				for (int l = 0; l < PrepWorkCount[k]; l++)
				{
					ResultProducts.Add(uniquePrepWork[k].Clone());
				}
			}
		}

        protected override void OnProductAdded()
        {
            base.OnProductAdded();
            // A repeat of a product already in the list keeps that product's count.
            if (InputProducts.Count(d => d.HashedID == InputProducts.Last().HashedID) == 1)
            {
                ProductCount.Add(1);
            }
        }

        protected override void OnProductRemoved(int index)
        {
            base.OnProductRemoved(index);
            // The count goes only with the last copy of a product, from that product's place among
            // the distinct ones, so later counts shift down with their products.
            if (InputProducts.DistinctBy(d => d.HashedID).Count() < ProductCount.Count)
            {
                ProductCount.RemoveAt(InputProducts.Take(index).DistinctBy(d => d.HashedID).Count());
            }
        }

		public override List<InstructionPart> GetInstructions()
		{
			List<InstructionPart> parts = new List<InstructionPart>();
			List<ProductPartStats> uniqueProducts = InputProducts.DistinctBy(d => d.HashedID).ToList();
			for (int i = 0; i < uniqueProducts.Count; i++)
			{
				// Shown grams are the product's quantity times its count, e.g. 5 g with a count of
				// 3 shows [15g]; the last product line ends with a period.
				InstructionPart productLine = new InstructionPart
				{
					LocId = "desc_garnish_01_with",
					XValues = new string[]
					{
						"product_" + uniqueProducts[i].productID
					},
					XValuesColors = new TextColor[]
					{
						TextColor.Orange
					},
					Suffixes = new string[]
					{
						" [" + uniqueProducts[i].quantity * ProductCount[i] + "g]",
						(i == uniqueProducts.Count - 1) ? "." : ","
					},
					SuffixesColors = new TextColor[]
					{
						TextColor.Orange,
						TextColor.Normal
					},
					AddNewLine = true
				};
				parts.Add(productLine);
			}
			List<ProductPartStats> uniquePrepWork = InputPrepWork.DistinctBy(d => d.HashedID).ToList();
			for (int i = 0; i < uniquePrepWork.Count; i++)
			{
				InstructionPart prepWorkLine = new InstructionPart
				{
					LocId = "desc_garnish_01_with",
					XValues = new string[]
					{
						"product_" + uniquePrepWork[i].productID
					},
					XValuesColors = new TextColor[]
					{
						TextColor.Green
					},
					Suffixes = new string[]
					{
						(i == PrepWorkCount.Count - 1) ? "." : ","
					},
					SuffixesColors = new TextColor[]
					{
						TextColor.Normal
					},
					AddNewLine = true
				};
				parts.Add(prepWorkLine);
			}
			return parts;
		}

		public override float GetWorkTime(out float freeTime)
		{
			freeTime = 0f;
			// Half a second per garnish copy plus a fixed 8; e.g. counts 2 and 4 give 0.5 × 6 + 8
			// = 11.
			return 0.5f * this.ProductCount.Sum() + 8f;
		}

        protected override void CheckForInconsistencies()
        {
            base.CheckForInconsistencies();
            if (ProductCount == null)
            {
                ProductCount = new List<int>();
            }
            if (PrepWorkCount == null)
            {
                PrepWorkCount = new List<int>();
            }
            // When the number of distinct prep-work items changes, every prep-work count resets to
            // 1 and earlier choices are lost.
            if (InputPrepWork.DistinctBy(d => d.HashedID).Count() != PrepWorkCount.Count)
            {
                PrepWorkCount.Clear();
                InputPrepWork.DistinctBy(d => d.HashedID).ToList().ForEach(d => PrepWorkCount.Add(1));
            }
        }
    }
}
