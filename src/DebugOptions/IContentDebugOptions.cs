/*
 * When a debug panel is offered: in the game states of ContentState, and also in the menu when
 * AvailableInMenu is set.
 */
namespace DebugOptions
{
    public interface IContentDebugOptions
    {
        bool AvailableInMenu { get; }
        GameState ContentState { get; }
    }
}
