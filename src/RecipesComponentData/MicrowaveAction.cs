/*
 * Microwave step of the shared thermal action: it sets the thermal type to microwaving, while
 * GetInstructions always returns an empty list, so this step adds no instruction text of its own.
 */
using System.Collections.Generic;

namespace RecipesComponentData
{
    public class MicrowaveAction : ThermalAction
    {
        /// <summary>
        /// The thermal type is what distinguishes this step from the other heating steps.
        /// </summary>
        public override GoodnesType thermalType => GoodnesType.ThermalMicrowave;

        public override List<InstructionPart> GetInstructions()
        {
            List<InstructionPart> parts = new List<InstructionPart>();
            InstructionPart instruction = new InstructionPart()
            {
                LocId = "lalala nie ma AjDi",
                Suffixes = new string[] { "." },
                SuffixesColors = new TextColor[] { TextColor.Normal },
                XValues = new string[] { $"{this.heatingTime}s" },
                XValuesColors = new TextColor[] { TextColor.Green },
                AddNewLine = this.InputProducts.Count > 1
            };
            return parts;
        }
    }
}
