/*
 * The mixer bowl of the pizza dough machine.
 */
namespace Pizza
{
    public class PizzaDoughMachineMixerContainer : Container
    {
    }
}
