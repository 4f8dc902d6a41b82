/*
 * A text label of the interface whose text the game sets in the current language, directly or by
 * its term.
 */
using UnityEngine;

public class AutoLocalizedTextMeshProUGUI : MonoBehaviour
{
    public string text;

    private string textLocID;

    /// <summary>
    /// The term of the text; setting it sets the text in the current language.
    /// </summary>
    public string TextLocID
    {
        get => textLocID;
        set
        {
            textLocID = value;
            text = Localization.Get(value);
        }
    }
}
