/*
 * The game's translations: a term's text in the current language, or the term itself when the
 * language has no text for it. OnLanguageChange is raised with the new language.
 */
using System;
using I2.Loc;

public static class Localization
{
    public static event Action<string> OnLanguageChange;

    public static string Get(string term)
    {
        return LocalizationManager.GetTranslation(term) ?? term;
    }

    /// <summary>
    /// The name of the product of these stats: its custom name, else the product's name term.
    /// </summary>
    public static string Get(ProductPartStats stats)
    {
        return Get(string.IsNullOrEmpty(stats.CustomNameID) ? $"product_{stats.productID}" : stats.CustomNameID);
    }
}
