/*
 * Plays a list of 3D ambient sounds that follow their transforms, replays one chosen entry as
 * music on a fixed interval, and fades selected ambient groups as the player goes below a height
 * threshold. The group volumes are cached once after the sounds start and are used both as the
 * ceiling for fading and as the values to restore. The indexes in ambientIndexToTurnOffInCelar
 * point into ambientsPlayedOnStart and into the cache, so both lists must line up.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

namespace Pizza {
	public class PizzaAmbientManager : MonoBehaviour {
		[System.Serializable]
		public class AmbientSet {
			public Transform position;
			public string soundName;
		}
		
		[SerializeField] List<AmbientSet> ambientsPlayedOnStart = new List<AmbientSet>();
		[SerializeField] int musicIndex;
		[SerializeField] float timeBetweenMusic = 240;
		
		[SerializeField] List<int> ambientIndexToTurnOffInCelar = new List<int>();
		[SerializeField] float cellarTresholdLevel = -0.25f;
		[SerializeField] List<float> startVolumeCache = new List<float>();
		
		bool playerInCelar = false;
		
		void Start() {
			StartAmbients();
			// The cache is filled after the sounds start, and it becomes the full volume for each
			// group.
			FetchCache();
		}

		void FetchCache() {
			startVolumeCache = new List<float>();
			for (int i = 0; i < ambientsPlayedOnStart.Count; i++) {
				startVolumeCache.Add(MasterAudio.GetGroupVolume(ambientsPlayedOnStart[i].soundName));
			}
		}
		
		void Update() {
			ManageAmbientsInCellar();	
		}

		void StartAmbients() {
			StartCoroutine(MusicCoroutine());
			foreach (var set in ambientsPlayedOnStart) {
				MasterAudio.PlaySound3DFollowTransform(set.soundName, set.position);
			}
		}

		/// <summary>
		/// The coroutine starts a new copy of itself after each play, so music repeats every
		/// timeBetweenMusic seconds for as long as this component runs coroutines.
		/// </summary>
		IEnumerator MusicCoroutine() {
			yield return new WaitForSeconds(timeBetweenMusic);
			MasterAudio.PlaySound3DFollowTransform(ambientsPlayedOnStart[musicIndex].soundName, ambientsPlayedOnStart[musicIndex].position);
			StartCoroutine(MusicCoroutine());
		}

		void ManageAmbientsInCellar() {
			if(Player.Me.transform.position.y < cellarTresholdLevel) {
				for (int i = 0; i < ambientIndexToTurnOffInCelar.Count; i++) {
					// Indexes past the end of the ambient list are skipped rather than throwing.
					if(ambientsPlayedOnStart.Count <= ambientIndexToTurnOffInCelar[i]) continue;
					int index = ambientIndexToTurnOffInCelar[i];
					// The factor is y minus the threshold plus 1, clamped to 0..1. With a
					// threshold of -0.25 and the player at y -0.75, the factor is 0.5 (half
					// volume), and it reaches 0 at y -1.25 or lower.
					MasterAudio.SetGroupVolume(ambientsPlayedOnStart[index].soundName, Mathf.Clamp01(Player.Me.transform.position.y - cellarTresholdLevel + 1) * startVolumeCache[index]);
				}
				playerInCelar = true;
			}
			else if(playerInCelar && Player.Me.transform.position.y > cellarTresholdLevel) {
				// This restores the cached volumes once after the player climbs back above the
				// threshold; playerInCelar stops it from repeating every frame.
				for (int i = 0; i < ambientIndexToTurnOffInCelar.Count; i++) {
					if(ambientsPlayedOnStart.Count <= ambientIndexToTurnOffInCelar[i]) continue;
					int index = ambientIndexToTurnOffInCelar[i];
					MasterAudio.SetGroupVolume(ambientsPlayedOnStart[index].soundName, (startVolumeCache[index]));
				}
				playerInCelar = false;	
			}
		}
	}
}
