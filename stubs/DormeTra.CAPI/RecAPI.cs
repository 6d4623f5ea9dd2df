// Stand-in for the OCR engine's flat C API (DormeTra.CAPI.RecAPI, a native library in the
// product), which DormeTra.Objects (022) calls. Only the entry points 022 calls, as static
// methods. This file: engine handles, the per-setting-collection state, bar types, code pages and
// language names. RecAPI.DC.cs: document classification projects.
// The stand-in recognises no bar codes and no characters: bar types are a table it keeps, code
// pages are the runtime's encodings, and the page text it checks is the text it was given or read.
namespace DormeTra.CAPI
{
    using DormeTra.ArgTypes;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    public static partial class RecAPI
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<IntPtr, object> handles = new Dictionary<IntPtr, object>();
        private static long lastHandle;

        private static IntPtr NewHandle(object o)
        {
            lock (sync)
            {
                var h = new IntPtr(++lastHandle);
                handles[h] = o;
                return h;
            }
        }

        private static T Get<T>(IntPtr h) where T : class
        {
            object o;
            lock (sync)
                return handles.TryGetValue(h, out o) ? o as T : null;
        }

        private static void Free(IntPtr h)
        {
            lock (sync)
                handles.Remove(h);
        }

        /// <summary>What the engine keeps under one setting collection ID.</summary>
        private class SettingState
        {
            public string CodePage = "windows-1252";
            public BAR_ENA[] BarTypes = SupportedBarTypes();
            public PROGMON_CB Progress;
            /// <summary>Text of the last page worked on with these settings.</summary>
            public string Text = string.Empty;
        }

        private static readonly Dictionary<int, SettingState> settingStates = new Dictionary<int, SettingState>();

        private static SettingState Setting(int sid)
        {
            SettingState s;
            lock (sync)
                if (!settingStates.TryGetValue(sid, out s))
                    settingStates[sid] = s = new SettingState();
            return s;
        }

        #region Bar types

        private const int BarTableSize = 41;

        private static BAR_ENA[] SupportedBarTypes()
        {
            return Enumerable.Range(0, BarTableSize).Select(i => Enum.IsDefined(typeof(BAR_TYPE), i) ? BAR_ENA.BE_ENABLED : BAR_ENA.BE_DISABLED).ToArray();
        }

        private static bool ValidBarTable(BAR_ENA[] table)
        {
            return table != null && table.Length == BarTableSize;
        }

        public static RECERR kRecGetAutoBarTypes(int sid, ref BAR_ENA[] barTypes)
        {
            barTypes = SupportedBarTypes();
            return RECERR.FREC_OK;
        }

        public static RECERR kRecGetBarTypes(int sid, ref BAR_ENA[] barTypes)
        {
            barTypes = (BAR_ENA[])Setting(sid).BarTypes.Clone();
            return RECERR.FREC_OK;
        }

        public static RECERR kRecSetBarTypes(int sid, BAR_ENA[] barTypes)
        {
            if (!ValidBarTable(barTypes) || Enumerable.Range(0, BarTableSize).Any(i => barTypes[i] == BAR_ENA.BE_ENABLED && !Enum.IsDefined(typeof(BAR_TYPE), i)))
                return RECERR.FREC_INVALID_PARAMETER;
            Setting(sid).BarTypes = (BAR_ENA[])barTypes.Clone();
            return RECERR.FREC_OK;
        }

        public static RECERR kRecGetBarTypeName(BAR_TYPE type, ref string name)
        {
            if (!Enum.IsDefined(typeof(BAR_TYPE), type))
                return RECERR.FREC_INVALID_PARAMETER;
            name = type.ToString().Substring("BAR_".Length);
            return RECERR.FREC_OK;
        }

        public static RECERR kRecGetBarInfo(BAR_TYPE type, ref BAR_INFO info)
        {
            if (!Enum.IsDefined(typeof(BAR_TYPE), type))
                return RECERR.FREC_INVALID_PARAMETER;
            info.Dimensions = type >= BAR_TYPE.BAR_PDF417 ? 2 : 1;
            return RECERR.FREC_OK;
        }

        /// <summary>
        /// The types of check (and previous) are read together when the engine supports each of
        /// them; result gets the supported ones of check.
        /// </summary>
        public static RECERR kRecCheckBarTypes(int sid, BAR_ENA[] check, BAR_ENA[] result, BAR_ENA[] previous)
        {
            if (!ValidBarTable(check) || (result != null && !ValidBarTable(result)) || (previous != null && !ValidBarTable(previous)))
                return RECERR.FREC_INVALID_PARAMETER;
            var supported = SupportedBarTypes();
            var err = RECERR.FREC_OK;
            for (int i = 0; i < BarTableSize; i++)
            {
                bool wanted = check[i] == BAR_ENA.BE_ENABLED;
                if ((wanted || (previous != null && previous[i] == BAR_ENA.BE_ENABLED)) && supported[i] != BAR_ENA.BE_ENABLED)
                    err = RECERR.FREC_BARTYPES_INCOMPATIBLE;
                if (result != null)
                    result[i] = wanted && supported[i] == BAR_ENA.BE_ENABLED ? BAR_ENA.BE_ENABLED : BAR_ENA.BE_DISABLED;
            }
            return err;
        }

