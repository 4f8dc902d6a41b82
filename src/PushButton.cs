/*
 * A push button of a kitchen machine; CanClick names the cursor it allows or refuses.
 */
public class PushButton : Clickable
{
    public enum TypeOfPushButton
    {
        Other,
        PizzaCutterMachineButton,
        PizzaSauceMachineButton,
        PizzaCutterEmptyMachineButton,
        PizzaSauceEmptyMachineButton
    }

    public TypeOfPushButton CurrentTypeButton;

    public Switch.CanClickCheck CanClick;
}
