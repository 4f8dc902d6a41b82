/*
 * Removes chosen parts from a target container. CountResult first runs the base target logic while
 * ResultProducts holds the container's contents minus the selected parts, then reports the
 * selected parts themselves as this step's result. Instructions list the discarded items only when
 * ShowInDescription is set.
 */
using System.Collections.Generic;
using System.Linq;

namespace RecipesComponentData
{
    public class RemoveFromContainerAction : ActionWithTarget
    {
        public List<ProductPartStats> SelectedParts;
        public bool ShowInDescription;

        public override void CountResult()
        {
            ResultProducts = new List<ProductPartStats>();
            ResultProducts.AddRange(InputContainer.partStats);
            // Parts are matched by HashedID, so every container part sharing an ID with a
            // selection is taken out.
            ResultProducts.RemoveAll(x => SelectedParts.Any(y => y.HashedID == x.HashedID));
            base.CountResult();
            // After the base call, ResultProducts is swapped for the selected parts.
            ResultProducts = new List<ProductPartStats>();

            ResultProducts.AddRange(SelectedParts);
        }

        public override List<InstructionPart> GetInstructions()
        {
            // With the flag off or nothing selected, the base instruction text is used.
            if (!ShowInDescription || SelectedParts.Count == 0)
            {
                return base.GetInstructions();
            }
            List<InstructionPart> parts = new List<InstructionPart>();
            InstructionPart instruction = new InstructionPart()
            {
                LocId = $"desc_Discard",
                Suffixes = new string[] { " " },
                SuffixesColors = new TextColor[] { TextColor.Normal },
            };
            parts.Add(instruction);
            // Selections sharing a HashedID are listed once; a custom name ID overrides the
            // product_ key.
            var iter = SelectedParts.DistinctBy(x => x.HashedID).ToList();

            for (int i = 0; i < iter.Count; i++)
            {
                instruction = new InstructionPart()
                {
                    LocId = $"product_{iter[i].productID}",
                    ColorType = TextColor.Orange,
                    Suffixes = new string[] { i == iter.Count - 1 ? "." : ", " },
                    SuffixesColors = new TextColor[] { TextColor.Normal },
                    AddNewLine = i == iter.Count-1
                };
                if (!string.IsNullOrEmpty(iter[i].CustomNameID))
                {
                    instruction.LocId = iter[i].CustomNameID;
                }
                parts.Add(instruction);
            }

            return parts;
        }

		public override float GetWorkLoad() => base.GetWorkLoad();

		public override float GetWorkTime(out float freeTime)
		{
			freeTime = 0f;
			// 7 s base, 3 s per selected part and a fixed 8, e.g. two parts give 21.
			return 7f + 3f * SelectedParts.Count + 8f;
		}

        protected override void CheckForInconsistencies()
        {
            base.CheckForInconsistencies();
            if (SelectedParts == null)
            {
                SelectedParts = new List<ProductPartStats>();
            }
        }
    }
}
