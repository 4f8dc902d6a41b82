/*
 * One kind of cake covering as held by a covering tool, a dispenser or a covered cake; two
 * instances are the same covering when they name the same definition.
 */
namespace Baking
{
    public class CakeCoveringDefinitionInstance
    {
        public string ID;

        public bool IsSameAs(CakeCoveringDefinitionInstance other)
        {
            return other != null && other.ID == ID;
        }
    }
}
