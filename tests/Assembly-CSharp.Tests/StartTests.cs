/*
 * Runs the host entry point for five frames with the console captured. It checks that the init
 * messages come in order, that the last line reports the frames run, and that the default kitchen
 * ID is classic.
 */
using System;
using System.IO;
using Xunit;

public class StartTests
{
	[Fact]
	public void HostInitializesTheGameAndStopsAtTheFrameLimit()
	{
		TestGame.Reset();
		TextWriter original = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Assert.Equal(0, Program.Main(new[] { "--frames", "5" }));
		}
		finally
		{
			// This runs in finally, so a throwing Main cannot leave later tests writing into the
			// capture.
			Console.SetOut(original);
		}
		string[] lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
		Assert.True(Array.IndexOf(lines, "GameConfigurations initialized") < Array.IndexOf(lines, "InputManager initialized"));
		Assert.True(Array.IndexOf(lines, "InputManager initialized") < Array.IndexOf(lines, "Game initialized"));
		Assert.Equal("Ran 5 frames", lines[^1]);
		Assert.Equal("classic", Game.Configurations.Common.Kitchens.DefaultKitchenId);
	}
}
