/*
 * The shelter's world map: clicked, it opens the map when that is allowed.
 */
public class ShelterWorldMap : Clickable
{
    public bool CanOpenMap { get; set; }
}
