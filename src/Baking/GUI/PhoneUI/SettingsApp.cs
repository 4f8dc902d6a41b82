/*
 * The phone's settings app; the phone offers it once the custom menu has been introduced.
 */
namespace Baking.GUI.PhoneUI
{
    public class SettingsApp : MobileApp
    {
    }
}
