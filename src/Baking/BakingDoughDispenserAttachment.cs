/*
 * An attachment of the dough dispenser.
 */
namespace Baking
{
    public class BakingDoughDispenserAttachment : Clickable
    {
    }
}
