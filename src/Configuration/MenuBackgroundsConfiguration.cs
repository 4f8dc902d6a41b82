/*
 * Holds the main-menu background choices from MenuBackgroundsConfigurationNode: whether the main
 * background is the default one, button image sets for the default, current-event, pause-animation
 * and resume-animation buttons, and background data for the default and event variants.
 */
using CS.GUI;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(MenuBackgroundsConfigurationNode))]
	public class MenuBackgroundsConfiguration
	{
		[PropertyInitialize]
		public bool MainBackgroundIsDefault { get; private set; }

		[PropertyInitialize]
		public ButtonStatesImagesSet DefaultBackgroundButtonSet { get; private set; }

		[PropertyInitialize]
		public ButtonStatesImagesSet CurrentEventBackgroundButtonSet { get; private set; }

		[PropertyInitialize]
		public ButtonStatesImagesSet PauseAnimationButtonSet { get; private set; }

		[PropertyInitialize]
		public ButtonStatesImagesSet ResumeAnimationButtonSet { get; private set; }

		[PropertyInitialize]
		public BackgroundData DefaultData { get; private set; }

		[PropertyInitialize]
		public BackgroundData EventsData { get; private set; }
	}
}
