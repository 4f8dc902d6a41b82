/*
 * Reads the input configuration's serialized dictionaries after startup. The action-map dictionary
 * is expected to hold 100 entries from action name to map name. The first keyboard icon set should
 * hold 3 entries whose normal and pressed sprites are looked up by key name.
 */
using System.Linq;
using Xunit;

public class InputDictionariesTests
{
	[Fact]
	public void SerializedDictionariesRebuildFromTheirListsKeepingTheFirstEntry()
	{
		TestGame.Start();
		ActionMapDictionary actionMaps = Game.Configurations.Common.InputManager.ActionMapsAsset.ActionMaps;
		Assert.Equal(100, actionMaps.Count);
		Assert.Equal("UI", actionMaps["Accept"]);
		Assert.Equal("Default", actionMaps["Left Click"]);

		InputIcons icons = Game.Configurations.Common.InputManager.KeyboardAndMouseIcons.First();
		Assert.Equal(Rewired.ControllerType.Keyboard, icons.controlType);
		Assert.Equal(3, icons.inputIcons.Count);
		Assert.Equal("MouseLeft", icons.inputIcons["Left Mouse Button"].Normal.name);
		Assert.Equal("MouseWheelPressed", icons.inputIcons["Mouse Wheel"].Pressed.name);
	}
}
