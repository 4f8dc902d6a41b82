/*
 * The game's configuration subsystem, Game.Configurations. Its groups are subsystems of their own,
 * built from the same nodes; Initialize initializes the groups first, then its own members, and
 * reports initialized when all are.
 */
using System;

namespace Configuration
{
	public class GameConfigurations : ConfigurationsSubsystemBase
	{
		public CommonConfigurations Common { get; }

		public PizzaConfigurations Pizza { get; }

		public BakingConfigurations Baking { get; }

		public ShelterConfigurations Shelter { get; }

		[Configuration, CreateInstance]
		public AssetBundlesConfiguration AssetBundles { get; private set; }

		public GameConfigurations(ConfigurationNodesCollection configurationNodesCollection) : base(configurationNodesCollection)
		{
			Common = new CommonConfigurations(configurationNodesCollection);
			Pizza = new PizzaConfigurations(configurationNodesCollection);
			Baking = new BakingConfigurations(configurationNodesCollection);
			Shelter = new ShelterConfigurations(configurationNodesCollection);
		}

		public override void Initialize(Action initialized)
		{
			Common.Initialize(() => Pizza.Initialize(() => Baking.Initialize(() => Shelter.Initialize(() => base.Initialize(initialized)))));
		}
	}
}
