/*
 * Starts the slicing minigame when clicked.
 */
public class CookingNinjaMinigameTrigger : Clickable
{
}
