/*
 * What the player may do in the kitchen; the cooking school grants these step by step.
 */
public enum PlayerActionAbility
{
    BuyContainers,
    BuyProducts,
    PickUpContainers,
    PickUpProductParts,
    PickUpTools
}
