/*
 * The game states in which a debug panel is offered.
 */
using System;
using System.Linq;

namespace DebugOptions
{
    public static class ContentDebugExtensions
    {
        /// <summary>
        /// Every game state but the menu.
        /// </summary>
        public static GameState NonMenuState(this IContentDebugOptions options)
        {
            return Enum.GetValues(typeof(GameState)).Cast<GameState>().Where(s => s != GameState.Menu).Aggregate((a, b) => a | b);
        }
    }
}
