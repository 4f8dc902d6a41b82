/*
 * A tool that carries cake covering in portions, filled at a provider and applied to a cake's
 * covering.
 */
namespace Baking
{
    public interface ICakeCoveringTool
    {
        CakeCoveringDefinitionInstance CurrentCoveringDefinitionInstance { get; }

        int CurrentPortionCount { get; }

        bool IsEmpty { get; }

        bool IsFull { get; }
    }
}
