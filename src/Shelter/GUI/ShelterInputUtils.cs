/*
 * Input rules of the shelter's windows.
 */
namespace Shelter.GUI
{
    public static class ShelterInputUtils
    {
        public static bool BackOrClose()
        {
            return Game.Input.UICancel.GetButtonDown() || Game.Input.Menu.GetButtonDown();
        }
    }
}
