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
			Console.SetOut(original);
		}
		Assert.Equal(new[] { "GameConfigurations initialized", "Game initialized", "Ran 5 frames" }, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
		Assert.Equal("classic", Game.Configurations.Common.Kitchens.DefaultKitchenId);
	}
}
