/*
 * Stand-in for the host grid's helper of the search in a column (Torderel.Framework.Windows
 * .Controls.GotoStrategyHelper): umlauts and ß are written out (ä: ae, ß: ss), so that both
 * spellings match.
 */
namespace Torderel.Framework.Windows.Controls
{
    public static class GotoStrategyHelper
    {
        public static string SubstituteIgnoreCaseCharacters(string text)
        {
            return text.Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue")
                       .Replace("Ä", "Ae").Replace("Ö", "Oe").Replace("Ü", "Ue").Replace("ß", "ss");
        }
    }
}
