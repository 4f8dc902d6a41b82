/*
 * The kitchen radio.
 */
public class Radio : Clickable
{
}
