/*
 * A serializable description of one kitchen: its ID, localization keys, scene names, timing
 * defaults, list order, and one entry per game mode with default save files and a screen sprite.
 * The getters expose the Unity-serialized private fields read-only. Both lookup methods scan the
 * game-mode array and take the first entry whose GameState matches.
 */
using System;
using UnityEngine;

namespace Configuration
{
	[Serializable]
	// Keep it public for external mods
	public class KitchenData
	{
		public string ID => id;
		public string NameLocalizationKey => nameLocalizationKey;
		public string DescriptionLocalizationKey => descriptionLocalizationKey;
		public string KitchenSceneName => kitchenSceneName;
		public string[] AdditionalScenesToLoad => additionalScenesToLoad;
		public GameModeData[] GameModeDataCollection => defaultGameModeDataCollection;
		public bool UseUnscaledDeltaTime => useUnscaledDeltaTime;
		public float DefaultFixedDeltaTime => defaultFixedDeltaTime;
		public float DefaultTimeScale => defaultTimeScale;
		public int OrderForKitchenIdsList => orderForKitchenIdsList;
		public bool MeshBakerInside => meshBakerInside;

		/// <summary>
		/// Returns the first matching entry's tutorial save when one is requested and set;
		/// otherwise it returns the normal save, which may itself be null. For example, if a
		/// tutorial save is requested but unset, the default save comes back. Returns null when no
		/// entry has the mode.
		/// </summary>
		public TextAsset GetDefaultSave(GameState gameType, bool getTutorialSaveIfPossible = false)
		{
			foreach (GameModeData data in GameModeDataCollection)
			{
				if (data.GameStateType == gameType)
				{
					if (getTutorialSaveIfPossible && (data.DefaultTutorialSaveTextAsset != null))
					{
						return data.DefaultTutorialSaveTextAsset;
					}
					else
					{
						return data.DefaultSaveTextAsset;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns null when the array is missing or has no entry for the mode;
		/// KitchensConfiguration treats a non-null result as meaning the kitchen supports that
		/// mode.
		/// </summary>
		public GameModeData GetGameModeData(GameState gameType)
		{
			if (GameModeDataCollection != null)
			{
				for (int i = 0; i < GameModeDataCollection.Length; ++i)
				{
					if (GameModeDataCollection[i].GameStateType == gameType)
						return GameModeDataCollection[i];
				}
			}
			return null;
		}

		[SerializeField]
		private string id;

		/// <summary>
		/// Sort key for KitchensConfiguration.AllKitchensIds, in ascending order.
		/// </summary>
		[SerializeField]
		private int orderForKitchenIdsList;

		[SerializeField]
		private string nameLocalizationKey = null;

		[SerializeField]
		private string descriptionLocalizationKey = null;

		[SerializeField]
		private string kitchenSceneName = null;

		[SerializeField]
		private string[] additionalScenesToLoad = null;

		[SerializeField]
		private bool meshBakerInside = false;

		[SerializeField]
		private GameModeData[] defaultGameModeDataCollection = null;

		[SerializeField]
		private bool useUnscaledDeltaTime = false;

		/// <summary>
		/// 0.01 seconds per fixed step, which is 100 fixed steps per second.
		/// </summary>
		[SerializeField]
		private float defaultFixedDeltaTime = 0.01f;

		[SerializeField]
		private float defaultTimeScale = 1.0f;

		/// <summary>
		/// One game mode's data within a kitchen; a lookup by GameState uses the first entry with
		/// that mode.
		/// </summary>
		[Serializable]
		// Keep it public for external mods
		public class GameModeData
		{
			public GameState GameStateType => gameState;
			public TextAsset DefaultSaveTextAsset => defaultSaveTextAsset;
			public TextAsset DefaultTutorialSaveTextAsset => defaultTutorialSaveTextAsset;

			public Sprite Screen => screen;

			[SerializeField]
			private GameState gameState;

			[SerializeField]
			private TextAsset defaultSaveTextAsset = null;

			[SerializeField]
			private TextAsset defaultTutorialSaveTextAsset = null;

			[SerializeField]
			private Sprite screen = null;
		}
	}
}
