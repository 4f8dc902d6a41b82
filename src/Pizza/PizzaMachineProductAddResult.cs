/*
 * Why a pizza machine accepts or refuses a product.
 */
namespace Pizza
{
    public enum PizzaMachineProductAddResult
    {
        Ok = 0,
        DifferentProduct = 1,
        ContainerDifferentProduct = 2,
        WrongMass = 4
    }
}