        #endregion Bar types

        #region Code pages

        private static Encoding CodePage(string name)
        {
            try
            {
                return name == null ? null : Encoding.GetEncoding(name, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public static RECERR kRecGetAllCodePages(ref string[] codePages)
        {
            codePages = Encoding.GetEncodings().Select(e => e.Name).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToArray();
            return RECERR.FREC_OK;
        }

        public static RECERR kRecGetCodePage(int sid, ref string codePage)
        {
            codePage = Setting(sid).CodePage;
            return RECERR.FREC_OK;
        }

        public static RECERR kRecSetCodePage(int sid, string codePage)
        {
            if (CodePage(codePage) == null)
                return RECERR.FREC_INVALID_PARAMETER;
            Setting(sid).CodePage = codePage;
            return RECERR.FREC_OK;
        }

        public static RECERR kRecGetCodePageInfo(string codePage, ref string description, ref OUTCODEPAGETYPE type)
        {
            var enc = CodePage(codePage);
            if (enc == null)
                return RECERR.FREC_INVALID_PARAMETER;
            description = enc.EncodingName;
            type = enc is UnicodeEncoding || enc is UTF8Encoding || enc is UTF32Encoding || enc is UTF7Encoding ? OUTCODEPAGETYPE.OCPT_UNICODE
                : enc.IsSingleByte ? OUTCODEPAGETYPE.OCPT_SINGLEBYTE : OUTCODEPAGETYPE.OCPT_MULTIBYTE;
            return RECERR.FREC_OK;
        }

        /// <summary>
        /// Lists the characters of the settings' last page text that the current code page cannot
        /// hold, each as "character:occurrences", separated by ';'.
        /// </summary>
        public static RECERR kRecCheckCodePage(int sid, StringBuilder missing)
        {
            var s = Setting(sid);
            var enc = CodePage(s.CodePage);
            if (missing == null)
                return RECERR.FREC_INVALID_PARAMETER;
            foreach (var g in s.Text.GroupBy(c => c).Where(g => !Encodes(enc, g.Key)))
                missing.Append(missing.Length == 0 ? "" : ";").Append(g.Key).Append(':').Append(g.Count());
            return RECERR.FREC_OK;
        }

        private static bool Encodes(Encoding enc, char c)
        {
            try
            {
                enc.GetBytes(new[] { c });
                return true;
            }
            catch (EncoderFallbackException)
            {
                return false;
            }
        }

        /// <summary>Converts the first character of chars; bufflen gets the number of bytes it took.</summary>
        public static RECERR kRecConvertCodePage2Unicode(int sid, byte[] chars, ref nuint bufflen, ref char unicode)
        {
            var enc = CodePage(Setting(sid).CodePage);
            int n = chars == null ? 0 : (int)Math.Min((ulong)bufflen, (ulong)chars.Length);
            for (int k = 1; k <= n; k++)
            {
                try
                {
                    var c = enc.GetChars(chars, 0, k);
                    if (c.Length == 0)
                        continue;
                    unicode = c[0];
                    bufflen = (nuint)k;
                    return RECERR.FREC_OK;
                }
                catch (DecoderFallbackException)
                {
                }
            }
            bufflen = 0;
            return RECERR.FREC_CODEPAGE_CONVERSION;
        }

        public static RECERR kRecConvertUnicode2CodePage(int sid, char unicode, out byte[] chars)
        {
            var enc = CodePage(Setting(sid).CodePage);
            chars = Encodes(enc, unicode) ? enc.GetBytes(new[] { unicode }) : null;
            return chars == null ? RECERR.FREC_CODEPAGE_CONVERSION : RECERR.FREC_OK;
        }

        #endregion Code pages
    }

    /// <summary>
    /// Engine-wide settings information
    /// </summary>
    public static class Settings
    {
        public class LanguageData
        {
            public string EnglishName { get; internal set; }
        }

        /// <summary>
        /// The language's English name, from the culture whose ISO 639-2 code the language's
        /// name carries (LANG_ENG: English); else that code.
        /// </summary>
        public static LanguageData LanguageInfo(LANGUAGES lang)
        {
            string code = lang.ToString();
            code = code.StartsWith("LANG_") ? code.Substring(5).ToLowerInvariant() : code;
            var culture = CultureInfo.GetCultures(CultureTypes.NeutralCultures).FirstOrDefault(c => c.ThreeLetterISOLanguageName == code);
            return new LanguageData() { EnglishName = culture != null ? culture.EnglishName : code.ToUpperInvariant() };
        }
    }
}
