/*
 * A knife the player can pick up; clicking it opens the window for choosing how an ingredient is
 * cut.
 */
public class KnifeBetter : Movable
{
    public override void OnLeftClick()
    {
        Game.UIFacade.OpenSlicingWindow();
    }
}
