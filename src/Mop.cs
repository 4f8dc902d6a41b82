/*
 * The cleaning mop; IsActive tells whether the player is cleaning with it.
 */
using UnityEngine;

public class Mop : MonoBehaviour
{
    public static bool IsActive;
}
