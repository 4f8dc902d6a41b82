/*
 * Shared values of the pizza trays.
 */
namespace Pizza
{
    public static class PizzaBemarsConstants
    {
        /// <summary>
        /// Grams a tray holds when its product has no configured maximum.
        /// </summary>
        public const float BemarsVolumeCapacity = 1000f;
    }
}
