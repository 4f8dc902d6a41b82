/*
 * Peeling step that ignores any chosen inputs: CountResult replaces both InputProducts and
 * ResultProducts with one egg taken from the product group that selectedType points to. Workload
 * and time are fixed and do not depend on quantity.
 */
using System.Collections.Generic;

namespace RecipesComponentData
{
    public class PeelTheEggAction : Action
    {
        private int eggID = 162;
        private int monsterEggID = 5062;
        /// <summary>
        /// Selected egg kind; Monster picks monsterEggID and every other value falls back to eggID.
        /// </summary>
        private CrackTheEggAction.EggTypes selectedType;

        public override void CountResult()
        {
            var egg = AdditionalEditorData.GetProductGroup(GetEggID());
            // The egg is created at its group's default quantity, and the result holds a separate
            // clone of that input.
            var prod = egg.stats.CloneToPartStats(egg.id, egg.type, egg.stats.quantity);
            InputProducts = new List<ProductPartStats>();
            ResultProducts = new List<ProductPartStats>();
            InputProducts.Add(prod);
            ResultProducts.Add(prod.Clone());
        }

        private int GetEggID()
        {
            switch (this.selectedType)
            {
                default:
                    return this.eggID;
                case CrackTheEggAction.EggTypes.Monster:
                    return this.monsterEggID;
            }
        }

        public override List<InstructionPart> GetInstructions()
        {
            List<InstructionPart> parts = new List<InstructionPart>();
            InstructionPart instruction = new InstructionPart()
            {
                LocId = $"desc_peel",
                Suffixes = new string[] { },
                SuffixesColors = new TextColor[] { },
                XValues = new string[] { },
                XValuesColors = new TextColor[] { },

            };
            parts.Add(instruction);
            return parts;
        }

        public override float GetWorkLoad() => 20;

        public override float GetWorkTime(out float freeTime)
        {
            freeTime = 0f;
            // A fixed 8.5 seconds with no free time.
            return 0.5f + 8f;
        }
    }
}
