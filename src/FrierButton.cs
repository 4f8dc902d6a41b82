/*
 * The button of the frier.
 */
public class FrierButton : Clickable
{
}
