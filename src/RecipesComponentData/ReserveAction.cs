/*
 * Reserving step that passes chosen liquid prep work through unchanged: AvailableProducts ignores
 * assignments, so no raw products can be offered, and CountResult clears ResultProducts and
 * refills it with clones of each prep-work input.
 */
using System.Collections.Generic;
using System.Linq;

namespace RecipesComponentData
{
    public class ReserveAction : Action
    {
        public override List<int> AvailableProducts
        {
            get => availableProducts;
            // Assignments are dropped, leaving availableProducts at whatever it already holds.
            set {
            }
        }

        public override List<ProductPartStats> PreviousPrepWork
        {
            get => previousPrepwork;
            set => previousPrepwork = value.Where(x => x.type.Is(ProductType.Liquid)).ToList();
        }

        public override void CountResult()
        {
            // Clears in place rather than allocating, so ResultProducts must already exist.
            ResultProducts.Clear();
            foreach (var ip in InputPrepWork)
            {
                ResultProducts.Add(ip.Clone());
            }
        }

        public override List<InstructionPart> GetInstructions()
        {
            List<InstructionPart> parts = new List<InstructionPart>();
            // The instruction reads only the first prep-work entry, so InputPrepWork must not be
            // empty.
            InstructionPart instruction = new InstructionPart()
            {
                LocId = $"desc_Reserve",
                Suffixes = new string[] { "." },
                SuffixesColors = new TextColor[] { TextColor.Normal },
                XValues = new string[] { $"product_{InputPrepWork[0].productID}" },
                XValuesColors = new TextColor[] { TextColor.Orange },
                AddNewLine = true
            };
            parts.Add(instruction);
            return parts;
        }
    }
}
