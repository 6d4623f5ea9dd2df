using System.CodeDom.Compiler;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// The kind of a repository tag. Information is 0, so it is the default value.
    /// </summary>
    public enum TagType
    {
        /// <summary>
        /// The tag is a pure text tag such as keywords and titles
        /// </summary>
        Information,
        /// <summary>
        /// The tag is a security tag
        /// </summary>
        Secure,
    }
}
