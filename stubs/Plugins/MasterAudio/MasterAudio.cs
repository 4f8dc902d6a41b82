/*
 * Stand-in for the Master Audio plug-in: no sound is made. It keeps which sound groups are playing
 * (from their play call until a stop), whether everything is paused or muted, and the group volumes
 * (1 until set).
 */
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio : MonoBehaviour
	{
		private static readonly HashSet<string> playingSounds = new HashSet<string>();
		private static readonly Dictionary<string, float> groupVolumes = new Dictionary<string, float>();

		public static bool MixerMuted { get; private set; }

		// Stand-in only: the real plug-in keeps the paused state on each playing variation.
		public static bool EverythingPaused { get; private set; }

		public static bool IsSoundGroupPlaying(string sType) => sType != null && playingSounds.Contains(sType);

		public static void PlaySound(string sType)
		{
			Play(sType);
		}

		public static void PlaySound3DAtTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			Play(sType);
		}

		public static void PlaySound3DAtTransformAndForget(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f)
		{
			Play(sType);
		}

		public static void PlaySound3DFollowTransform(string sType, Transform sourceTrans)
		{
			Play(sType);
		}

		public static void StopAllOfSound(string sType)
		{
			if (sType != null)
			{
				playingSounds.Remove(sType);
			}
		}

		public static void StopEverything()
		{
			playingSounds.Clear();
		}

		public static void PauseEverything()
		{
			EverythingPaused = true;
		}

		public static void UnpauseEverything()
		{
			EverythingPaused = false;
		}

		public static void MuteEverything()
		{
			MixerMuted = true;
		}

		public static void UnmuteEverything()
		{
			MixerMuted = false;
		}

		public static float GetGroupVolume(string sType)
		{
			return sType != null && groupVolumes.TryGetValue(sType, out float volume) ? volume : 1f;
		}

		public static void SetGroupVolume(string sType, float volumeLevel)
		{
			if (sType != null)
			{
				groupVolumes[sType] = volumeLevel;
			}
		}

		private static void Play(string sType)
		{
			if (!string.IsNullOrEmpty(sType))
			{
				playingSounds.Add(sType);
			}
		}
	}
}
