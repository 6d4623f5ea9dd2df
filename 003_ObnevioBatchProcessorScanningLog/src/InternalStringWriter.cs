/*
 * A StringWriter that stops growing once its buffer would pass a character cap and counts the
 * dropped text in CharsTruncated instead of throwing. It also folds repeated blank lines: a bare
 * WriteLine is skipped when the last write already ended a line. EnforceLength can be turned off
 * so that a final notice can still be written past the cap.
 */
using System;
using System.Text;

namespace Obnevio.BatchProcessor.Scanning.Logging
{
    internal class InternalStringWriter : System.IO.StringWriter
    {
        public StringBuilder Builder { get; set; }
        public int CharsTruncated { get { return charsTruncated; } }
        public bool EnforceLength { get; set; } = true;
        /// <summary>
        /// 40,000 characters unless the int constructor replaces it; the StringBuilder constructor
        /// keeps this default.
        /// </summary>
        private readonly int maxLogSize = 40 * 1000;
        private bool lastWriteWasNewLine;
        private int charsTruncated;

        public InternalStringWriter()
        {
            Builder = GetStringBuilder();
        }
        public InternalStringWriter(int maxLogSize)
        {
            this.maxLogSize = maxLogSize;
            Builder = GetStringBuilder();
        }
        public InternalStringWriter(StringBuilder builder) : base(builder)
        {
            Builder = builder;
        }

        public override void WriteLine()
        {
            if (!lastWriteWasNewLine)
            {
                base.WriteLine();
                lastWriteWasNewLine = true;
            }
        }

        /// <summary>
        /// Blank or whitespace-only lines are ignored. A line that would pass the cap is dropped
        /// whole and its full length is added to CharsTruncated; for example, a 500-char line
        /// against a 39,800-char buffer adds 500. Lines that are kept are trimmed before writing.
        /// </summary>
        public override void WriteLine(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return;

            if (EnforceLength)
                if ((Builder.Length + value.Length) > maxLogSize)
                {
                    charsTruncated += value.Length;
                    return;
                }

            base.WriteLine(value.Trim());
            lastWriteWasNewLine = true;
        }

        public override void Write(char[] buffer, int index, int count)
        {
            if (EnforceLength)
                if ((Builder.Length + Math.Max((count - index + 1), 0)) > maxLogSize)
                {
                    charsTruncated++;
                    return;
                }

            lastWriteWasNewLine = false;
            base.Write(buffer, index, count);
        }

        /// <summary>
        /// A single character that would pass the cap is dropped, and CharsTruncated grows by one.
        /// </summary>
        public override void Write(char value)
        {
            if (EnforceLength)
                if ((Builder.Length + 1) > maxLogSize)
                {
                    charsTruncated++;
                    return;
                }

            lastWriteWasNewLine = false;
            base.Write(value);
        }

        /// <summary>
        /// For a null value, Builder.Length + value?.Length is a null int?, so the comparison is
        /// false and a null string never counts as over the cap. A kept string counts as ending a
        /// line only if it ends with Environment.NewLine.
        /// </summary>
        public override void Write(string value)
        {
            if (EnforceLength)
                if ((Builder.Length + value?.Length) > maxLogSize)
                {
                    charsTruncated++;
                    return;
                }

            lastWriteWasNewLine = value != null && value.EndsWith(Environment.NewLine);
            base.Write(value);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
