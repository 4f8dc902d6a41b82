/*
 * Stand-in for the Rewired input plug-in: the kinds of controller.
 */
namespace Rewired
{
	public enum ControllerType
	{
		Keyboard = 0,
		Mouse = 1,
		Joystick = 2,
		Custom = 20
	}
}
