using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// How a token's value is treated: plain text, a number, or text that must not be logged.
    /// </summary>
    public enum TokenType
    {
        Text,
        Number,
        Sensitive
    }

    /// <summary>
    /// A token that names can contain as %(name), with its display description.
    /// </summary>
    public class Token
    {
        public Token(string name, TokenType type)
            : this(name, name, type)
        {
        }

        public Token(string name, string description, TokenType type)
        {
            Name = name;
            Description = description;
            Type = type;
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public TokenType Type { get; private set; }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>
    /// One token found in a string: its name and the delimited text it was written as.
    /// </summary>
    public class TokenParserMatch
    {
        public TokenParserMatch(string tokenName, string delimitedFullTokenName)
        {
            TokenName = tokenName;
            DelimitedFullTokenName = delimitedFullTokenName;
        }

        public string TokenName { get; private set; }
        public string DelimitedFullTokenName { get; private set; }
    }

    /// <summary>
    /// Finds and replaces %(name) tokens.
    /// </summary>
    public static class TokenParser
    {
        private static readonly Regex TokenPattern = new Regex(@"%\(([^()]+)\)");

        public static IList<TokenParserMatch> RetrieveTokens(string text)
        {
            List<TokenParserMatch> result = new List<TokenParserMatch>();
            if (!string.IsNullOrEmpty(text))
            {
                foreach (Match match in TokenPattern.Matches(text))
                    result.Add(new TokenParserMatch(match.Groups[1].Value, match.Value));
            }
            return result;
        }

        /// <summary>
        /// Replaces each token whose name the resolver knows; unknown tokens are left as written.
        /// </summary>
        public static string Replace(string text, Func<string, string> resolve)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return TokenPattern.Replace(text, m => resolve(m.Groups[1].Value) ?? m.Value);
        }
    }
}
