/*
 * Stand-in implementation of the host framework's token replacement (see ITokenReplacer): each
 * token {Name} of the text is replaced by the value of the source's property of that name; a token
 * that the source does not give (or any token without a source) takes the host's value of that
 * name from the stand-in's token file (the file named by the variable TORDEREL_TOKENS, else
 * Tokens.ini beside this assembly; lines "Name=Value", # starts a comment), read on every call, and
 * otherwise stays as it is, since the host's own token sources are not rebuilt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.Utility
{
    [Service(typeof(ITokenReplacer))]
    public sealed class TokenReplacer : ITokenReplacer
    {
        private static string TokenFile =>
            System.Environment.GetEnvironmentVariable("TORDEREL_TOKENS") is string file && file.Length > 0
                ? file
                : Path.Combine(Path.GetDirectoryName(typeof(TokenReplacer).Assembly.Location) ?? string.Empty, "Tokens.ini");

        public string ReplaceTokens(string text, object source)
        {
            if (text == null)
                return null;
            IDictionary<string, string> hostValues = File.Exists(TokenFile)
                ? File.ReadAllLines(TokenFile).Select(line => line.Trim())
                      .Where(line => line.Length > 0 && !line.StartsWith("#") && line.Contains("="))
                      .Select(line => line.Split(new[] { '=' }, 2))
                      .GroupBy(pair => pair[0].Trim())
                      .ToDictionary(group => group.Key, group => group.Last()[1].Trim())
                : new Dictionary<string, string>();
            return Regex.Replace(text, @"\{([^{}]+)\}", match =>
            {
                PropertyInfo property = source?.GetType().GetProperty(match.Groups[1].Value);
                string value;
                if (property != null)
                    return Convert.ToString(property.GetValue(source, null));
                return hostValues.TryGetValue(match.Groups[1].Value, out value) ? value : match.Value;
            });
        }
    }
}
