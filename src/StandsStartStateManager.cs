/*
 * Puts the kitchen's stands into their start state for a new game. Me is the instance of the
 * current kitchen; GameManager clears it when the kitchen is left, and it is created again on the
 * next access.
 */
using System.Linq;
using UnityEngine;

public class StandsStartStateManager : MonoBehaviour
{
    private static StandsStartStateManager me;

    public static StandsStartStateManager Me
    {
        get
        {
            if (me == null)
            {
                me = new GameObject(nameof(StandsStartStateManager)).AddComponent<StandsStartStateManager>();
            }

            return me;
        }
        set => me = value;
    }

    /// <summary>
    /// Every stand starts working.
    /// </summary>
    public void RefreshState()
    {
        StandsService stands = Game.KitchenServices.Stands;
        stands.WorkingStands.AddRange(stands.BrokenStands.Where(stand => !stands.WorkingStands.Contains(stand)));
        stands.BrokenStands.Clear();
    }
}
