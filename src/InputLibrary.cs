/*
 * The families of controllers whose button layouts the game knows.
 */
public enum InputLibrary
{
    KeyboardAndMouse,
    XOneController,
    DualShockController,
    Custom
}
