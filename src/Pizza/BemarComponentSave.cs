/*
 * The saved state of one tray component; each kind of component saves its own data in a subclass,
 * written with its kind so that it loads back into it.
 */
using System;
using System.Text.Json.Serialization;

namespace Pizza
{
    [Serializable]
    [JsonDerivedType(typeof(BemarContainsComponentSave), "contains")]
    [JsonDerivedType(typeof(BemarDrawerComponentSave), "drawer")]
    public class BemarComponentSave
    {
    }
}
