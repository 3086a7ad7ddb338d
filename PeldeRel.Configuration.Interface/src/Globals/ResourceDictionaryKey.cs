/*
 * Names the default resource dictionary with one compile-time string constant.
 */
namespace PeldeRel.Configuration.Globals
{
    /// <summary>
    /// Resource-Dictionaries Keys
    /// </summary>
    public static class ResourceDictionaryKey
    {
        public const string Default =
            "PeldeRel.Configuration.Resources.Default";
    }
}
