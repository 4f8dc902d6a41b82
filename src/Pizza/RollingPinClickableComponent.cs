/*
 * The rolling pin: clicked, it enters the decoration while it can.
 */
namespace Pizza
{
    public class RollingPinClickableComponent : Clickable
    {
        public bool CanEnterDecoration { get; set; }
    }
}
