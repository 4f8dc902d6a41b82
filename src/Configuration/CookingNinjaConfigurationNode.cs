/*
 * A designer-created asset that holds one serializable settings block for the slicing minigame.
 * CookingNinjaConfiguration receives this block through a by-name match on MinigameSettings. The
 * nested class only stores Unity-serialized private fields behind read-only getters. Header
 * attributes group these fields in the Inspector, and Tooltip text is shown to designers there.
 * Values saved in the asset replace the field initializers, which only seed new instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	[CreateAssetMenu(fileName = nameof(CookingNinjaConfigurationNode), menuName = "Configuration/Cooking Ninja Configuration Node")]
	public class CookingNinjaConfigurationNode : ScriptableObjectConfigurationNode
	{
		/// <summary>
		/// The name must stay MinigameSettings, because the configuration member of the same name
		/// is filled by matching it.
		/// </summary>
		public CookingNinjaMinigameSettings MinigameSettings => minigameSettings;

		/// <summary>
		/// Unity serializes plain serializable classes inline and does not keep them null, so this
		/// initializer matters only before the asset is deserialized.
		/// </summary>
		[SerializeField]
		private CookingNinjaMinigameSettings minigameSettings = null;

		/// <summary>
		/// The getters return the stored list, curve and object references themselves, so a change
		/// made through them alters the data this asset holds in memory.
		/// </summary>
		[Serializable]
		public class CookingNinjaMinigameSettings
		{
			public List<NinjaSliceable> PrefabsForSpawning => prefabsForSpawning;
			public float ObjectThrowForceMin => objectThrowForceMin;
			public float ObjectThrowForceMax => objectThrowForceMax;
			public float CameraForwardOffset => cameraForwardOffset;
			public float CameraDownwardOffset => cameraDownwardOffset;
			public AnimationCurve DelayBetweenSpawnsOverScore => delayBetweenSpawnsOverScore;
			public AnimationCurve SliceablesSpeedMultiplierOverScore => sliceablesSpeedMultiplierOverScore;
			public AnimationCurve ProbabilityOfBunchSpawnOverScore => probabilityOfBunchSpawnOverScore;
			public AnimationCurve BunchSizeOverScore => bunchSizeOverScore;
			public AnimationCurve DelayBetweenSpawnsInBunchOverScore => delayBetweenSpawnsInBunchOverScore;
			public float SpawnLineWidth => spawnLineWidth;
			public float ThrowAngle => throwAngle;
			public float AnglePadding => anglePadding;
			public float SpawnedObjectLifetimeSeconds => spawnedObjectLifetimeSeconds;
			public GameObject VirtualCursor => virtualCursor;
			public LayerMask CuttableObjectsLayerMask => cuttableObjectsLayerMask;
			public float GravityMagnitude => gravityMagnitude;
			public float ControllerSensitivityMultiplier => controllerSensitivityMultiplier;
			public int PointsToAddPerCut => pointsToAddPerCut;
			public float ImpactForceMagnitude => impactForceMagnitude;
			public bool OverwriteVelocityOnImpact => overwriteVelocityOnImpact;
			public float BlurRadius => blurRadius;
			public float FuseSoundFadeTime => fuseSoundFadeTime;
			public float FuseSoundStartAfterSpawnDelay => fuseSoundStartAfterSpawnDelay;
			public float CursorXOffset => cursorXOffset;
			public float SliceSoundMultiplier => sliceSoundMultiplier;
			public float WhooshSoundMultiplier => whooshSoundMultiplier;
			public float WhooshSoundDelayWrtSlice => whooshSoundDelayWRTSlice;

			/// <summary>
			/// Values are saved under the private field names, so renaming a field drops the value
			/// already stored in the asset under the old name.
			/// </summary>
			[Header("References")]
			[SerializeField]
			private GameObject virtualCursor = null;

			[Tooltip("DO include bombs. Right now they have uniform distribution of probability")]
			[SerializeField]
			private List<NinjaSliceable> prefabsForSpawning;

			[SerializeField]
			private float objectThrowForceMin;

			[SerializeField]
			private float objectThrowForceMax;

			[Tooltip("How far forward from the camera is the game plane (plane in which the fruit and cursor exist)")]
			[SerializeField]
			private float cameraForwardOffset;

			[Tooltip("How far down from the camera is the game plane beginning (bottom edge)")]
			[SerializeField]
			private float cameraDownwardOffset;

			[Tooltip("width of the line centered at the bottom edge of game plane. Objects can only spawn from this line.")]
			[SerializeField]
			private float spawnLineWidth;

			[Tooltip("Angle of a cone which represents the possible range of directions the objects can be thrown in")]
			[SerializeField]
			private float throwAngle;

			[SerializeField]
			private LayerMask cuttableObjectsLayerMask;

			[SerializeField]
			private float impactForceMagnitude;

			[SerializeField]
			private bool overwriteVelocityOnImpact;

			[Header("General Settings")]
			[SerializeField]
			private float gravityMagnitude = Physics.gravity.magnitude;

			[Tooltip("how much is the throw direction rotated towards to center if at the very edge of the spawn line. 0 in the middle. This is to make sure the objects are only thrown into the center of the screen, not outside.")]
			[SerializeField]
			private float anglePadding = 30f;

			[SerializeField]
			private float spawnedObjectLifetimeSeconds = 5f;

			[SerializeField]
			private float controllerSensitivityMultiplier = 2500f;

			[SerializeField]
			private int pointsToAddPerCut = 1;

			[Header("Difficulty Curves")]
			[Tooltip("In seconds")]
			[SerializeField]
			private AnimationCurve delayBetweenSpawnsOverScore = null;

			[Tooltip(">1 = faster, =1 = no change, <1 = slower")]
			[SerializeField]
			private AnimationCurve sliceablesSpeedMultiplierOverScore = null;

			[Tooltip("Keep this in 0-1 range inclusive. (any outside will be treated as if 0 or 1)")]
			[SerializeField]
			private AnimationCurve probabilityOfBunchSpawnOverScore = null;

			[Tooltip("how many to spawn at once when bunch spawning. Will be rounded to nearest int.")]
			[SerializeField]
			private AnimationCurve bunchSizeOverScore = null;

			[Tooltip("when spawning bunch, what is the delay between individual spawns")]
			[SerializeField]
			private AnimationCurve delayBetweenSpawnsInBunchOverScore = null;

			[Header("Sound Settings")]
			[SerializeField]
			private float fuseSoundFadeTime = 0.5f;

			[SerializeField]
			private float fuseSoundStartAfterSpawnDelay = 1.5f;

			/// <summary>
			/// Both sound multipliers default to 1.
			/// </summary>
			[SerializeField]
			private float sliceSoundMultiplier = 1f;

			[SerializeField]
			private float whooshSoundMultiplier = 1f;

			[Header("Misc settings")]
			[SerializeField]
			private float blurRadius = 16f;

			[Tooltip("How many units on the x axis should the cursor be offset from the game plane. negative is towards camera")]
			[SerializeField]
			private float cursorXOffset = -0.2f;

			/// <summary>
			/// No initializer, so a new instance starts at 0; its getter is spelled
			/// WhooshSoundDelayWrtSlice.
			/// </summary>
			[SerializeField]
			private float whooshSoundDelayWRTSlice;
		}
	}
}
