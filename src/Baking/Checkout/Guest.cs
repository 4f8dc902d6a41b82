/*
 * One guest of a client, who eats one portion of the client's cakes.
 */
namespace Baking.Checkout
{
    public class Guest
    {
    }
}
