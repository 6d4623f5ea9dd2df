namespace DormeTra.Objects
{
    using DormeTra.CAPI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Security;
    using System.Text;
    using DormeTra.ArgTypes;

    /// <summary>
    /// Code pages
    /// </summary>
    public class CodePages : IEnumerable
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SettingCollection settings;

        /// <summary>
        /// Instantiate the code page object.
        /// </summary>
        [SecuritySafeCritical]
        public CodePages(SettingCollection settings = null)
            : base()
        {
            this.Settings = settings;
        }

        /// <summary />
        public SettingCollection Settings
        {
            [SecuritySafeCritical]
            get { return this.settings; }
            [SecuritySafeCritical]
            set
            {
                // Null becomes a fresh collection, so Settings.settingID is always reachable
                // below.
                this.settings = value == null ? new SettingCollection() : value;
            }
        }

        public string Current
        {
            [SecuritySafeCritical]
            get
            {
                string codepage = null;
                CSDKException.Check(RecAPI.kRecGetCodePage(Settings.settingID, ref codepage));
                return codepage;
            }
            [SecuritySafeCritical]
            set
            {
                // The name goes to the engine as given, so an unknown name shows up only through
                // the returned error code.
                CSDKException.Check(RecAPI.kRecSetCodePage(Settings.settingID, value));
            }
        }

        /// <summary>
        /// Retrieve code page info.
        /// </summary>
        /// <param name="codepagename">The codepage name</param>
        /// <param name="description">On output, code page descriptive name</param>
        /// <param name="type">On output, codepage output type.</param>
        [SecuritySafeCritical]
        public static void GetCodePageInfo(string codepagename, out string description, out OUTCODEPAGETYPE type)
        {
            // The outputs are reset first so they hold defined values before the engine writes
            // them.
            description = null;
            type = default;
            CSDKException.Check(RecAPI.kRecGetCodePageInfo(codepagename, ref description, ref type));
        }

        /// <summary>
        /// Method checks whether the current code page supports all of the characters found in the texts anywhere on the page.
        /// If not, it returns a map of unsupported characters (and the number of their occurrences)
        /// </summary>
        /// <param name="missingchars">On output, a list of missing chars with their number of apearances</param>
        [SecuritySafeCritical]
        public void CheckCodePage(out string missingchars)
        {
            StringBuilder missings = new StringBuilder();
            // The engine fills missings. An empty result means every character on the page is
            // covered by the current code page.
            CSDKException.Check(RecAPI.kRecCheckCodePage(Settings.settingID, missings));
            missingchars = missings.ToString();
        }

        /// <summary>
        /// Get the list of all code pages supported by the engine.
        /// </summary>
        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            // Queries the engine again on every enumeration, because the list is not cached.
            return CodePageNames.GetEnumerator();
        }

        /// <summary />
        public static string[] CodePageNames
        {
            [SecuritySafeCritical]
            get
            {
                // Static and engine-wide, not tied to a setting collection as Current is.
                string[] codepagenames = null;
                CSDKException.Check(RecAPI.kRecGetAllCodePages(ref codepagenames));
                return codepagenames;
            }
        }

        /// <summary>
        /// This converts a single character in the character codes of the current codepage to a Unicode character.
        /// </summary>
        /// <param name="chars">Array that indicates the character codes of the current codepage whose code will be converted to Unicode.</param>
        /// <param name="bufflen">On input, the number of elements contained in <paramref name="chars"/>, and on output, the number of characters for which conversion succeeded</param>
        /// <param name="unicode">On output, the pointer to a wide string buffer into which Unicode characters are written</param>
        [SecuritySafeCritical]
        public void ConvertCodePageToUnicode(byte[] chars, ref nuint bufflen, out char unicode)
        {
            unicode = default;
            // bufflen is both the input count and the output count of converted characters, so
            // pass a variable set to chars.Length.
            CSDKException.Check(RecAPI.kRecConvertCodePage2Unicode(Settings.settingID, chars, ref bufflen, ref unicode));
        }

        /// <summary>
        /// This converts a single Unicode character to a character in the current codepage.
        /// </summary>
        /// <param name="unicode">Character in Unicode.</param>
        /// <param name="chars">[out] On output, pointer to the array of characters in the current codepage that correspond to <paramref name="unicode"/>. The data type of each array element is either unsigned byte (8 bits) or unsigned short (16 bits).</param>
        [SecuritySafeCritical]
        public void ConvertUnicodeToCodePage(char unicode, out byte[] chars)
        {
            // The engine allocates chars, and no buffer is passed in.
            CSDKException.Check(RecAPI.kRecConvertUnicode2CodePage(Settings.settingID, unicode, out chars));
        }
    }
}
