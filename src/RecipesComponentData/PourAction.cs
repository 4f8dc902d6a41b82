/*
 * Pouring step into a target container: only liquid products and liquid prep work are offered.
 * CountResult merges the added liquids with what the container already holds into one fluid and
 * then runs the base target logic. GetWorkLoad and GetWorkTime score each poured item by whether
 * its quantity is at most 40, and CheckForInconsistencies falls back to the first action target
 * when the stored container is no longer listed.
 */
using System.Collections.Generic;
using System.Linq;

namespace RecipesComponentData
{
    public class PourAction : ActionWithTarget
    {
        public override List<int> AvailableProducts
        {
            get => availableProducts;
            // Stored IDs are filtered so only liquid product groups stay selectable.
            set => availableProducts = value.Where(x => AdditionalEditorData.GetProductGroup(x).type.Is(ProductType.Liquid)).ToList();
        }

        public override List<ProductPartStats> PreviousPrepWork
        {
            get => previousPrepwork;
            set => previousPrepwork = value.Where(x => x.type.Is(ProductType.Liquid)).ToList();
        }

        public override void CountResult()
        {
            var container = InputContainer;
            // Union joins inputs, prep work and the container's current parts, skipping items it
            // treats as equal, so the result includes the existing contents.
            var allProducts = InputProducts.Union(InputPrepWork).Union(container.partStats).ToList();
            float preservationFactor = 0;
            // The out value is discarded; the mixture product group's stats serve as the base for
            // the blended fluid.
            var fluid = ProductPartStats.PrepareFluid(allProducts, AdditionalEditorData.GetProductGroup(Constants.Me.fluidInfos.MixtureID).stats, out preservationFactor, AdditionalEditorData.GameLogicMode);
            // The result is always a single fluid, set before base.CountResult runs.
            ResultProducts = new List<ProductPartStats> { fluid };
            base.CountResult();
        }

        public override List<InstructionPart> GetInstructions()
        {
            List<ProductPartStats> addedProducts = InputProducts.ToList();
            List<ProductPartStats> additionalPrepWork = InputPrepWork.ToList();
            List<InstructionPart> parts = new List<InstructionPart>();
            // AddNewLine on the header is set only when more than one product is poured.
            InstructionPart instruction = new InstructionPart()
            {
                LocId = $"desc_Pour_to",
                XValues = new string[] { $"container_{InputContainer.ID}" },
                XValuesColors = new TextColor[] { TextColor.Orange },
                Suffixes = new string[] { ":" },
                SuffixesColors = new TextColor[] { TextColor.Normal },
                AddNewLine = addedProducts.Count > 1
            };
            parts.Add(instruction);
            for (int i = 0; i < addedProducts.Count; i++)
            {
                // Each product shows its own quantity in ml; the prep-work lines below show no
                // amount.
                instruction = new InstructionPart()
                {
                    LocId = $"product_{addedProducts[i].productID}",
                    ColorType = TextColor.Orange,
                    Suffixes = new string[] { $" [{addedProducts[i].quantity}ml]", i == addedProducts.Count - 1 ? "." : "," },
                    SuffixesColors = new TextColor[] { TextColor.Orange, TextColor.Normal },
                    AddNewLine = true
                };
                parts.Add(instruction);
            }
            for (int i = 0; i < additionalPrepWork.Count; i++)
            {
                instruction = new InstructionPart()
                {
                    LocId = $"product_{additionalPrepWork[i].productID}",
                    ColorType = TextColor.Orange,
                    Suffixes = new string[] { i == additionalPrepWork.Count - 1 ? "." : "," },
                    SuffixesColors = new TextColor[] { TextColor.Normal },
                    AddNewLine = true
                };
                parts.Add(instruction);
            }

            return parts;
        }

        public override float GetWorkLoad()
        {
            float result = 0;
            for (int i = 0; i < InputProducts.Count; i++)
            {
                // Pours of 40 or less cost 60 and larger ones 50; e.g. 30 ml and 200 ml give 110.
                if (InputProducts[i].quantity <= 40)
                {
                    result += 60;
                }
                else
                {
                    result += 50;
                }
            }
            for (int i = 0; i < InputPrepWork.Count; i++)
            {
                if (InputPrepWork[i].quantity <= 40)
                {
                    result += 60;
                }
                else
                {
                    result += 50;
                }
            }
            return result;
        }

        public override float GetWorkTime(out float freeTime)
        {
            freeTime = 0f;
            float result = 0;
            for (int i = 0; i < InputProducts.Count; i++)
            {
                // Small pours take a flat 3 seconds, larger ones 0.04 s per unit, e.g. 200 ml
                // takes 8 s; with the fixed 8 at the end, 30 ml plus 200 ml gives 3 + 8 + 8 = 19.
                if (InputProducts[i].quantity <= 40)
                {
                    result += 3f;
                }
                else
                {
                    result += 0.04f * InputProducts[i].quantity;
                }
            }
            for (int i = 0; i < InputPrepWork.Count; i++)
            {
                if (InputPrepWork[i].quantity <= 40)
                {
                    result += 3f;
                }
                else
                {
                    result += 0.04f * InputPrepWork[i].quantity;
                }
            }
            return result + 8;
        }

        protected override void CheckForInconsistencies()
        {
            base.CheckForInconsistencies();
            // If the container ID is not among the asset's action targets, the first target
            // replaces it; First() throws when that list is empty.
            if (!AdditionalEditorData.Asset.ActionTargets.Any(x => x.id == InputContainer.ID  ))
            {
                InputContainer = new SerializableContainer(AdditionalEditorData.Asset.ActionTargets.First().id);
            }
        }

    }

}
