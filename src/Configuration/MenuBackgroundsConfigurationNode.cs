/*
 * A designer-created asset holding the main-menu background choices that
 * MenuBackgroundsConfiguration copies by name.
 */
using CS.GUI;
using UnityEngine;

namespace Configuration
{
	public class MenuBackgroundsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public bool MainBackgroundIsDefault => mainBackgroundIsDefault;
		public ButtonStatesImagesSet DefaultBackgroundButtonSet => defaultBackgroundButtonSet;
		public ButtonStatesImagesSet CurrentEventBackgroundButtonSet => currentEventBackgroundButtonSet;
		public ButtonStatesImagesSet PauseAnimationButtonSet => pauseAnimationButtonSet;
		public ButtonStatesImagesSet ResumeAnimationButtonSet => resumeAnimationButtonSet;
		public BackgroundData DefaultData => defaultData;
		public BackgroundData EventsData => eventsData;

		/// <summary>
		/// Starts true on a new asset, while every reference below has no value until the designer
		/// assigns one.
		/// </summary>
		[SerializeField]
		private bool mainBackgroundIsDefault = true;

		/// <summary>
		/// Each image set and background data reference starts null and stays null unless it is
		/// assigned in the inspector, so code reading these properties gets null for any left
		/// empty.
		/// </summary>
		[SerializeField]
		private ButtonStatesImagesSet defaultBackgroundButtonSet = null;

		[SerializeField]
		private ButtonStatesImagesSet currentEventBackgroundButtonSet = null;

		[SerializeField]
		private ButtonStatesImagesSet pauseAnimationButtonSet = null;

		[SerializeField]
		private ButtonStatesImagesSet resumeAnimationButtonSet = null;

		[SerializeField]
		private BackgroundData defaultData = null;

		[SerializeField]
		private BackgroundData eventsData = null;
	}
}
