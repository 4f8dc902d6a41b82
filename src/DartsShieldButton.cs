/*
 * The button of the darts shield.
 */
public class DartsShieldButton : Clickable
{
}
