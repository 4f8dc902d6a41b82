/*
 * The game's static facade: each member is one of the game's subsystems, set up by GameBootstrap
 * at start.
 */
using Configuration;

public static class Game
{
	public static Coroutines Coroutines { get; set; }
	public static AssetBundlesManager AssetBundles { get; set; }
	public static GameConfigurations Configurations { get; set; }
}
