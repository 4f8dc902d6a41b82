/*
 * The animation of the results window's summary; it waits for the personal best when that is
 * still being fetched.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUILeaderboardsAnimatedSummary : MonoBehaviour
    {
        [SerializeField] private Animator animator;

        public void PlayAnimation(bool waitForPersonalBest)
        {
            animator.SetTrigger(waitForPersonalBest ? "PlayWaitingForBest" : "Play");
        }
    }
}
