/*
 * Checks how a configuration subsystem fills configuration objects from a
 * ConfigurationNodesCollection, first for the shipped game configurations and then for a probe
 * subsystem built here. Attributes on the probe choose the source node type, the member name,
 * whether an instance is created, and which setup hooks run after filling. The probe test
 * redirects Console.Error around Initialize to read the warnings it logs. It then releases the two
 * async setup callbacks one at a time, showing that Initialized and the completion callback wait
 * for both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Configuration;
using UnityEngine;
using Xunit;

public class ConfigurationTests
{
	/// <summary>
	/// Members with no SourceObjectType of their own read from GeneralKitchensConfigurationNode.
	/// </summary>
	[PropertyInitializeDefaultType(typeof(GeneralKitchensConfigurationNode))]
	public class ProbeConfiguration
	{
		/// <summary>
		/// The node member is looked up by CustomPropertyName, so this property receives the node's
		/// DefaultKitchenId ("classic").
		/// </summary>
		[PropertyInitialize(CustomPropertyName = "DefaultKitchenId")]
		public string RenamedKitchenId { get; private set; }

		/// <summary>
		/// The collection holds more than one EventDishesConfigurationNode, so a warning is logged.
		/// The test expects {101, 102} here, not the {101, 102, 103} of the common configuration.
		/// </summary>
		[PropertyInitialize(SourceObjectType = typeof(EventDishesConfigurationNode), CustomPropertyName = "WinterDishes")]
		public List<int> FirstNodeOnly { get; private set; }

		/// <summary>
		/// No TestOnlyNode is in the collection, so the initializer value "unset" survives and a
		/// warning names the missing type.
		/// </summary>
		[PropertyInitialize(SourceObjectType = typeof(TestOnlyNode))]
		public string FromMissingNode { get; private set; } = "unset";

		/// <summary>
		/// The default node type has no MissingMember, so this also keeps "unset" and logs a
		/// warning.
		/// </summary>
		[PropertyInitialize]
		public string MissingMember { get; private set; } = "unset";

		/// <summary>
		/// Records hook calls in order; the after-fill hook is expected before the custom one.
		/// </summary>
		public List<string> Calls { get; } = new List<string>();
		/// <summary>
		/// Keeps each async hook's completion action so the test decides when async setup ends.
		/// </summary>
		public List<Action> PendingCallbacks { get; } = new List<Action>();

		[AfterPropertyAutoInitialize]
		private void AfterFill() => Calls.Add("after:" + RenamedKitchenId);

		[CustomInitialize]
		private void Custom(ConfigurationNodesCollection nodes) => Calls.Add("custom:" + nodes.GetNodes<KitchensConfigurationNode>().Count);

		[CustomInitializeAsync]
		private void FirstAsync(ConfigurationNodesCollection nodes, Action done) => PendingCallbacks.Add(done);

		[CustomInitializeAsync]
		private void SecondAsync(ConfigurationNodesCollection nodes, Action done) => PendingCallbacks.Add(done);
	}

	public class TestOnlyNode : ScriptableObjectConfigurationNode { }

	public class ProbeConfigurations : ConfigurationsSubsystemBase
	{
		[Configuration, CreateInstance]
		public ProbeConfiguration Probe { get; private set; }

		/// <summary>
		/// Without CreateInstance no object is made, so this stays null and Initialize logs that it
		/// is not set.
		/// </summary>
		[Configuration]
		public ProbeConfiguration NotCreated { get; private set; }

		/// <summary>
		/// Made as a List&lt;int&gt; at construction, before Initialize, because the interface type
		/// itself can't be instantiated.
		/// </summary>
		[CreateInstance(CustomInstanceType = typeof(List<int>))]
		public IList<int> CustomCreated { get; private set; }

		public ProbeConfigurations(ConfigurationNodesCollection nodes) : base(nodes) { }
	}

	[Fact]
	public void GameConfigurationsAreFilledFromTheShippedNodes()
	{
		TestGame.Start();
		CommonConfigurations common = Game.Configurations.Common;

		Assert.Equal("classic", common.Kitchens.DefaultKitchenId);
		Assert.Equal(new List<int> { 101, 102, 103 }, common.EventDishes.WinterDishes);
		Assert.Equal(12f, common.CookingNinja.MinigameSettings.ObjectThrowForceMax);
		Assert.Equal(2f, common.CookingNinja.MinigameSettings.DelayBetweenSpawnsOverScore.Evaluate(0f));
		Assert.Equal(2.5f, common.KitchenInput.MaxHoverRange);
		Assert.Equal(513, (int)common.KitchenInput.ClickableLayer);
		Assert.Equal("DefaultKeyboardMap", common.InputManager.DefaultKeyboardMaps.Single().name);
		Assert.Contains("Escape", common.InputManager.DefaultKeyboardMaps.Single().text);
		Assert.Equal("Mouse Wheel", common.InputManager.CustomIconActions.Single(a => a.Action == "Scroll").Icon);
		Assert.True(common.MenuBackgrounds.MainBackgroundIsDefault);
		Assert.NotNull(common.DailyQuests.DailyQuestsDictionary);
	}

	[Fact]
	public void SubsystemFillsMembersRunsSetupAndWaitsForEveryAsyncCallback()
	{
		TestGame.Start();
		ConfigurationNodesCollection nodes = Resources.Load<ConfigurationNodesCollection>("ConfigurationNodesCollection");
		ProbeConfigurations subsystem = new ProbeConfigurations(nodes);
		Assert.Null(subsystem.NotCreated);
		Assert.IsType<List<int>>(subsystem.CustomCreated);
		int callbacks = 0;
		// Console.Error is swapped only for the Initialize call and restored in finally, so later
		// tests keep the real stream even if Initialize throws.
		TextWriter originalError = Console.Error;
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		try
		{
			subsystem.Initialize(() => callbacks++);
		}
		finally
		{
			Console.SetError(originalError);
		}

		ProbeConfiguration probe = subsystem.Probe;
		Assert.Equal("classic", probe.RenamedKitchenId);
		Assert.Equal(new List<int> { 101, 102 }, probe.FirstNodeOnly);
		Assert.Equal("unset", probe.FromMissingNode);
		Assert.Equal("unset", probe.MissingMember);
		// "custom:1" means the custom hook saw exactly one KitchensConfigurationNode.
		Assert.Equal(new[] { "after:classic", "custom:1" }, probe.Calls);
		string log = errors.ToString();
		Assert.Contains("[NotCreated] in ProbeConfigurations not set", log);
		Assert.Contains("Found more than one source object for property FirstNodeOnly", log);
		Assert.Contains("Failed to find matching source type [TestOnlyNode] for [FromMissingNode]", log);
		Assert.Contains("Failed to find property [MissingMember] in type [GeneralKitchensConfigurationNode]", log);

		// With one of the two callbacks done, three frames pass without the subsystem becoming
		// initialized or calling back.
		probe.PendingCallbacks[0]();
		EngineLoop.RunFrames(3);
		Assert.False(subsystem.Initialized);
		Assert.Equal(0, callbacks);

		probe.PendingCallbacks[1]();
		EngineLoop.RunFrames(1);
		Assert.True(subsystem.Initialized);
		Assert.Equal(1, callbacks);
	}
}
