/*
 * Empty perk class, found and told apart only by its type.
 */
namespace Pizza
{
    public class InstantMachinesPizzaPerk : BasicPerk
    {
    }
}
