/*
 * The shelter's clock: clicked, it ends the day when that is allowed.
 */
public class ShelterClock : Clickable
{
    public bool CanEndDay { get; set; }
}
