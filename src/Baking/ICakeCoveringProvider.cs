/*
 * Something that sells cake covering to fill a covering tool.
 */
namespace Baking
{
    public interface ICakeCoveringProvider
    {
        CakeCoveringDefinitionInstance GetCakeCoveringDefinitionInstance();

        bool HasPlayerEnoughMoneyToBuy();
    }
}
