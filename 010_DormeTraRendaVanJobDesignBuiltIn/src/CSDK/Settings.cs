/*
 * Builds, at run time, a .NET class tree that mirrors the engine's settings tree, so settings can
 * be edited as typed properties and written out as Setting elements in an XML job snippet.
 * Initialize first fills two static lookups: descriptions taken from a help file and every enum
 * member name in the engine's assembly. It then copies the engine's setting nodes into
 * SettingWrapper objects and emits one class per node that has children, plus an enum type for the
 * engine's error codes. Each generated constructor stores the engine's current values, which also
 * serve as each property's DefaultValue. XMLSetting.GetXML compares against that DefaultValue, so
 * only values a user changed are written out. The static constructor looks up the emitted root
 * class by name, and each Settings instance creates one object of it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using System.Security;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn.CSDK
{
    /// <summary>
    /// Virtual type representing the OmniPage CSDK settings tree.
    /// This can be used to generate an XML job snippet.
    /// </summary>
    [TypeDescriptionProvider(typeof(SettingsTypeDescriptionProvider))]
    [DisplayName("")]
    public class Settings : XMLSnippet
    {
        /// <summary>
        /// The XML snippet will be generated based on the structure of this class
        /// </summary>
        public object Setting { get; set; } // WARNING: This property MUST be the first one in this class

        /// <summary>
        /// Every enum member name found in the engine's assembly. CreateClassProperty uses it to
        /// decide whether an enum setting's values can be written by name or must be written as
        /// numbers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static HashSet<string> EnumSet = new HashSet<string>();

        /// <summary>
        /// Description text for each setting, keyed by the lower-cased, trimmed setting name.
        /// LoadHints fills it, and CreateClassProperty looks keys up with the lower-cased full
        /// name. A setting with no entry gets a generic "Set '...' setting." description.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Dictionary<string, string> HintMap = new Dictionary<string, string>();

        /// <summary>
        /// The emitted root settings class that the static constructor finds. It stays null if the
        /// generated assembly or the type is missing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Type SettingType;

        /// <summary>
        /// Reads the help page that lists every setting from a compiled help file, using the COM
        /// structured-storage interfaces declared at the end of this class. It keeps each table
        /// row's first cell as the key and its fifth cell, stripped of markup, as the text. Any
        /// exception is swallowed, so HintMap may end up empty or only partly filled.
        /// </summary>
        private static void LoadHints()
        {
            try
            {
                // The file in the application folder is tried first. The documentation tree eight
                // folders up is only tried if that file is missing.
                String chmfile = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "RecAPIChm.bin");
                if (!File.Exists(chmfile))
                {
                    chmfile = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "..\\..\\..\\..\\..\\..\\..\\..\\Documentation\\RecApi\\RecAPI.chm");
                    if (!File.Exists(chmfile))
                        return;
                }

                // Creates the COM object registered under this class id and casts it to
                // IITStorage. The second argument lets Type.GetTypeFromCLSID throw when the id is
                // not registered, and the catch below then ends the method.
                IITStorage storage = (IITStorage)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("5D02926A-212E-11D0-9DF9-00A0C922E6EC"), true), true);
                if (storage == null)
                    return;

                IStorage istorage = null;
                // Opens the help file as a compound storage. The results come back through the out
                // parameters, which is why each out value is checked for null afterwards.
                storage.StgOpenStorage(chmfile, null, 0, IntPtr.Zero, 0, out istorage);
                if (istorage == null)
                    return;

                IStream istream = null;
                // Only this one page inside the help file is used. If it is missing, HintMap stays
                // empty.
                istorage.OpenStream("ALLSTS_DESC.html", 0, 0, 0, out istream);
                if (istream == null)
                    return;

                var iflag = new System.Runtime.InteropServices.ComTypes.STATSTG();
                // Stat fills cbSize with the stream length, and that length sizes the buffer so
                // the whole page is read in one call.
                istream.Stat(out iflag, 0);

                var bindata = new Byte[iflag.cbSize];
                // Passing IntPtr.Zero as the last argument means the number of bytes actually read
                // is not returned.
                istream.Read(bindata, (int)iflag.cbSize, IntPtr.Zero);

                XElement root = null;
                XmlNamespaceManager ns = null;
                using (var stream = new MemoryStream(bindata))
                {
                    // The page is parsed as XML with DTDs ignored. Markup that is not well-formed
                    // XML throws, and the outer catch then leaves HintMap empty.
                    var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore };
                    using (var reader = XmlReader.Create(stream, settings))
                    {
                        reader.MoveToContent();
                        // Walks the sibling div elements below the first div, looking for the one
                        // whose first attribute is class="contents". Only the first attribute of
                        // each div is checked.
                        if (reader.ReadToDescendant("div"))
                        {
                            do
                            {
                                // MoveToFirstAttribute leaves the reader on the attribute.
                                // MoveToElement below has to return to the element before
                                // ReadOuterXml or Skip can be used.
                                reader.MoveToFirstAttribute();
                                if (reader.HasAttributes && (reader.Name == "class") && (reader.Value == "contents"))
                                {
                                    if (reader.MoveToElement())
                                    {
                                        // Copies the whole contents div into an XElement, so the
                                        // rest of the parsing works on LINQ to XML rather than on
                                        // the reader.
                                        root = XElement.Parse(reader.ReadOuterXml());
                                        ns = new XmlNamespaceManager(reader.NameTable);
                                        // XPath can only match elements in a default namespace
                                        // through a prefix. The prefix "sts" is therefore bound to
                                        // the namespace of the contents div and used in every
                                        // query below.
                                        ns.AddNamespace("sts", root.GetDefaultNamespace().NamespaceName);
                                    }
                                    break;
                                }

                                // Returns from the attribute to the div. Skip then moves past its
                                // whole subtree, so ReadToNextSibling finds the next div on the
                                // same level.
                                if (!reader.MoveToElement())
                                {
                                    break;
                                }

                                reader.Skip();
                            }
                            while (reader.ReadToNextSibling("div"));
                        }
                    }
                }

                // Without a contents div there is nothing to read, and HintMap stays empty.
                if ((root == null) || (ns == null))
                    return;

                // Each first cell of a table row is taken as a setting name. Its parent row
                // supplies the matching description cell.
                foreach (XElement sttsettingname in root.XPathEvaluate(".//sts:table/sts:tr/sts:td[1]", ns).Cast<XElement>())
                {
                    // The fifth cell of the same row holds the description.
                    XElement sttdescription = (sttsettingname.Parent).XPathEvaluate("sts:td[5]", ns).Cast<XElement>().First(); // For every Job setting there's a description
                    if (sttdescription != null)
                    {
                        // List items anywhere in the row are made to start on new lines, so they
                        // stay apart once the markup is stripped. The first item gets an extra
                        // leading newline, which separates it from the text before the list.
                        var sttlistitems = (sttsettingname.Parent).XPathEvaluate(".//sts:li", ns).Cast<XElement>();
                        var itemcount = 0;
                        foreach (var xElement in sttlistitems)
                        {
                            // Setting Value replaces the item's children with plain text, so any
                            // markup nested inside a list item is flattened here.
                            xElement.Value = xElement.Value + '\n';
                            if (itemcount == 0)
                                xElement.Value = '\n' + xElement.Value;
                            itemcount++;
                        }

                        string hint = sttdescription.ToString();
                        // Removes every tag, which leaves only the text of the description cell,
                        // including the newlines added above.
                        hint = Regex.Replace(hint, "<.+?>", String.Empty);
                        hint = Regex.Replace(hint, "</.+?>", String.Empty);
                        // Keys are lower-cased and trimmed. When two rows carry the same name, the
                        // later row overwrites the earlier one.
                        HintMap[sttsettingname.Value.ToLower().Trim()] = hint;
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Fills EnumSet with the member names of every enum type in the engine's assembly. The
        /// HashSet drops duplicate names.
        /// </summary>
        private static void LoadEnums()
        {
            // The engine object's type is used only to reach the assembly that contains it.
            foreach (var enumerated in CSDK.Engine.GetType().Assembly.GetTypes())
            {
                if (enumerated.IsEnum)
                {
                    foreach (var name in enumerated.GetEnumNames())
                        EnumSet.Add(name);
                }
            }
        }

        /// <summary>
        /// Base class of every emitted settings class. GetXML turns one property of a generated
        /// object into one Setting element, unless its value equals the engine default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class XMLSetting : XMLSnippet
        {
            /// <summary>
            /// Receives one property of this generated object and its current value. It returns
            /// false, and adds nothing to root, when the value equals the property's DefaultValue
            /// or the property type has no XML type name. Otherwise it appends an optional comment
            /// and a Setting element carrying settingname, type and value attributes.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override bool GetXML(XElement root, PropertyDescriptor propertyinfo, Object value, Boolean verbose)
            {
                // _fullname is the private field that CreateClass emits into every generated type
                // and sets in its constructor to the node's dotted full name.
                var parentname = (String)GetType().GetField("_fullname", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(this);
                Object defaultvalue = null;
                // CreateClassProperty gives every leaf property exactly one DefaultValue. It holds
                // the engine's value read when the class was built.
                foreach (var attrib in propertyinfo.Attributes)
                {
                    var typeattrib = attrib as DefaultValueAttribute;
                    if (typeattrib != null)
                    {
                        defaultvalue = typeattrib.Value;
                        break;
                    }
                }
                bool isenum = false;
                bool isflag = false;
                // A generated enum stores int values, and its DefaultValue holds an int, so the
                // boxed enum is unboxed to int before comparing. Comparing the boxed enum directly
                // would never match the int default.
                if (propertyinfo.PropertyType.IsEnum)
                {
                    isenum = true;
                    // A value still equal to the engine default is left out of the snippet.
                    if (((int)value).Equals(defaultvalue))
                        return false;
                    // Attribute equality compares type and field values, so a fresh
                    // IntegerAttribute matches the marker that CreateClassProperty applied. Its
                    // presence means the value must be written as a number rather than as enum
                    // names.
                    if (propertyinfo.Attributes.Contains(new IntegerAttribute()))
                    {
                        isflag = true;
                    }
                }
                else if (value.Equals(defaultvalue))
                    return false;

                bool isrealvalue = true;
                // A Value property in a class that also has other properties holds the node's own
                // value, so settingname stays the class's full name. For example, "A.B" stays
                // "A.B" instead of becoming "A.B.Value". For every other property, its name is
                // appended after a dot.
                if (((propertyinfo.Name == "Value") && (TypeDescriptor.GetProperties(this).Count > 1)))
                    isrealvalue = false;
                if (isrealvalue)
                {
                    if (!String.IsNullOrEmpty(parentname))
                    {
                        parentname += ".";
                    }
                    parentname += propertyinfo.Name;
                }

                // Maps the property type to the type attribute. Enums are written as integer, and
                // any other type returns false, so properties holding nested setting groups are
                // never written by this method.
                var typename = "";
                if (propertyinfo.PropertyType == typeof(int))
                {
                    typename = "integer";
                }
                else if (propertyinfo.PropertyType == typeof(double))
                {
                    typename = "double";
                }
                else if (propertyinfo.PropertyType == typeof(string))
                {
                    typename = "string";
                }
                else if (propertyinfo.PropertyType == typeof(bool))
                {
                    typename = "boolean";
                }
                else if (propertyinfo.PropertyType.IsEnum)
                {
                    typename = "integer";
                }
                else
                    return false;

                // In verbose mode the property's description, from HintMap or the generic text,
                // goes in as an XML comment just before the Setting element.
                if (verbose)
                {
                    var comment = propertyinfo.Description;
                    if (!String.IsNullOrEmpty(comment))
                    {
                        root.Add(new XComment(comment));
                    }
                }

                // The element and attribute names match GetChildName and GetAttribName, which read
                // snippets back.
                var xsetting = new XElement("Setting");
                xsetting.Add(new XAttribute("settingname", parentname));
                xsetting.Add(new XAttribute("type", typename));
                // Enum values go out either as the raw int or by name. When the type is an integer
                // type, the type attribute says "integer" either way.
                if (isenum)
                {
                    if (isflag)
                    {
                        xsetting.Add(new XAttribute("value", (int)value));
                    }
                    else
                    {
                        // Enum.ToString lists the names of a flags combination separated by
                        // commas. Here each comma becomes '|'.
                        xsetting.Add(new XAttribute("value", (value.ToString().Replace(',', '|'))));
                    }
                }
                else
                    xsetting.Add(new XAttribute("value", value));
                root.Add(xsetting);
                return true;
            }
        }

        /// <summary>
        /// Marker attribute put on enum properties whose member names cannot be written as names.
        /// GetXML then writes the numeric value.
        /// </summary>
        internal class IntegerAttribute : Attribute
        {
        }

        /// <summary>
        /// In-memory copy of one engine setting node and its kept children. CreateClass and
        /// CreateClassProperty turn it into emitted types and properties.
        /// </summary>
        class SettingWrapper
        {
            /// <summary>
            /// The engine's current value. It becomes both the constructor's initial value and the
            /// DefaultValue.
            /// </summary>
            public object Value { get; private set; }
            public bool HasValue { get; private set; }
            public string Name { get; private set; }
            public string DisplayName { get; private set; }
            /// <summary>
            /// FullName with its last part replaced by the underscore-prefixed Name. It is used to
            /// name emitted nested classes.
            /// </summary>
            public string FullClassName { get; private set; }
            public string FullName { get; private set; }
            public STSTYPES SettingType { get; private set; }
            public List<SettingWrapper> Children { get; private set; }
            public bool HasChildren { get { return (Children.Count > 0); } }
            /// <summary>
            /// Parallel arrays of the same length: EnumNames[i] is the name of EnumValues[i].
            /// </summary>
            public int[] EnumValues { get; private set; }
            public string[] EnumNames { get; private set; }
            /// <summary>
            /// True when the engine marks the setting as accepting several values at once. The
            /// emitted enum then gets FlagsAttribute.
            /// </summary>
            public bool EnumFlags { get; private set; }

            public SettingWrapper()
            {
                Children = new List<SettingWrapper>();
            }
            
            /// <summary>
            /// Copies node data into setting, then recurses into every child node. Children with
            /// neither a value nor children of their own are dropped, so empty branches never reach
            /// CreateClass.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal static void BuildTree(SettingWrapper setting, SettingNode settingnode)
            {
                // Example: a node named "2X" becomes Name "_2X" with DisplayName "2X". A name that
                // starts with a letter keeps DisplayName null.
                setting.Name = settingnode.Name; // All names must be valid C# identifiers
                if ((setting.Name.Length > 0) && (!Char.IsLetter(setting.Name[0])))
                {
                    setting.DisplayName = setting.Name;
                    setting.Name = "_" + setting.Name;
                }

                // Only the last part of the dotted name is prefixed. For example, "A.B.2X" gives
                // FullClassName "A.B._2X", while FullName keeps "A.B.2X" for XML names and hint
                // lookups.
                setting.FullName = settingnode.FullName;
                if (String.IsNullOrEmpty(setting.DisplayName))
                    setting.FullClassName = setting.FullName;
                else
                {
                    var splitted = setting.FullName.Split('.');
                    splitted[splitted.Length - 1] = setting.Name;
                    setting.FullClassName = String.Join(".", splitted);
                }

                // HasValue starts from the node's own flag and is cleared below for types that
                // cannot become a typed property.
                setting.HasValue = settingnode.HasSetting;
                Object enumvalues = null;
                Object enumnames = null;
                if (setting.HasValue)
                {
                    var type = STSTYPES.NONE;
                    type = settingnode.Type;
                    switch (type)
                    {
                        case STSTYPES.NONE:
                            setting.HasValue = false;
                            break;
                        // An enum-like setting is kept only if its names and values line up, it
                        // has at least one value, and its current value is one of the values or a
                        // combination of flag values.
                        case STSTYPES.SPECIAL:
                            settingnode.GetEnumInfo(out enumvalues, out enumnames);
                            setting.EnumValues = (int[])enumvalues;
                            setting.EnumNames = (string[])enumnames;
                            setting.EnumFlags = settingnode.IsFlagSet(STSAPICONSTANTS.STSFLAG_MULTIPLEVALUES);
                            // Only if number of enum values is the same as number of enum names AND
                            // current value is among the enum values OR
                            // setting is flag based AND
                            // current value is among the possible flag combinations
                            // otherwise this setting value is considered as invalid and hidden
                            if ((setting.EnumValues.Count() == setting.EnumNames.Count()) && (setting.EnumValues.Count() > 0))
                            {
                                setting.SettingType = type;
                                setting.Value = settingnode.GetValue(0);
                                // A current value that is one of the listed values is valid as it
                                // stands.
                                if (setting.EnumValues.Contains((int)setting.Value))
                                    break;
                                // A setting that takes single values only is hidden when its
                                // current value is not listed.
                                if (!setting.EnumFlags)
                                {
                                    setting.HasValue = false;
                                    break;
                                }
                                // For flag settings, the value is valid only if clearing the bits
                                // of every listed value leaves zero. For example, with values
                                // {1,2,4} and current value 5: 5→4→4→0, so it is kept. A current
                                // value of 8 stays 8, so it is hidden.
                                int workingvalue = (int)setting.Value;
                                // Zero cannot be built from flag bits. When 0 is not listed, it is
                                // added as a member named "0", so the emitted enum can hold the
                                // current value.
                                if (workingvalue == 0)
                                {
                                    setting.EnumValues = setting.EnumValues.Append(0).ToArray();
                                    setting.EnumNames = setting.EnumNames.Append("0").ToArray();
                                }
                                // The loop stops early once every bit is covered. A zero value
                                // stops at the first member.
                                foreach (var enumvalue in setting.EnumValues)
                                {
                                    workingvalue &= (~enumvalue);
                                    if (workingvalue == 0)
                                        break;
                                }
                                if (workingvalue == 0)
                                    break;
                            }
                            // Reached when the counts differ, no values exist, or the flag bits do
                            // not add up to the current value.
                            setting.HasValue = false;
                            break;
                        // Plain value types keep the engine value as it is. CreateClassProperty
                        // later casts it to int, double, bool or string to match.
                        case STSTYPES.INTEGER:
                            setting.SettingType = type;
                            setting.Value = settingnode.GetValue(0);
                            break;
                        case STSTYPES.DOUBLE:
                            setting.SettingType = type;
                            setting.Value = settingnode.GetValue(0);
                            break;
                        case STSTYPES.BOOL:
                            setting.SettingType = type;
                            setting.Value = settingnode.GetValue(0);
                            break;
                        case STSTYPES.STRING:
                            setting.SettingType = type;
                            setting.Value = settingnode.GetValue(0);
                            break;
                        case STSTYPES.PATH:
                            setting.SettingType = type;
                            setting.Value = settingnode.GetValue(0);
                            break;
                        // Types that have no matching property type are hidden.
                        case STSTYPES.BITMAP:
                            setting.HasValue = false;
                            break;
                        case STSTYPES.IMAGE:
                            setting.HasValue = false;
                            break;
                        case STSTYPES.BLOB:
                            setting.HasValue = false;
                            break;
                        case STSTYPES.ATTACH:
                            setting.HasValue = false;
                            break;
                        case STSTYPES.ANY:
                            setting.HasValue = false;
                            break;
                    }
                }
                // Each child node is disposed once its subtree has been copied, including children
                // skipped by the continue below.
                foreach (SettingNode child in settingnode)
                {
                    var childsetting = new SettingWrapper();
                    using (child)
                    {
                        // SettingManager's root contains sections irrelevant to CSDK
                        var childfullname = child.FullName;
                        // A whole branch is dropped when its full name starts with one of these
                        // prefixes.
                        if (childfullname.StartsWith("Kernel.Scanner") || childfullname.StartsWith("Scanners") || childfullname.StartsWith("ScannersW") ||
                            childfullname.StartsWith("RendaVan") || childfullname.StartsWith("Converters")) continue;
                        BuildTree(childsetting, child);
                        // Branches that kept no value and no children are left out, so no empty
                        // class or property is emitted for them.
                        if ((!childsetting.HasChildren) && (!childsetting.HasValue)) continue;
                        setting.Children.Add(childsetting);
                    }
                }
            }

            /// <summary>
            /// Adds a backing field, a public property with getter and setter, and its attributes
            /// for one setting that has a value. It also appends IL to the caller's constructor
            /// that stores the engine value in the field. Settings without a value return before
            /// any IL is emitted.
            /// </summary>
            public static void CreateClassProperty(TypeBuilder typebuilder, ILGenerator ilconstructor, SettingWrapper setting, string name, string displayname)
            {
                // FamANDAssem together with Family has the same bits as Public, so the accessors
                // are public.
                var runtimemethodattribs = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                if (!setting.HasValue) return;
                Type t = null;
                TypeBuilder tb = null;
                CustomAttributeBuilder defaultvalue = null;
                CustomAttributeBuilder extraattr = null;
                // Loads "this" for the Stfld emitted after the switch. Each case then pushes the
                // constant to store.
                ilconstructor.Emit(OpCodes.Ldarg_0);
                switch (setting.SettingType)
                {
                    case STSTYPES.INTEGER:
                        ilconstructor.Emit(OpCodes.Ldc_I4, (int)setting.Value);
                        t = typeof(int);
                        defaultvalue = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { t }), new object[] { (int)setting.Value });
                        break;
                    case STSTYPES.BOOL:
                        // A bool is pushed as int32 0 or 1, which is how the evaluation stack
                        // holds it.
                        ilconstructor.Emit(OpCodes.Ldc_I4, Convert.ToInt32((bool)setting.Value));
                        t = typeof(bool);
                        defaultvalue = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { t }), new object[] { (bool)setting.Value });
                        break;
                    case STSTYPES.DOUBLE:
                        ilconstructor.Emit(OpCodes.Ldc_R8, (double)setting.Value);
                        t = typeof(double);
                        defaultvalue = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { t }), new object[] { (double)setting.Value });
                        break;
                    case STSTYPES.STRING:
                    case STSTYPES.PATH:
                        t = typeof(string);
                        ilconstructor.Emit(OpCodes.Ldstr, (string)setting.Value);
                        defaultvalue = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { t }), new object[] { (string)setting.Value });
                        break;
                    case STSTYPES.SPECIAL:
                        // Emits a nested enum type named after the property, for example
                        // "ModeEnum" for a setting named Mode, with one literal field per engine
                        // name and value.
                        tb = typebuilder.DefineNestedType(name + "Enum", TypeAttributes.NestedPublic | TypeAttributes.Sealed, typeof(Enum), null);
                        if (setting.EnumFlags)
                        {
                            defaultvalue = new CustomAttributeBuilder(typeof(FlagsAttribute).GetConstructor(new Type[] { }), new List<object>().ToArray());
                            tb.SetCustomAttribute(defaultvalue);
                        }
                        // value__ is the special instance field that gives an enum type its int
                        // storage.
                        var enumsupporttype = tb.DefineField("value__", typeof(int), FieldAttributes.Private | FieldAttributes.SpecialName);
                        enumsupporttype.SetConstant((int)setting.Value);
                        var enumcontainsnotprogable = false;
                        // One static literal per engine member. An entry "0" added in BuildTree
                        // becomes a member here too.
                        for (int i = 0; i < setting.EnumValues.Count(); i++)
                        {
                            var enumfield = tb.DefineField(setting.EnumNames[i], tb, 
                                FieldAttributes.FamANDAssem | FieldAttributes.Family | FieldAttributes.Static | FieldAttributes.Literal);
                            enumfield.SetConstant(setting.EnumValues[i]);
                            // A single name that has a space, contains lower-case letters, or is
                            // not among the engine's own enum names makes the whole property
                            // numeric. For example, the names "ON" and "OFF" keep name output only
                            // if both appear in EnumSet.
                            if (!enumcontainsnotprogable)
                            {
                                if (setting.EnumNames[i].Contains(' '))
                                    enumcontainsnotprogable = true;
                                else if (setting.EnumNames[i].ToUpper() != setting.EnumNames[i])
                                    enumcontainsnotprogable = true;
                                else if (!EnumSet.Contains(setting.EnumNames[i]))
                                    enumcontainsnotprogable = true;
                            }
                        }
                        // Completes the nested enum so it can be used as the field and property
                        // type below.
                        tb.CreateType();
                        // IntegerAttribute is the marker that GetXML looks for when choosing
                        // numeric output.
                        if (enumcontainsnotprogable)
                        {
                            extraattr = new CustomAttributeBuilder(typeof(IntegerAttribute).GetConstructor(new Type[] { }), new List<object>().ToArray());
                        }
                        ilconstructor.Emit(OpCodes.Ldc_I4, (int)setting.Value);
                        t = tb;
                        // The default is stored as an int rather than as the emitted enum. This
                        // matches the int comparison in GetXML.
                        defaultvalue = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { typeof(int) }), new object[] { (int)setting.Value });
                        break;
                    default:
                        return;
                }

                // Backing field "_" plus the property name, hidden from editors and debuggers.
                // FieldAttributes.Private leaves it readable only through the accessors.
                var fieldbuilder = typebuilder.DefineField("_" + name, t, FieldAttributes.Private);
                var enumbrowsable = new CustomAttributeBuilder(typeof(EditorBrowsableAttribute).GetConstructor(new Type[] { typeof(EditorBrowsableState) }),
                    new object[] { EditorBrowsableState.Never });
                var fieldbrowsable = new CustomAttributeBuilder(typeof(DebuggerBrowsableAttribute).GetConstructor(new Type[] { typeof(DebuggerBrowsableState) }), 
                    new object[] { DebuggerBrowsableState.Never });
                fieldbuilder.SetCustomAttribute(enumbrowsable);
                fieldbuilder.SetCustomAttribute(fieldbrowsable);
                ilconstructor.Emit(OpCodes.Stfld, fieldbuilder);
                // The DefaultValue holds the value that the constructor stores. GetXML relies on
                // this to skip unchanged settings.
                var property = typebuilder.DefineProperty(name, PropertyAttributes.HasDefault, t, null);
                property.SetCustomAttribute(defaultvalue);
                if (extraattr != null)
                    property.SetCustomAttribute(extraattr);
                // Only names that started with a non-letter have a DisplayName. It shows the
                // engine name instead of the underscore form.
                if (!String.IsNullOrEmpty(displayname))
                {
                    defaultvalue = new CustomAttributeBuilder(typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { displayname });
                    property.SetCustomAttribute(defaultvalue);
                }
                var description = "";
                // HintMap keys are lower-cased, so the full name is lower-cased for the lookup. A
                // missing entry gets the generic text.
                if (!HintMap.TryGetValue(setting.FullName.ToLower(), out description))
                    description = String.Format("Set '{0}' setting.", setting.FullName);
                defaultvalue = new CustomAttributeBuilder(typeof(DescriptionAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { description });
                property.SetCustomAttribute(defaultvalue);

                // Adds an XML documentation entry using the "P:" member id format for properties,
                // with the description as its summary.
                var xelem = new XElement("member");
                xelem.Add(new XAttribute("name", "P:" + property.DeclaringType.FullName + "." + property.Name));
                xelem.Add(new XElement("summary", description));
                CSDK.XMLDocumentation.Add(xelem);

                // The getter loads the backing field of this instance and returns it.
                var getmethod = typebuilder.DefineMethod("get_" + name, runtimemethodattribs, t, Type.EmptyTypes);
                ILGenerator getterilgen = getmethod.GetILGenerator();
                getterilgen.Emit(OpCodes.Ldarg_0);
                getterilgen.Emit(OpCodes.Ldfld, fieldbuilder);
                getterilgen.Emit(OpCodes.Ret);
                property.SetGetMethod(getmethod);

                // The setter stores its argument in the backing field.
                var setmethod = typebuilder.DefineMethod("set_" + name, runtimemethodattribs, null, new Type[] { t });
                ILGenerator setterilgen = setmethod.GetILGenerator();
                setterilgen.Emit(OpCodes.Ldarg_0);
                setterilgen.Emit(OpCodes.Ldarg_1);
                setterilgen.Emit(OpCodes.Stfld, fieldbuilder);
                setterilgen.Emit(OpCodes.Ret);
                property.SetSetMethod(setmethod);
            }

            /// <summary>
            /// Fills typebuilder with a _fullname field, a Value property for the node's own value
            /// and one property per child. The constructor sets each field to its engine value or
            /// to a nested group object. Branch children become separate top-level classes in the
            /// CSDK module, built by recursion before the parent completes. Returns the completed
            /// type.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static Type CreateClass(TypeBuilder typebuilder, SettingWrapper setting, ConstructorBuilder constructorbuilder)
            {
                var runtimemethodattribs = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                // The root call passes null, so its constructor is created here. Recursive calls
                // pass the ConstructorBuilder they already created, because the parent's
                // constructor emits Newobj on it.
                if (constructorbuilder == null)
                {
                    constructorbuilder = typebuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes);
                }
                ILGenerator constructoril = constructorbuilder.GetILGenerator();
                constructoril.Emit(OpCodes.Ldarg_0);
                // Chains to XMLSetting's parameterless constructor before any field is set.
                constructoril.Emit(OpCodes.Call, typeof(XMLSetting).GetConstructor(Type.EmptyTypes));

                // GetXML reads the field by this exact name through reflection, so the two names
                // must stay in step.
                var fullnamebackingfield = typebuilder.DefineField("_fullname", typeof(string), FieldAttributes.Private);
                var enumbrowsable = new CustomAttributeBuilder(typeof(EditorBrowsableAttribute).GetConstructor(new Type[] { typeof(EditorBrowsableState) }),
                    new object[] { EditorBrowsableState.Never });
                var fieldbrowsable = new CustomAttributeBuilder(typeof(DebuggerBrowsableAttribute).GetConstructor(new Type[] { typeof(DebuggerBrowsableState) }), 
                    new object[] { DebuggerBrowsableState.Never });
                fullnamebackingfield.SetCustomAttribute(enumbrowsable);
                fullnamebackingfield.SetCustomAttribute(fieldbrowsable);
                constructoril.Emit(OpCodes.Ldarg_0);
                // Stores the dotted full name, which is the prefix of every settingname this
                // object writes.
                constructoril.Emit(OpCodes.Ldstr, setting.FullName);
                constructoril.Emit(OpCodes.Stfld, fullnamebackingfield);

                // The node's own value becomes a property named Value. If the node has no value,
                // nothing is added.
                CreateClassProperty(typebuilder, constructoril, setting, "Value", null);

                // Constructor IL is appended in child order, one Ldarg_0 … Stfld group per child.
                foreach (var childsetting in setting.Children)
                {
                    if (!childsetting.HasChildren)
                    {
                        CreateClassProperty(typebuilder, constructoril, childsetting, childsetting.Name, childsetting.DisplayName);
                        continue;
                    }

                    // Branch classes are named by FullClassName plus "Setting". Using the prefixed
                    // name keeps the type name valid when a part of the name starts with a
                    // non-letter.
                    var ns = CSDK.CSDKModuleBuilder.DefineType(childsetting.FullClassName + "Setting", TypeAttributes.Public, typeof(XMLSetting));
                    var ctor = ns.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes);
                    // The recursive call completes the child class before it is used as a field
                    // type and with Newobj below.
                    CreateClass(ns, childsetting, ctor);

                    var fieldbuilder = typebuilder.DefineField("_" + childsetting.Name, ns, FieldAttributes.Private);
                    fieldbuilder.SetCustomAttribute(enumbrowsable);
                    fieldbuilder.SetCustomAttribute(fieldbrowsable);
                    // Group properties carry no DefaultValue, so the only value GetXML can match
                    // in them is their own Value and leaf properties.
                    var property = typebuilder.DefineProperty(childsetting.Name, PropertyAttributes.None, ns, null);
                    // ExpandableObjectConverter lets a property grid open the nested object in
                    // place.
                    var groupedproperty = new CustomAttributeBuilder(typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(Type) }),
                        new object[] { typeof(ExpandableObjectConverter) });
                    property.SetCustomAttribute(groupedproperty);
                    if (!String.IsNullOrEmpty(childsetting.DisplayName))
                    {
                        groupedproperty = new CustomAttributeBuilder(typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }),
                            new object[] { childsetting.DisplayName });
                        property.SetCustomAttribute(groupedproperty);
                    }
                    var groupdescription = String.Format("Edit settings in '{0}' namespace.", childsetting.FullName);
                    groupedproperty = new CustomAttributeBuilder(typeof(DescriptionAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { groupdescription });
                    property.SetCustomAttribute(groupedproperty);

                    // Documentation entry for the group property, in the same format as for leaf
                    // properties.
                    var xelem = new XElement("member");
                    xelem.Add(new XAttribute("name", "P:" + property.DeclaringType.FullName + "." + property.Name));
                    xelem.Add(new XElement("summary", groupdescription));
                    CSDK.XMLDocumentation.Add(xelem);

                    var getmethod = typebuilder.DefineMethod("get_" + childsetting.Name, runtimemethodattribs, ns, Type.EmptyTypes);
                    ILGenerator getterilgen = getmethod.GetILGenerator();
                    getterilgen.Emit(OpCodes.Ldarg_0);
                    getterilgen.Emit(OpCodes.Ldfld, fieldbuilder);
                    getterilgen.Emit(OpCodes.Ret);
                    property.SetGetMethod(getmethod);

                    var setmethod = typebuilder.DefineMethod("set_" + childsetting.Name, runtimemethodattribs, null, new Type[] { ns });
                    ILGenerator setterilgen = setmethod.GetILGenerator();
                    setterilgen.Emit(OpCodes.Ldarg_0);
                    setterilgen.Emit(OpCodes.Ldarg_1);
                    setterilgen.Emit(OpCodes.Stfld, fieldbuilder);
                    setterilgen.Emit(OpCodes.Ret);
                    property.SetSetMethod(setmethod);

                    // Each group field starts as a new nested object when AutoCreate is on, and as
                    // null otherwise. With AutoCreate on, building the root builds the whole
                    // object tree.
                    constructoril.Emit(OpCodes.Ldarg_0);
                    if (BuiltIn.Properties.Settings.Default.AutoCreate)
                        constructoril.Emit(OpCodes.Newobj, ctor);
                    else
                        constructoril.Emit(OpCodes.Ldnull);
                    constructoril.Emit(OpCodes.Stfld, fieldbuilder);
                }
                // Ends the constructor. It must be complete before CreateType bakes the type.
                constructoril.Emit(OpCodes.Ret);
                return typebuilder.CreateType();
            }
        }

        /// <summary>
        /// Runs CSDK.Initialize, then looks up the emitted "CSDKSettings" class by the name that
        /// Initialize gives it.
        /// </summary>
        static Settings()
        {
            CSDK.Initialize();
            Type csdksettingtype = null;
            // Without a generated assembly, SettingType stays null. Activator.CreateInstance then
            // throws ArgumentNullException when a Settings object is created.
            if (CSDK.CSDKAssembly != null)
            {
                csdksettingtype = CSDK.CSDKAssembly.GetType("CSDKSettings");
            }
            SettingType = csdksettingtype;
        }

        /// <summary>
        /// Each instance gets its own object of the generated root class, already filled with
        /// engine defaults by the emitted constructor.
        /// </summary>
        public Settings()
        {
            Setting = Activator.CreateInstance(SettingType);
        }

        /// <summary>
        /// Root element of the snippet that holds the Setting elements.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XElement GetRoot()
        {
            return new XElement("Settings");
        }

        /// <summary>
        /// XPath used to find Setting elements at any depth below the root.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override String GetChildName()
        {
            return ".//Setting";
        }

        /// <summary>
        /// Attribute that holds each setting's dotted name, as written by GetXML.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override String GetAttribName()
        {
            return "settingname";
        }

        /// <summary>
        /// Applies BuildTree's renaming to names read back from XML, so they match the generated
        /// property names. For example, "2X" becomes "_2X", while "Abc", null and empty pass
        /// through.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override String ProcessName(String name)
        {
            if ((String.IsNullOrEmpty(name)) || (Char.IsLetter(name[0])))
                return name;
            return "_" + name;
        }

        /// <summary>
        /// Builds the types that the static constructor and CreateClassProperty depend on: hints
        /// and enum names first, then the setting tree, the root class and the error-code enum.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void Initialize()
        {
            // HintMap and EnumSet must be filled before CreateClass runs, because property
            // descriptions and enum output modes are fixed when the types are emitted.
            LoadHints();
            LoadEnums();
            SettingWrapper rootsetting = new SettingWrapper();
            // Adds one document to the engine's document collection, then disposes both handles
            // right away.
            CSDK.Engine.GetDocuments(out Documents documents);
            using (documents)
            {
                Document idocument = null;
                documents.Add(out idocument);
                using (idocument)
                { }
            }
            SettingManager ism = null;
            CSDK.Engine.GetSettingManager(out ism);
            using (ism)
            {
                // With HiddenSettings on, the engine is asked to list hidden settings as well, so
                // they show up in the copied tree.
                if (BuiltIn.Properties.Settings.Default.HiddenSettings)
                {
                    ism.SetSettingValue("Global.StsMan.ListHidden", -1, true);
                }
                SettingNode iroot = null;
                // An empty name returns the root of the engine's settings tree.
                ism.GetItem("", out iroot);
                using (iroot)
                {
                    SettingWrapper.BuildTree(rootsetting, iroot);
                }
            }

            // The root class gets the name that the static constructor looks up.
            var dynamictype = CSDK.CSDKModuleBuilder.DefineType("CSDKSettings", TypeAttributes.Public, typeof(XMLSetting));
            SettingWrapper.CreateClass(dynamictype, rootsetting, null);

            // Emits a non-public int enum in the same module, with one member per RECERR value.
            var builder = CSDK.CSDKModuleBuilder.DefineEnum("RECERR", TypeAttributes.NotPublic, typeof(int));
            var enumtype = typeof(DormeTra.RendaVan.RECERR);
            var enumfields = enumtype.GetFields();

            // For each error code, the text returned through the out parameter, trimmed, becomes
            // the member name. The returned string becomes its Description.
            foreach (var inum in (RECERR[])Enum.GetValues(enumtype))
            {
                string hint;
                string error = CSDK.Engine.GetErrorInfo((int)inum, out hint);
                var elemdescription = builder.DefineLiteral(hint.Trim(), (int)inum);
                var att = new CustomAttributeBuilder(typeof(DescriptionAttribute).GetConstructor(new Type[] { typeof(string) }),
                    new object[] { error });
                elemdescription.SetCustomAttribute(att);
            }
            builder.CreateType();
        }

        /// <summary>
        /// Fake COM interface for getting access to CHM files
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("88cc31de-27ab-11d0-9df9-00a0c922e6ec")]
        [SuppressUnmanagedCodeSecurity]
        private interface IITStorage
        {
            /// <summary>
            /// These four methods only fill interface slots, so StgOpenStorage lines up with the
            /// fifth method after IUnknown in the COM vtable. Their order and count must not
            /// change.
            /// </summary>
            [PreserveSig]
            void Dummy1();

            [PreserveSig]
            void Dummy2();

            [PreserveSig]
            void Dummy3();

            [PreserveSig]
            void Dummy4();

            /// <summary>
            /// Opens a compound file by path and returns the storage through ppstg. LoadHints
            /// passes a read mode of 0 and no exclusions.
            /// </summary>
            int StgOpenStorage([In, MarshalAs(UnmanagedType.LPWStr)] String pwcsName, IStorage pstgPriority,
                Int32 grfMode, IntPtr snbExclude, Int32 reserved, out IStorage ppstg);
        }

        /// <summary>
        /// Fake COM interface for getting access to CHM files
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("0000000b-0000-0000-C000-000000000046")]
        [SuppressUnmanagedCodeSecurity]
        private interface IStorage
        {
            /// <summary>
            /// Fills the slot of IStorage's first method, so OpenStream binds to the second one.
            /// </summary>
            [PreserveSig]
            void Dummy1();

            int OpenStream([In, MarshalAs(UnmanagedType.LPWStr)] String pwcsName, Int32 reserved1,
                Int32 grfMode, Int32 reserved2, out IStream ppstm);
        }
    }
}
