/*
 * Rewrites legacy tokens: each $name$ becomes %(name), then any leftover $$ becomes $, so "a $X$ b
 * $$" yields "a %(X) b $"; null or empty input comes back unchanged.
 */
namespace Obnevio.BatchProcessor.ComponentModel.Design
{
    /// <summary>
    /// Internal class to allow support for legacy tokens
    /// </summary>
    public static class TokenMigrator
    {

        public static string MigrateString(string oldString)
        {
            if (string.IsNullOrEmpty(oldString))
                return oldString;

            string second = System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(oldString, @"\$(.+?)\$", "%($1)"), @"\$\$", "$");
            return second;
        }
    }
}
