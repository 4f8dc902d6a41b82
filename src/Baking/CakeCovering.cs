/*
 * The covering of a cake: which covering it holds, how many portions cover the cake, whether the
 * covering is applied and whether it may still be changed.
 */
namespace Baking
{
    public class CakeCovering : Clickable
    {
        public CakeCoveringDefinitionInstance CakeCoveringDefinitionInstance { get; set; }

        public int CoveringPortionSize { get; set; }

        public bool CoveringApplied { get; set; }

        public bool CanModifyCovering { get; set; }
    }
}
