namespace DormeTra.Objects
{
    using DormeTra.ArgTypes;
    using DormeTra.CAPI;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Security;

    /// <summary>
    /// Bar types listed in supported (most evolved) formats
    /// </summary>
    public class BarTypes
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SettingCollection settings;

        /// <summary />
        [SecuritySafeCritical]
        internal static BAR_TYPE[] Convert(BAR_ENA[] barena)
        {
            // Walks a fixed table of 41 flags, so barena must hold at least 41 entries or indexing
            // throws. Position i becomes BAR_TYPE value i: flags enabled at 2 and 5 give {
            // (BAR_TYPE)2, (BAR_TYPE)5 }.
            List<BAR_TYPE> values = new List<BAR_TYPE>();
            for (var i = 0; i < 41; i++)
            {
                if (barena[i] == BAR_ENA.BE_ENABLED)
                    values.Add((BAR_TYPE)i);
            }
            return values.ToArray();
        }

        /// <summary />
        [SecuritySafeCritical]
        internal static BAR_ENA[] Convert(BAR_TYPE[] bartypes)
        {
            // Always 41 entries so the engine gets a full table. Types not listed keep BAR_ENA's
            // default value.
            BAR_ENA[] barena = new BAR_ENA[41];
            foreach (var t in bartypes)
            {
                // A bar type whose value is 41 or more throws IndexOutOfRangeException. A
                // duplicate only sets the same flag again.
                barena[(int)t] = BAR_ENA.BE_ENABLED;
            }

            return barena;
        }

        /// <summary>
        /// Instantiate a bar type object. This object provides the list of bar types supported and methodes to check bar types compatibilities
        /// </summary>
        [SecuritySafeCritical]
        public BarTypes(SettingCollection settings = null)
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
                // Null is replaced with a new collection, so Settings is never null and the
                // settingID reads below cannot fail on it.
                this.settings = value == null ? new SettingCollection() : value;
            }
        }

        /// <summary>
        /// Get the bar types recognized by auto-detection process and that are supported by the engine(see <see cref="Current"/> and <see cref="CheckCompatibility"/> for methods to check compatibility of complex bars)
        /// </summary>
        public BAR_TYPE[] Auto
        {
            [SecuritySafeCritical]
            get
            {
                BAR_ENA[] autobarena = null;
                // The engine allocates the flag array through the ref argument.
                CSDKException.Check(RecAPI.kRecGetAutoBarTypes(Settings.settingID, ref autobarena));
                return Convert(autobarena);
            }
        }

        /// <summary>
        /// Get or set the bar types recognized by the engine.
        /// </summary>
        public BAR_TYPE[] Current
        {
            [SecuritySafeCritical]
            get
            {
                BAR_ENA[] recobjects = null;
                CSDKException.Check(RecAPI.kRecGetBarTypes(Settings.settingID, ref recobjects));
                return Convert(recobjects);
            }
            [SecuritySafeCritical]
            set
            {
                CSDKException.Check(RecAPI.kRecSetBarTypes(Settings.settingID, Convert(value)));
            }
        }

        /// <summary>
        /// Method returns bar type in human readable format.
        /// </summary>
        [SecuritySafeCritical]
        public static string GetName(BAR_TYPE type)
        {
            string name = null;
            CSDKException.Check(RecAPI.kRecGetBarTypeName(type, ref name));
            return name;
        }

        /// <summary>
        /// Method returns bar type info.
        /// </summary>
        [SecuritySafeCritical]
        public static BAR_INFO GetBarInfo(BAR_TYPE type)
        {
            BAR_INFO info = new BAR_INFO();
            CSDKException.Check(RecAPI.kRecGetBarInfo(type, ref info));
            return info;
        }

        /// <summary>
        /// check compatibility of a list of bar types
        /// </summary>
        /// <param name="check">bar to check compatibility</param>
        /// <returns>True if compatible</returns>
        [SecuritySafeCritical]
        public bool CheckCompatibility(BAR_TYPE[] check)
        {
            RECERR err = RecAPI.kRecCheckBarTypes(Settings.settingID, Convert(check), null, null);
            CSDKException.Check(err, false);
            // The answer comes from err itself, so any code other than FREC_OK yields false unless
            // Check throws for it.
            return err == RECERR.FREC_OK;
        }

        /// <summary>
        /// Check compatibility of several bar types
        /// </summary>
        /// <param name="check">List of bars to check compatibility</param>
        /// <param name="previous">If the first bar of the check table is a continuation of previous bar</param>
        /// <param name="result">on output, table of compatible bars. It is possible that bar table with uncompatible types return a "module bar table</param>
        /// <returns>True if compatible</returns>
        [SecuritySafeCritical]
        public bool CheckCompatibility(BAR_TYPE[] check, out BAR_TYPE[] result, BAR_TYPE[] previous = null)
        {
            BAR_ENA[] resulted = new BAR_ENA[41];
            // previous is optional, and null reaches the engine as null rather than as an empty
            // table.
            RECERR err = RecAPI.kRecCheckBarTypes(Settings.settingID, Convert(check), resulted, previous == null ? null : Convert(previous));
            // resulted holds the 41 flags the engine fills in, and result is built from them
            // before Check runs.
            result = Convert(resulted);
            CSDKException.Check(err, false);
            return err == RECERR.FREC_OK;
        }
    }
}
