/*
 * What the kitchen's routines need to know of the running game: its game state.
 */
public class KitchenRoutines
{
    public GameState GameState => GameManager.Me.GameState;
}
