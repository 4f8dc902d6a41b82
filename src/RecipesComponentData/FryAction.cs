/*
 * Frying step of the shared thermal action: it sets the thermal type to frying and emits one
 * instruction line with the heating time in seconds, using the for-each-side text when bothSides
 * is set.
 */
using System.Collections.Generic;

namespace RecipesComponentData
{
    public class FryAction : ThermalAction
    {
        public override GoodnesType thermalType => GoodnesType.ThermalFrying;

        public override List<InstructionPart> GetInstructions()
        {
            List<InstructionPart> parts = new List<InstructionPart>();
            // The time is shown as a green value, e.g. heatingTime 90 gives "90s", followed by a
            // period.
            InstructionPart instruction = new InstructionPart()
            {
                LocId = this.bothSides ? "desc_fry_03_forEachSide" : "desc_fry_02_for",
                Suffixes = new string[] { "." },
                SuffixesColors = new TextColor[] { TextColor.Normal },
                XValues = new string[] { $"{this.heatingTime}s" },
                XValuesColors = new TextColor[] { TextColor.Green },
                AddNewLine = true
            };
            parts.Add(instruction);
            return parts;
        }
    }
}
