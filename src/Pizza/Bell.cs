/*
 * The pizzeria's bell: rung, it calls for orders while ordering is enabled.
 */
namespace Pizza
{
    public class Bell : Clickable
    {
        public bool OrderingEnabled { get; set; }
    }
}
