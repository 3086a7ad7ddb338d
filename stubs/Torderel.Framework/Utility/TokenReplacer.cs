/*
 * Stand-in implementation of the host framework's token replacement (see ITokenReplacer): each
 * token {Name} of the text is replaced by the value of the source's property of that name; a token
 * that the source does not give (or any token without a source) stays as it is, since the host's
 * own token sources are not rebuilt.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.Utility
{
    [Service(typeof(ITokenReplacer))]
    public sealed class TokenReplacer : ITokenReplacer
    {
        public string ReplaceTokens(string text, object source)
        {
            if (text == null || source == null)
                return text;
            return Regex.Replace(text, @"\{([^{}]+)\}", match =>
            {
                PropertyInfo property = source.GetType().GetProperty(match.Groups[1].Value);
                return property == null ? match.Value : Convert.ToString(property.GetValue(source, null));
            });
        }
    }
}
