/*
 * The base of the kitchen objects the player can point at and click.
 */
using UnityEngine;

public class Clickable : MonoBehaviour
{
}
