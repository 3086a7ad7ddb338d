/*
 * Stand-in for the host framework's token replacement (Torderel.Framework.Utility.ITokenReplacer):
 * a text with its tokens replaced by values of an object.
 */
namespace Torderel.Framework.Utility
{
    public interface ITokenReplacer
    {
        string ReplaceTokens(string text, object source);
    }
}
