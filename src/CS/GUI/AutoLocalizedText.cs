/*
 * A text label of the interface whose text the game sets in the current language.
 */
using UnityEngine;

public class AutoLocalizedText : MonoBehaviour
{
    public string text;
}
