/*
 * The camera of a counter sale: fading in, it takes over from the player's camera, which stays
 * locked until it is unlocked again; each calls back when done.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Baking.Checkout
{
    public class BakingCheckoutCamera : MonoBehaviour
    {
        [SerializeField]
        private float fadeSeconds = 0.5f;

        public bool IsLocked { get; private set; }

        public void FadeIn(BakingCheckoutStand stand, Action onFadedIn)
        {
            IsLocked = true;
            FpsCamera.Me.SetCameraActive(false);
            StartCoroutine(AfterFade(onFadedIn));
        }

        public void Unlock(bool stayBlack, Action onUnlocked)
        {
            IsLocked = false;
            FpsCamera.Me.SetCameraActive(true);
            onUnlocked?.Invoke();
        }

        private IEnumerator AfterFade(Action onFadedIn)
        {
            yield return new WaitForSeconds(fadeSeconds);
            onFadedIn?.Invoke();
        }
    }
}
