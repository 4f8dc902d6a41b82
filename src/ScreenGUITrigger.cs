/*
 * Opens the screen interface when clicked.
 */
public class ScreenGUITrigger : Clickable
{
}
