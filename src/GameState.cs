/*
 * The game mode being played. The sandbox variants of the baking, pizza and shelter modes carry
 * both their mode's flag and the Sandbox flag.
 */
using System;

[Flags]
public enum GameState
{
    Menu = 1 << 0,
    Career = 1 << 1,
    Sandbox = 1 << 2,
    CookingSchool = 1 << 3,
    FoodNetwork = 1 << 4,
    Leaderboards = 1 << 5,
    GallarixMode = 1 << 6,
    ChristmasDinner = 1 << 7,
    Baking = 1 << 8,
    Pizza = 1 << 9,
    Shelter = 1 << 10,
    BakingSandbox = Baking | Sandbox,
    PizzaSandbox = Pizza | Sandbox,
    ShelterSandbox = Shelter | Sandbox
}
