/*
 * An object that the slicing minigame throws for the player to cut; its prefabs are listed in the
 * minigame settings.
 */
using UnityEngine;

public class NinjaSliceable : MonoBehaviour
{
}
