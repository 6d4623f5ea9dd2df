/*
 * Plain data holders for document classification results and project vocabulary. DCMatch pairs a
 * class with a confidence value, settable only within the assembly, while the internal types carry
 * meta-word pattern/value pairs, stop words, and n-gram entries with weight, box coordinates,
 * drift and a group id.
 */
namespace DormeTra.Objects
{
    /// <summary>
    /// provide match probabilities for a page against all class in a project
    /// </summary>
    public class DCMatch
    {
        public DCClass Class { get; internal set; }

        /// <summary>
        /// Copied unchanged from the engine's per-class confidence when classification results are
        /// turned into matches.
        /// </summary>
        public uint Confidence { get; internal set; }
    }

    internal class DCMetaWord : object
    {
        /// <summary>
        /// Written with Value as the pattern and value attributes of a MetaWord XML element when
        /// meta-words are stored.
        /// </summary>
        public string Pattern { get; set; }

        public string Value { get; set; }
    }

    internal class DCStopWord : object
    {
        public string Word { get; set; }
    }

    internal class DCClassNGram : object
    {
        public string Words { get; set; }

        public string Value { get; set; }

        public DCNGramWeight Weight { get; set; }

        public long Left { get; set; }

        public long Top { get; set; }

        public long Right { get; set; }

        public long Bottom { get; set; }

        public long DriftCX { get; set; }

        public long DriftCY { get; set; }

        public int GroupId { get; set; }
    }
}
