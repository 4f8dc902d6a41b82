/*
 * Grilling step of the shared thermal action: it sets the thermal type to grilling and emits one
 * instruction line with the heating time in seconds, using the for-each-side text when bothSides
 * is set.
 */
using System.Collections.Generic;

namespace RecipesComponentData
{
    public class GrillAction : ThermalAction
    {
        public override GoodnesType thermalType => GoodnesType.ThermalGrilled;

        public override List<InstructionPart> GetInstructions()
        {
            List<InstructionPart> parts = new List<InstructionPart>();
            // The time appears as a green value such as "120s", followed by a period.
            InstructionPart instruction = new InstructionPart()
            {
                LocId = this.bothSides ? "desc_grill_03_forEachSide" : "desc_grill_04_for",
                Suffixes = new string[] { "."},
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
