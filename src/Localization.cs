/*
 * The game's translations: a term's text in the current language, or the term itself when the
 * language has no text for it. OnLanguageChange is raised with the new language when the
 * localization plug-in changes language.
 */
using System;
using I2.Loc;

public static class Localization
{
    public static event Action<string> OnLanguageChange;

    static Localization()
    {
        LocalizationManager.OnLocalizeEvent += () => OnLanguageChange?.Invoke(LocalizationManager.CurrentLanguage);
    }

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

    /// <summary>
    /// The name of the product of this group.
    /// </summary>
    public static string Get(ProductGroup group)
    {
        return Get($"product_{group.id}");
    }
}
