/*
 * Builds the per-serving product list: solid input products and repeated prep work are kept as
 * separate clones, while all liquids are merged into one mixture product. CountResult fills
 * ResultProducts, and GetInstructions then groups it by HashedID to print each item with its
 * summed quantity. CheckForInconsistencies keeps PrepWorkCount as long as InputPrepWork, and
 * CountResult indexes it by the position of each distinct prep-work item.
 */
using System.Collections.Generic;
using System.Linq;

namespace RecipesComponentData
{
    public class EachServingConsistsOfAction : Action
    {
        /// <summary>
        /// How many copies of each distinct prep-work item go into one serving, in the order
        /// DistinctBy(HashedID) yields them in CountResult; entries added to fill gaps start at 1.
        /// </summary>
        public List<int> PrepWorkCount;

        public override void CountResult()
        {
            // Liquids are collected apart so they can be blended into one fluid below; everything
            // else passes through as clones.
            List<ProductPartStats> otherProducts = new List<ProductPartStats>();
            List<ProductPartStats> liquids = new List<ProductPartStats>();
            foreach (var prod in InputProducts)
            {
                if (prod.type.Is(ProductType.Liquid))
                {
                    liquids.Add(prod.Clone());
                }
                else
                {
                    otherProducts.Add(prod.Clone());
                }
            }

            // Prep work is deduplicated by HashedID first, then each distinct item is cloned
            // PrepWorkCount[i] times; e.g. a count of 3 adds three clones and a count of 0 adds
            // none.
            var pwToCount = InputPrepWork.DistinctBy(x => x.HashedID).ToList();
            for (int i = 0; i < pwToCount.Count; i++)
            {
                for (int j = 0; j < PrepWorkCount[i]; j++)
                {
                    if (pwToCount[i].type.Is(ProductType.Liquid))
                    {
                        liquids.Add(pwToCount[i].Clone());
                    }
                    else
                    {
                        otherProducts.Add(pwToCount[i].Clone());
                    }
                }
            }

            // PrepareFluid combines the liquids on top of the mixture product group's stats; the
            // out temperature is not used here.
            var mixedFluids = ProductPartStats.PrepareFluid(liquids, AdditionalEditorData.GetProductGroup(Constants.Me.fluidInfos.MixtureID).stats, out float newTemp, AdditionalEditorData.GameLogicMode);
            // The mixture is added only with positive mass, so with no liquids no empty fluid
            // entry appears in the result.
            if (mixedFluids.Mass > 0)
            {
                otherProducts.Add(mixedFluids);
            }
            ResultProducts = new List<ProductPartStats>(otherProducts);

        }

        public override List<InstructionPart> GetInstructions()
        {
            List<InstructionPart> parts = new List<InstructionPart>();
            InstructionPart eachLine;
            InstructionPart instruction = new InstructionPart()
            {
                LocId = $"desc_EachServing_01",
                Suffixes = new string[] { },
                SuffixesColors = new TextColor[] { },
                AddNewLine = false
            };

            if (ResultProducts.Count > 0)
            {
                parts.Add(instruction);
            }
            // Equal HashedIDs collapse into one line whose amount is the sum over all copies, e.g.
            // three 50 g clones show as [150g]; liquids are labelled ml and everything else g.
            var IPWDisplayed = ResultProducts.DistinctBy(x => x.HashedID).ToList();
            for (int i = 0; i < IPWDisplayed.Count; i++)
            {
                var cnt = ResultProducts.Where(x => x.HashedID == IPWDisplayed[i].HashedID).Sum(x => x.quantity);
                eachLine = new InstructionPart()
                {
                    LocId = $"product_{IPWDisplayed[i].productID}",
                    ColorType = TextColor.Orange,
                    Suffixes = new string[] { $" [{cnt}{(IPWDisplayed[i].type.Is(ProductType.Liquid) ? "ml" : "g")}]", i == IPWDisplayed.Count - 1 ? "." : ", " },
                    SuffixesColors = new TextColor[] { TextColor.Orange, TextColor.Normal },
                    AddNewLine = false
                };
                // A custom name ID replaces the default product_ key for this line.
                if (!string.IsNullOrEmpty(IPWDisplayed[i].CustomNameID))
                {
                    eachLine.LocId = IPWDisplayed[i].CustomNameID;
                }
                parts.Add(eachLine);
            }

            return parts;
        }
        protected override void CheckForInconsistencies()
        {
            base.CheckForInconsistencies();
            if (PrepWorkCount == null)
            {
                PrepWorkCount = new List<int>();
            }
            // Pads with 1 or trims from the end so each InputPrepWork entry has a count; counts
            // already stored at lower indexes are kept.
            if (PrepWorkCount.Count != InputPrepWork.Count)
            {
                while (PrepWorkCount.Count < InputPrepWork.Count)
                {
                    PrepWorkCount.Add(1);
                }
                while (PrepWorkCount.Count > InputPrepWork.Count)
                {
                    PrepWorkCount.RemoveAt(PrepWorkCount.Count - 1);
                }
            }
        }
    }
}
