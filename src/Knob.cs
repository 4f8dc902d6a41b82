/*
 * A knob of a kitchen device.
 */
public class Knob : Clickable
{
}
