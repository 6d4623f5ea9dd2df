/*
 * Builds, at run time, a set of property classes that mirror each configured converter's option
 * tree, and writes changed option values out as Property XML elements. Initialize reads converter
 * names from settings and asks the engine for each converter. It turns each converter's options
 * into a ConverterWrapper tree, then emits one XMLProperty subclass per converter plus an
 * OutputConverters class holding one property per converter. When CSDK.ConvertersAssembly exists,
 * the static constructor instead loads OutputConverters from it and fills the shared name lists
 * from its properties. Every Properties instance creates an OutputConverters object in Converters,
 * and GetXML and GetRoot locate a converter by dotted name through TypeDescriptor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using DormeTra.RendaVan;

namespace DormeTra.RendaVan.JobDesign.BuiltIn.CSDK
{
    /// <summary>
    /// Properties seen by TypeDescriptor come through PropertiesTypeDescriptionProvider, and GetXML
    /// and GetRoot below search those descriptors by name.
    /// </summary>
    [TypeDescriptionProvider(typeof(PropertiesTypeDescriptionProvider))]
    [DisplayName("")]
    public class Properties : XMLSnippet
    {
        /// <summary>
        /// The emitted or loaded OutputConverters class. The instance constructor instantiates it,
        /// so it must be set by the static constructor or by Initialize before any Properties
        /// object is created; otherwise Activator.CreateInstance receives null and throws.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Type ConvertersType = null;

        /// <summary>
        /// Maps the name of a generated enum type to the engine enum it stands for, so XMLProperty
        /// can write and parse enum values by member name instead of by number. Filled once in the
        /// static constructor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Dictionary<String, Type> TrueEnums = new Dictionary<String, Type>();

        /// <summary>
        /// Holds one OutputConverters object per Properties instance; it is typed Object because
        /// its class exists only at run time.
        /// </summary>
        public Object Converters
        {
            get;
            set;
        }


        /// <summary>
        /// Each instance gets its own OutputConverters object. Its generated constructor sets every
        /// converter property either to a new instance or to null, depending on the AutoCreate
        /// setting when the type was emitted.
        /// </summary>
        public Properties()
        {
            Converters = Activator.CreateInstance(ConvertersType);
        }

        /// <summary>
        /// Dotted names of every available converter. Initialize replaces this list and the three
        /// below wholesale after emitting the types, while the static constructor appends to the
        /// initially empty lists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static List<String> ConverterListAll { get; private set; } = new List<String>();

        /// <summary>
        /// Maps each converter name to its display name; because Dictionary.Add is used, a name
        /// appearing twice throws ArgumentException.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static Dictionary<String, String> ConverterMapAll { get; private set; } = new Dictionary<String, String>();

        /// <summary>
        /// Initialize puts names containing ".Image." here, while the static constructor puts every
        /// name without ".Text." here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static List<String> ConverterListImage { get; private set; } = new List<String>();

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static List<String> ConverterListText { get; private set; } = new List<String>();

        /// <summary>
        /// Serializes one converter's changed settings. The dotted parameter is turned into a
        /// property name, the matching descriptor's value must be an XMLSnippet, and its settings
        /// are added under a fresh Properties element. Returns null for an empty parameter, an
        /// unknown name, a null value, or when the snippet's GetXML reports false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XElement GetXML(Boolean verbose, String parameter)
        {
            if (String.IsNullOrEmpty(parameter))
                return null;

            // Generated property names use underscores where converter names use dots, e.g.
            // "A.Text.B" is looked up as "A_Text_B".
            String newname = parameter.Replace('.', '_');

            // Goes through the type description provider, so the names searched are whatever
            // PropertiesTypeDescriptionProvider exposes, not only the declared members.
            foreach (PropertyDescriptor description in TypeDescriptor.GetProperties(this))
            {
                if (description.Name == newname)
                {
                    XElement root = GetRoot();
                    // The value can be null when the object was never created, which yields null
                    // below.
                    XMLSnippet snippet = description.GetValue(this) as XMLSnippet;
                    if (snippet == null)
                        return null;
                    // The base GetXML adds the changed settings to root; a false result means
                    // nothing is returned.
                    if (!snippet.GetXML(root, verbose))
                        return null;

                    return root;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the snippet for a dotted converter name. When the property is still null, it
        /// creates and stores a new instance first, so callers can load values into it. Returns
        /// null for an empty name or no match.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XMLSnippet GetRoot(String parameter = null)
        {
            if (String.IsNullOrEmpty(parameter))
                return null;

            String newname = parameter.Replace('.', '_');

            foreach (PropertyDescriptor description in TypeDescriptor.GetProperties(this))
            {
                if (description.Name == newname)
                {
                    Object value = description.GetValue(this);
                    if (value == null)
                    {
                        // Requires a public parameterless constructor on the property type, which
                        // the generated converter classes define.
                        value = Activator.CreateInstance(description.PropertyType);
                        description.SetValue(this, value);
                    }
                    // A value that is not an XMLSnippet yields null even though the property was
                    // found.
                    return value as XMLSnippet;
                }
            }
            return null;
        }

        /// <summary>
        /// Root element that GetXML fills with Property children.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XElement GetRoot()
        {
            return new XElement("Properties");
        }

        /// <summary>
        /// XPath that selects Property elements at any depth beneath the context node, matching the
        /// elements XMLProperty writes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override String GetChildName()
        {
            return ".//Property";
        }
        /// <summary>
        /// Rebuilds the OutputConverters type from the engine. It gathers the converters named in
        /// settings, falling back to the setting's default list when none resolve, and emits one
        /// XMLProperty subclass per converter plus the OutputConverters class. It then publishes
        /// the name lists and writes the resolved names back to settings. AutoCreate is read while
        /// emitting, so its value is fixed into the generated constructors.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void Initialize()
        {
            List<String> converterlistall = new List<String>();
            List<String> converterlistimage = new List<String>();
            List<String> converterlisttext = new List<String>();
            Dictionary<String, String> converterdisplaynamemap = new Dictionary<String, String>();

            // All generated types go into this one module, so type names must be unique within it;
            // converter classes and nested group classes share that name space.
            ModuleBuilder builder = CSDK.ConvertersModuleBuilder;

            DormeTra.RendaVan.Converters converters = null;
            // The collection is disposed when the using block ends, after every lookup and type
            // emission below.
            CSDK.Engine.GetConverters(out converters);
            using (converters)
            {
                foreach (String name in DormeTra.RendaVan.JobDesign.BuiltIn.Properties.Settings.Default.Converters)
                {
                    Converter c = null;
                    // A name the engine cannot resolve is skipped rather than failing
                    // initialization.
                    try
                    {
                        converters.GetItem(name, out c);
                    }
                    catch
                    {
                        continue;
                    }

                    using (c)
                    {
                        String converter = c.Name;
                        converterlistall.Add(converter);
                        converterdisplaynamemap.Add(converter, c.DisplayName);

                        // Names are classified by substring. A name containing neither ".Text."
                        // nor ".Image." appears only in the full list and map. The continue
                        // statements end the iteration after the using block disposes c.
                        if (converter.Contains(".Text."))
                        {
                            converterlisttext.Add(converter);
                            continue;
                        }
                        if (converter.Contains(".Image."))
                        {
                            converterlistimage.Add(converter);
                            continue;
                        }
                    }
                }

                // Runs only when no configured name resolved, including when the setting is empty.
                if (converterlistall.Count == 0)
                {
                    // initialize converters when converters are still default
                    XmlReader reader = XmlReader.Create(new StringReader(DormeTra.RendaVan.JobDesign.BuiltIn.Properties.Settings.Default.Properties["Converters"].DefaultValue as String));
                    // The setting's default value is an XML-serialized StringCollection,
                    // deserialized here to get the default converter names.
                    XmlSerializer serializer = new XmlSerializer(typeof(StringCollection));

                    foreach (String name in (StringCollection)serializer.Deserialize(reader))
                    {
                        Converter c = null;
                        try
                        {
                            converters.GetItem(name, out c);
                        }
                        catch
                        {
                            continue;
                        }

                        using (c)
                        {
                            String converter = c.Name;
                            converterlistall.Add(converter);
                            converterdisplaynamemap.Add(converter, c.DisplayName);
                            if (converter.Contains(".Text."))
                            {
                                converterlisttext.Add(converter);
                                continue;
                            }
                            if (converter.Contains(".Image."))
                            {
                                converterlistimage.Add(converter);
                                continue;
                            }
                        }
                    }
                }

                // Container type whose properties each expose one converter's settings class.
                TypeBuilder type = builder.DefineType("OutputConverters", TypeAttributes.Public);
                // FamANDAssem (2) or Family (4) gives 6, the value of MethodAttributes.Public, so
                // the accessors are public; SpecialName marks them as property accessors.
                MethodAttributes attribute = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                // The constructor body is emitted in stages: the base call first, then one field
                // initializer per converter in the loop, then Ret after the loop.
                ILGenerator ilconstructor = type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes).GetILGenerator();

                // Calls Object's constructor on this before any field is stored.
                ilconstructor.Emit(OpCodes.Ldarg_0);
                ilconstructor.Emit(OpCodes.Call, typeof(Object).GetConstructor(Type.EmptyTypes));

                foreach (String name in converterlistall)
                {
                    Converter converter = null;
                    // Looked up again by name, because the first pass disposed each Converter
                    // after reading its names.
                    converters.GetItem(name, out converter);
                    using (converter)
                    {
                        ConverterWrapper wrapper = new ConverterWrapper();

                        // Builds the option tree: FileOption first, OutputMode when supported,
                        // then the visible top-level options.
                        ConverterWrapper.BuildConverter(wrapper, converter);

                        // The converter's class is named by its dotted name and derives from
                        // XMLProperty, so its instances serialize through XMLProperty.GetXML.
                        TypeBuilder typebuilder = builder.DefineType(wrapper.Name, TypeAttributes.Public, typeof(XMLProperty));
                        ConstructorBuilder constructor = typebuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes);

                        // Emits the class's fields, properties and constructor body and creates
                        // the type; the OutputConverters constructor below calls that constructor
                        // through its ConstructorBuilder.
                        ConverterWrapper.CreateClass(builder, typebuilder, wrapper, constructor);

                        // Member names cannot keep the dots, e.g. "A.Image.B" becomes property
                        // A_Image_B with backing field _A_Image_B. The static constructor and
                        // GetXML rely on this mapping.
                        String fname = wrapper.Name.Replace('.', '_');

                        // The backing field is hidden from editors and debuggers, so only the
                        // property appears.
                        FieldBuilder field = type.DefineField("_" + fname, typebuilder, FieldAttributes.Private);
                        CustomAttributeBuilder newBuilder = new CustomAttributeBuilder(typeof(EditorBrowsableAttribute).GetConstructor(new Type[] { typeof(EditorBrowsableState) }), new Object[] { EditorBrowsableState.Never });
                        CustomAttributeBuilder newBuilder1 = new CustomAttributeBuilder(typeof(DebuggerBrowsableAttribute).GetConstructor(new Type[] { typeof(DebuggerBrowsableState) }), new Object[] { DebuggerBrowsableState.Never });
                        field.SetCustomAttribute(newBuilder);
                        field.SetCustomAttribute(newBuilder1);

                        PropertyBuilder property = type.DefineProperty(fname, PropertyAttributes.None, typebuilder, null);
                        // ExpandableObjectConverter lets a property grid expand the converter into
                        // its option properties. DisplayName shows the engine's label, and
                        // DeveloperDisplayName keeps the dotted name.
                        CustomAttributeBuilder builder1 = new CustomAttributeBuilder(typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(Type) }), new Object[] { typeof(ExpandableObjectConverter) });
                        property.SetCustomAttribute(builder1);
                        builder1 = new CustomAttributeBuilder(typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(String) }), new Object[] { converter.DisplayName });
                        property.SetCustomAttribute(builder1);
                        builder1 = new CustomAttributeBuilder(typeof(DeveloperDisplayNameAttribute).GetConstructor(new Type[] { typeof(String) }), new Object[] { wrapper.Name });
                        property.SetCustomAttribute(builder1);
                        builder1 = new CustomAttributeBuilder(typeof(BrowsableAttribute).GetConstructor(new Type[] { typeof(Boolean) }), new Object[] { true });
                        property.SetCustomAttribute(builder1);

                        // The getter and setter only load and store the backing field.
                        MethodBuilder getter = type.DefineMethod("get_" + fname, attribute, typebuilder, Type.EmptyTypes);
                        ILGenerator ilgetter = getter.GetILGenerator();

                        ilgetter.Emit(OpCodes.Ldarg_0);
                        ilgetter.Emit(OpCodes.Ldfld, field);
                        ilgetter.Emit(OpCodes.Ret);

                        property.SetGetMethod(getter);

                        MethodBuilder setter = type.DefineMethod("set_" + fname, attribute, null, new Type[] { typebuilder });
                        ILGenerator ilsetter = setter.GetILGenerator();

                        ilsetter.Emit(OpCodes.Ldarg_0);
                        ilsetter.Emit(OpCodes.Ldarg_1);
                        ilsetter.Emit(OpCodes.Stfld, field);
                        ilsetter.Emit(OpCodes.Ret);

                        property.SetSetMethod(setter);

                        // Field initializer in the OutputConverters constructor: load this, push
                        // either a new converter object or null, then stfld.
                        ilconstructor.Emit(OpCodes.Ldarg_0);
                        if (DormeTra.RendaVan.JobDesign.BuiltIn.Properties.Settings.Default.AutoCreate)
                            ilconstructor.Emit(OpCodes.Newobj, constructor);
                        else
                            ilconstructor.Emit(OpCodes.Ldnull);
                        ilconstructor.Emit(OpCodes.Stfld, field);
                    }
                }

                // Closes the constructor body after all field initializers; CreateType below needs
                // the body complete.
                ilconstructor.Emit(OpCodes.Ret);
                // From here on, Properties instances can be constructed, since the instance
                // constructor creates ConvertersType.
                ConvertersType = type.CreateType();
            }

            // The lists are published in the order they were found in settings, unsorted,
            // replacing whatever the static constructor loaded.
            ConverterListAll = converterlistall;
            ConverterMapAll = converterdisplaynamemap;
            ConverterListImage = converterlistimage;
            ConverterListText = converterlisttext;

            // well this is a necessary step, otherwise those converter settings won't be serialized if they are not altered after startup
            DormeTra.RendaVan.JobDesign.BuiltIn.Properties.Settings.Default.Converters.Clear();
            // The saved list holds only resolved names, so unresolved entries drop out of
            // settings. In the fallback case, the default list is stored explicitly.
            DormeTra.RendaVan.JobDesign.BuiltIn.Properties.Settings.Default.Converters.AddRange(converterlistall.ToArray());
            JobSettings.Save();
        }

        /// <summary>
        /// Runs before the first use of Properties, including before Initialize executes. It
        /// registers the engine enum mappings and lets CSDK initialize. When CSDK has a converters
        /// assembly, it rebuilds the name lists from the OutputConverters properties and sorts
        /// them.
        /// </summary>
        static Properties()
        {
            // Keys are generated enum type names; CreateClassProperty names each enum after its
            // property with "Enum" appended.
            TrueEnums.Add("FileOptionEnum", typeof(CONV_FILEOPTIONS));
            TrueEnums.Add("OutputModeEnum", typeof(CONV_FORMATLEVEL));
            TrueEnums.Add("ColorQualityEnum", typeof(TColorQValues));
            TrueEnums.Add("PicturesEnum", typeof(R2_PICTURES_DPI));
            TrueEnums.Add("UseMRCEnum", typeof(TMRCTypeValues));
            TrueEnums.Add("PictureColorEnum", typeof(R2_PICTURES_BPP));

            CSDK.Initialize();

            // With no converters assembly, ConvertersType stays null until Initialize emits it.
            if (CSDK.ConvertersAssembly != null)
            {
                // Each public property of the loaded OutputConverters type is taken as one
                // converter.
                ConvertersType = CSDK.ConvertersAssembly.GetType("OutputConverters");

                foreach (PropertyInfo property in ConvertersType.GetProperties())
                {
                    // Reverses the underscore encoding, e.g. A_Text_B becomes A.Text.B; every
                    // underscore in the property name becomes a dot.
                    String name = property.Name.Replace("_", ".");
                    // Unlike Initialize, this puts every name without ".Text." into the image
                    // list.
                    if (name.Contains(".Text."))
                        ConverterListText.Add(name);
                    else
                        ConverterListImage.Add(name);
                    ConverterListAll.Add(name);
                    DisplayNameAttribute displayname = Attribute.GetCustomAttribute(property, typeof(DisplayNameAttribute)) as DisplayNameAttribute;
                    // The display name comes from the property's DisplayNameAttribute, or is the
                    // dotted name when that attribute is absent.
                    ConverterMapAll.Add(name, displayname != null ? displayname.DisplayName : name);
                }

                // In developer mode, lists are ordered by the raw dotted names with the default
                // string comparison.
                if (Personalization.DeveloperMode)
                {
                    ConverterListText.Sort();
                    ConverterListImage.Sort();
                    ConverterListAll.Sort();
                }
                else
                {
                    // Otherwise each name is ordered by the string ConverterNameConverter produces
                    // for it; every comparison converts both sides again.
                    ConverterNameConverter converter = new ConverterNameConverter();
                    ConverterListText.Sort((a, b) => converter.Convert(a, typeof(String), null, null).ToString().CompareTo(converter.Convert(b, typeof(String), null, null)));
                    ConverterListImage.Sort((a, b) => converter.Convert(a, typeof(String), null, null).ToString().CompareTo(converter.Convert(b, typeof(String), null, null)));
                    ConverterListAll.Sort((a, b) => converter.Convert(a, typeof(String), null, null).ToString().CompareTo(converter.Convert(b, typeof(String), null, null)));
                }
            }
        }

        /// <summary>
        /// Base class of every generated converter and group class. Its GetXML writes one Property
        /// element per leaf setting whose value differs from its default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class XMLProperty : XMLSnippet
        {
            public XMLProperty()
            {

            }

            /// <summary>
            /// Called with one property's descriptor and current value; returns true only when it
            /// added a Property element to root. Unchanged values, and types other than Int32,
            /// Double, String, Boolean and enums, add nothing and return false.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override Boolean GetXML(XElement root, PropertyDescriptor propertyinfo, Object value, Boolean verbose)
            {
                // Reads the _fullname field that CreateClass defines on each generated subclass
                // through GetType(), so this needs an instance of a generated class. The field
                // holds the group's dotted path, which is empty at a converter's top level.
                String fieldname = (String)GetType().GetField("_fullname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(this);
                Object defaultvalue = null;

                // CreateClassProperty gives every leaf property a DefaultValueAttribute holding
                // the engine's value at generation time; without one, defaultvalue stays null.
                foreach (Object attribute in propertyinfo.Attributes)
                {
                    if (attribute is DefaultValueAttribute defaultValueAttribute)
                    {
                        defaultvalue = defaultValueAttribute.Value;
                        break;
                    }
                }

                Boolean isenum = false;
                Type truetype = null;
                if (propertyinfo.PropertyType.IsEnum)
                {
                    isenum = true;
                    // Enum defaults are recorded as Int32, so the value is unboxed to Int32 before
                    // comparing; a boxed enum would not equal a boxed int.
                    if (((Int32)value).Equals(defaultvalue))
                        return false;
                    // Finds the engine enum whose TrueEnums key equals the generated enum's type
                    // name. With no match, truetype stays null and the number is written instead.
                    foreach (KeyValuePair<String, Type> e in TrueEnums)
                    {
                        if (e.Key == propertyinfo.PropertyType.Name)
                        {
                            truetype = e.Value;
                            break;
                        }
                    }
                }
                else
                {
                    // Compares the boxed values, e.g. a Double default of 1.5 equals a value of
                    // 1.5, so that setting is not written.
                    if (value.Equals(defaultvalue))
                        return false;
                }

                // Builds the dotted path: with _fullname "A.B" and property C, the result is
                // "A.B.C"; with an empty _fullname it is just "C".
                if (!String.IsNullOrEmpty(fieldname))
                    fieldname += ".";
                fieldname += propertyinfo.Name;

                // The type attribute tells a reader how to interpret value; enums are written as
                // integer even when the value is a member name.
                String type = "";
                if (propertyinfo.PropertyType == typeof(Int32))
                    type = "integer";
                else if (propertyinfo.PropertyType == typeof(Double))
                    type = "double";
                else if (propertyinfo.PropertyType == typeof(String))
                {
                    // A String property counts as a secured string only when its editor is
                    // PasswordPropertyValueEditor. CreateClassProperty attaches that editor to
                    // properties in the PROPERTYCATEGORY_PASSWORD category.
                    if (propertyinfo.Attributes[typeof(EditorAttribute)] is EditorAttribute editor && editor.EditorTypeName == typeof(PasswordPropertyValueEditor).AssemblyQualifiedName)
                        type = "securedstring";
                    else
                        type = "string";
                }
                else if (propertyinfo.PropertyType == typeof(Boolean))
                    type = "boolean";
                else if (propertyinfo.PropertyType.IsEnum)
                    type = "integer";
                else
                    return false;


                XElement property = new XElement("Property");
                property.Add(new XAttribute("propertyname", fieldname));
                property.Add(new XAttribute("type", type));

                // For a mapped engine enum, Enum.ToObject(...).ToString() writes the member name,
                // or comma-separated names for a combination; otherwise the raw number is written.
                if (isenum)
                {
                    if (truetype == null)
                        property.Add(new XAttribute("value", (Int32)value));
                    else
                        property.Add(new XAttribute("value", Enum.ToObject(truetype, (Int32)value).ToString()));
                }
                else
                    property.Add(new XAttribute("value", value));

                root.Add(property);

                return true;
            }

            /// <summary>
            /// Attribute that identifies a property when elements are read back; it is the same
            /// name GetXML writes.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            [SuppressMessage("Globalization", "CA1303: 请不要将文本作为本地化参数传递", Justification = "Xml names are constants.")]
            internal override String GetAttribName()
            {
                return "propertyname";
            }

            /// <summary>
            /// Parses an enum value read from XML. For a generated enum with an engine counterpart,
            /// '|' separators become ',', so "X|Y" is parsed by Enum.Parse as the combination of X
            /// and Y. The result is then an engine enum value, not the generated enum. Every other
            /// enum falls back to the base parser.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override Object ParseEnum(PropertyDescriptor propertyinfo, String value)
            {
                foreach (KeyValuePair<String, Type> e in TrueEnums)
                {
                    if (e.Key == propertyinfo.PropertyType.Name)
                        return Enum.Parse(e.Value, value.Replace('|', ','));
                }
                return base.ParseEnum(propertyinfo, value);
            }
        }

        /// <summary>
        /// In-memory tree of a converter's options, read from the engine once and then turned into
        /// emitted classes. Group nodes carry Children, while leaf nodes carry Value and, for
        /// enums, the parallel value, name and description arrays.
        /// </summary>
        class ConverterWrapper
        {
            public Object Value { get; private set; }
            public String Name { get; private set; }
            public String FullName { get; private set; }
            public String DisplayName { get; private set; }

            /// <summary>
            /// Defaults to PROPERTY_GROUP, which stays the root node's type because BuildConverter
            /// never sets it.
            /// </summary>
            public PROPERTYTYPE PorpertyType { get; private set; } = PROPERTYTYPE.PROPERTY_GROUP;
            public PROPERTYCATEGORY PropertyCategory { get; private set; } = PROPERTYCATEGORY.PROPERTYCATEGORY_GENERAL;

            public List<ConverterWrapper> Children { get; private set; }
            = new List<ConverterWrapper>();

            /// <summary>
            /// Decides in CreateClass whether a node becomes a simple property or a nested class.
            /// </summary>
            public bool HasChildren => Children.Count > 0;
            /// <summary>
            /// The three enum arrays have the same length and order; index v describes one enum
            /// member.
            /// </summary>
            public Int32[] EnumValues { get; private set; }
            public String[] EnumNames { get; private set; }
            public String[] EnumDescriptions { get; private set; }

            /// <summary>
            /// Fills the root node for a converter. Its FullName is empty, so top-level options
            /// serialize with their own name as the path. FileOption is read unguarded, so an
            /// engine failure there propagates, while OutputMode is optional.
            /// </summary>
            public static void BuildConverter(ConverterWrapper converterwrapper, Converter converter)
            {
                converterwrapper.Name = converter.Name;
                converterwrapper.FullName = "";
                ConverterProperty fileoption = null;
                converter.Item("FileOption", out fileoption);
                using (fileoption)
                {
                    ConverterWrapper wrapper = new ConverterWrapper();

                    BuilConverterTree(wrapper, fileoption);
                    converterwrapper.Children.Add(wrapper);
                }
                // Any exception from looking up or reading OutputMode is swallowed, and that child
                // is left out.
                try
                {
                    ConverterProperty outputmode = null;
                    converter.Item("OutputMode", out outputmode);
                    using (outputmode)
                    {
                        ConverterWrapper wrapper = new ConverterWrapper();

                        BuilConverterTree(wrapper, outputmode);
                        converterwrapper.Children.Add(wrapper);
                    }
                }
                catch
                {
                    // converter don't support output mode
                }

                ConverterProperty children = null;
                // "." requests the converter's top-level option collection, enumerated below.
                converter.Item(".", out children);
                using (children)
                {
                    foreach (ConverterProperty property in children)
                    {
                        ConverterWrapper wrapper = new ConverterWrapper();
                        using (property)
                        {
                            // Invisible options are skipped, and so are groups left with no
                            // visible children, which would otherwise become empty classes.
                            if (!property.Visible)
                                continue;
                            BuilConverterTree(wrapper, property);
                            if (!wrapper.HasChildren && wrapper.PorpertyType == PROPERTYTYPE.PROPERTY_GROUP)
                                continue;
                            converterwrapper.Children.Add(wrapper);
                        }
                    }
                }
            }
            /// <summary>
            /// Copies one engine property into a node and recurses into groups. Value is read only
            /// for LONG, BOOL, STRING, DOUBLE and ENUM; other types leave Value null and no
            /// children.
            /// </summary>
            public static void BuilConverterTree(ConverterWrapper converter, ConverterProperty converterproperty)
            {
                converter.FullName = converterproperty.FullName;
                converter.DisplayName = converterproperty.DisplayName;
                converter.Name = converterproperty.Name;
                converter.PorpertyType = converterproperty.Type;
                try
                {
                    // When Category throws, the default PROPERTYCATEGORY_GENERAL stays, and the
                    // property is never treated as a password.
                    converter.PropertyCategory = converterproperty.Category;
                }
                catch
                {
                    // Converter from OP20
                }

                switch (converter.PorpertyType)
                {
                    case PROPERTYTYPE.PROPERTY_LONG:
                        converter.Value = converterproperty.Value;
                        break;
                    case PROPERTYTYPE.PROPERTY_BOOL:
                        converter.Value = converterproperty.Value;
                        break;
                    case PROPERTYTYPE.PROPERTY_STRING:
                        converter.Value = converterproperty.Value;
                        break;
                    case PROPERTYTYPE.PROPERTY_DOUBLE:
                        converter.Value = converterproperty.Value;
                        break;
                    // Only PROPERTY_ENUM gets a value list; it later becomes a generated enum
                    // instead of a plain Int32.
                    case PROPERTYTYPE.PROPERTY_ENUM:
                        converter.Value = converterproperty.Value;
                        ConverterEnumValues enumvalues = null;
                        // The engine's enum list is disposed when done, and each member is
                        // disposed right after its fields are copied.
                        converterproperty.GetEnumValues(out enumvalues);
                        using (enumvalues)
                        {
                            List<Int32> enumvalue = new List<Int32>();
                            List<String> enumname = new List<String>();
                            List<String> enumdescription = new List<String>();
                            foreach (ConverterEnumValue value in enumvalues)
                            {
                                using (value)
                                {
                                    enumvalue.Add(value.Value);
                                    enumname.Add(value.Name);
                                    enumdescription.Add(value.DisplayName);
                                }
                            }
                            converter.EnumValues = enumvalue.ToArray();
                            converter.EnumNames = enumname.ToArray();
                            converter.EnumDescriptions = enumdescription.ToArray();
                        }

                        break;
                    case PROPERTYTYPE.PROPERTY_GROUP:
                        // Uses the same filtering as BuildConverter: invisible properties and
                        // groups without children are dropped.
                        foreach (ConverterProperty property in converterproperty)
                        {
                            ConverterWrapper wrapper = new ConverterWrapper();
                            using (property)
                            {
                                if (!property.Visible)
                                    continue;
                                BuilConverterTree(wrapper, property);
                                if (!wrapper.HasChildren && wrapper.PorpertyType == PROPERTYTYPE.PROPERTY_GROUP)
                                    continue;
                                converter.Children.Add(wrapper);
                            }
                        }
                        break;
                }
            }

            /// <summary>
            /// Adds one leaf setting to a generated class: a backing field _name, and a property
            /// name whose DefaultValueAttribute equals the engine's current value. It also emits a
            /// constructor initializer that stores that value. A new object therefore starts at the
            /// engine's defaults, and XMLProperty.GetXML writes nothing for it until a value
            /// changes.
            /// </summary>
            public static void CreateClassProperty(TypeBuilder typebuilder, ILGenerator ilconstructor, ConverterWrapper converter, String name)
            {
                MethodAttributes attribute = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

                Type valuetype = null;
                TypeBuilder enumbuilder = null;
                FieldBuilder enumbuilderfield = null;
                CustomAttributeBuilder attributebuilder = null;

                bool setPassword = false;
                // Starts the field initializer this._name = default; each case pushes the
                // constant, and stfld follows after the switch.
                ilconstructor.Emit(OpCodes.Ldarg_0);

                switch (converter.PorpertyType)
                {
                    case PROPERTYTYPE.PROPERTY_LONG:
                        // These casts require Value to hold a boxed Int32, and likewise Boolean,
                        // Double or String in the cases below; another boxed type throws
                        // InvalidCastException.
                        ilconstructor.Emit(OpCodes.Ldc_I4, (Int32)converter.Value);
                        valuetype = typeof(Int32);
                        attributebuilder = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { valuetype }), new Object[] { (Int32)converter.Value });
                        break;
                    case PROPERTYTYPE.PROPERTY_BOOL:
                        // IL has no Boolean constant, so true is pushed as 1 and false as 0.
                        ilconstructor.Emit(OpCodes.Ldc_I4, Convert.ToInt32((Boolean)converter.Value));
                        valuetype = typeof(Boolean);
                        attributebuilder = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { valuetype }), new Object[] { (Boolean)converter.Value });
                        break;
                    case PROPERTYTYPE.PROPERTY_DOUBLE:
                        ilconstructor.Emit(OpCodes.Ldc_R8, (Double)converter.Value);
                        valuetype = typeof(Double);
                        attributebuilder = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { valuetype }), new Object[] { (Double)converter.Value });
                        break;
                    case PROPERTYTYPE.PROPERTY_STRING:
                        valuetype = typeof(String);

                        ilconstructor.Emit(OpCodes.Ldstr, (String)converter.Value);
                        attributebuilder = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { valuetype }), new Object[] { (String)converter.Value });

                        break;
                    case PROPERTYTYPE.PROPERTY_ENUM:
                        // Each enum option gets its own nested enum type named after the property
                        // with "Enum" appended, e.g. property X gives XEnum; this is the name
                        // TrueEnums is searched with.
                        enumbuilder = typebuilder.DefineNestedType(name + "Enum", TypeAttributes.NestedPublic | TypeAttributes.Sealed, typeof(Enum), null);
                        enumbuilderfield = enumbuilder.DefineField("value__", typeof(Int32), attributes: FieldAttributes.Private | FieldAttributes.SpecialName);
                        enumbuilderfield.SetConstant(converter.Value);
                        // Defines one static literal field per engine member; FamANDAssem (2) or
                        // Family (4) gives 6, the value of FieldAttributes.Public. Members with
                        // empty descriptions get no DescriptionAttribute.
                        for (Int32 v = 0; v < converter.EnumValues.Count(); v++)
                        {
                            enumbuilderfield = enumbuilder.DefineField(converter.EnumNames[v], enumbuilder, FieldAttributes.FamANDAssem | FieldAttributes.Family | FieldAttributes.Static | FieldAttributes.Literal);
                            enumbuilderfield.SetConstant(converter.EnumValues[v]);
                            if(!String.IsNullOrEmpty(converter.EnumDescriptions[v]))
                            {
                                attributebuilder = new CustomAttributeBuilder(typeof(DescriptionAttribute).GetConstructor(new Type[] { typeof(String) }), new Object[] { converter.EnumDescriptions[v] });
                                enumbuilderfield.SetCustomAttribute(attributebuilder);
                            }
                        }
                        // The enum's TypeConverterAttribute names CustomizedEnumConverter closed
                        // over the generated enum, passed as an assembly-qualified name string.
                        Type truetype = typeof(CustomizedEnumConverter<>).MakeGenericType(enumbuilder);
                        attributebuilder = new CustomAttributeBuilder(typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(String) }), new Object[] { truetype.AssemblyQualifiedName });
                        enumbuilder.SetCustomAttribute(attributebuilder);
                        // The enum is created here, before the field and property below use it as
                        // their type.
                        enumbuilder.CreateType();

                        // The constructor stores the plain Int32 constant into the enum-typed
                        // field, since the enum's underlying type is Int32.
                        ilconstructor.Emit(OpCodes.Ldc_I4, (Int32)converter.Value);
                        valuetype = enumbuilder;
                        // The enum default is recorded as an int, which is what XMLProperty.GetXML
                        // compares against after unboxing.
                        attributebuilder = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { typeof(int) }), new Object[] { (Int32)converter.Value });

                        break;

                    default:
                        return;
                }

                // Backing field with a leading underscore; the stfld below completes the
                // constructor initializer started before the switch.
                FieldBuilder field = typebuilder.DefineField("_" + name, valuetype, FieldAttributes.Private);
                CustomAttributeBuilder newBuilder = new CustomAttributeBuilder(typeof(EditorBrowsableAttribute).GetConstructor(new Type[] { typeof(EditorBrowsableState) }), new Object[] { EditorBrowsableState.Never });
                CustomAttributeBuilder newBuilder1 = new CustomAttributeBuilder(typeof(DebuggerBrowsableAttribute).GetConstructor(new Type[] { typeof(DebuggerBrowsableState) }), new Object[] { DebuggerBrowsableState.Never });
                field.SetCustomAttribute(newBuilder);
                field.SetCustomAttribute(newBuilder1);
                ilconstructor.Emit(OpCodes.Stfld, field);

                PropertyBuilder property = typebuilder.DefineProperty(name, PropertyAttributes.HasDefault, valuetype, null);
                property.SetCustomAttribute(attributebuilder);
                if (!String.IsNullOrEmpty(converter.DisplayName))
                {
                    attributebuilder = new CustomAttributeBuilder(typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(String) }), new Object[] { converter.DisplayName });
                    property.SetCustomAttribute(attributebuilder);
                }

                // Password options get the password editor and hint texts, and a companion
                // set-only property is generated below.
                if (converter.PropertyCategory == PROPERTYCATEGORY.PROPERTYCATEGORY_PASSWORD)
                {
                    // Set attribute for PasswordPropertyValueEditor and PasswordConverter
                    attributebuilder = new CustomAttributeBuilder(typeof(EditorAttribute).GetConstructor(new Type[] { typeof(System.Type), typeof(System.Type) }), new System.Object[] { typeof(PasswordPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.PropertyValueEditor) });
                    property.SetCustomAttribute(attributebuilder);
                    attributebuilder = new CustomAttributeBuilder(typeof(HintTextAttribute).GetConstructor(new Type[] { typeof(System.String) }), new System.Object[] { "Enter password" });
                    property.SetCustomAttribute(attributebuilder);
                    attributebuilder = new CustomAttributeBuilder(typeof(ToolTipTextAttribute).GetConstructor(new Type[] { typeof(System.String) }), new System.Object[] { "Enter password" });
                    property.SetCustomAttribute(attributebuilder);
                    setPassword = true;
                }

                MethodBuilder getter = typebuilder.DefineMethod("get_" + name, attribute, valuetype, Type.EmptyTypes);
                ILGenerator ilgetter = getter.GetILGenerator();

                ilgetter.Emit(OpCodes.Ldarg_0);
                ilgetter.Emit(OpCodes.Ldfld, field);
                ilgetter.Emit(OpCodes.Ret);

                property.SetGetMethod(getter);

                MethodBuilder setter = typebuilder.DefineMethod("set_" + name, attribute, null, new Type[] { valuetype });
                ILGenerator ilsetter = setter.GetILGenerator();


                // For a password option P, PUnsecured is a set-only property. Its setter passes
                // the argument to PasswordConverter.Encrypt, casts the result to String and calls
                // P's setter. A value assigned through PUnsecured is therefore stored in P in the
                // form Encrypt returned.
                if (setPassword)
                {
                    PropertyBuilder setterProperty = typebuilder.DefineProperty(name + "Unsecured", PropertyAttributes.None, valuetype, null);

                    MethodBuilder setterUnsecured = typebuilder.DefineMethod("set_" + name + "Unsecured", attribute, null, new Type[] { valuetype });
                    ILGenerator ilsetterUnsecured = setterUnsecured.GetILGenerator();

                    ilsetterUnsecured.Emit(OpCodes.Ldarg_0);
                    ilsetterUnsecured.Emit(OpCodes.Ldarg_1);
                    // The call below targets setter before its body is emitted; a MethodBuilder
                    // can be referenced before its IL exists.
                    ilsetterUnsecured.Emit(OpCodes.Call, typeof(PasswordConverter).GetMethod("Encrypt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static));
                    ilsetterUnsecured.Emit(OpCodes.Castclass, typeof(String));
                    ilsetterUnsecured.Emit(OpCodes.Call, setter);
                    ilsetterUnsecured.Emit(OpCodes.Ret);

                    setterProperty.SetSetMethod(setterUnsecured);
                }

                // The plain setter stores the argument unchanged.
                ilsetter.Emit(OpCodes.Ldarg_0);
                ilsetter.Emit(OpCodes.Ldarg_1);
                ilsetter.Emit(OpCodes.Stfld, field);
                ilsetter.Emit(OpCodes.Ret);

                property.SetSetMethod(setter);
            }

            /// <summary>
            /// Emits the members and constructor of one generated class for a node and returns the
            /// finished type. Leaf children become properties through CreateClassProperty. Group
            /// children become nested classes named FullName + "Property", reusing one when the
            /// module already has that name. The class gets CustomizedClassTypeDescriptonProvider
            /// as its type description provider and an empty DisplayName.
            /// </summary>
            public static Type CreateClass(ModuleBuilder modulebuilder, TypeBuilder typebuilder, ConverterWrapper converter, ConstructorBuilder constructorbuilder)
            {
                MethodAttributes attribute = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                ILGenerator ilconstructor = constructorbuilder.GetILGenerator();

                // Calls the XMLProperty base constructor before any field is stored.
                ilconstructor.Emit(OpCodes.Ldarg_0);
                ilconstructor.Emit(OpCodes.Call, typeof(XMLProperty).GetConstructor(Type.EmptyTypes));

                // _fullname stores the node's dotted path, which XMLProperty.GetXML reads to build
                // each propertyname.
                FieldBuilder field = typebuilder.DefineField("_fullname", typeof(String), FieldAttributes.Private);
                CustomAttributeBuilder newBuilder = new CustomAttributeBuilder(typeof(EditorBrowsableAttribute).GetConstructor(new Type[] { typeof(EditorBrowsableState) }), new Object[] { EditorBrowsableState.Never });
                CustomAttributeBuilder newBuilder1 = new CustomAttributeBuilder(typeof(DebuggerBrowsableAttribute).GetConstructor(new Type[] { typeof(DebuggerBrowsableState) }), new Object[] { DebuggerBrowsableState.Never });
                CustomAttributeBuilder builder1 = null;
                field.SetCustomAttribute(newBuilder);
                field.SetCustomAttribute(newBuilder1);
                ilconstructor.Emit(OpCodes.Ldarg_0);
                ilconstructor.Emit(OpCodes.Ldstr, converter.FullName);
                ilconstructor.Emit(OpCodes.Stfld, field);

                foreach (ConverterWrapper child in converter.Children)
                {
                    // A group reaching this loop always has children, because groups without
                    // children were dropped while building the tree.
                    if (!child.HasChildren)
                    {
                        // This is a real property
                        CreateClassProperty(typebuilder, ilconstructor, child, child.Name);
                    }
                    else
                    {
                        // Group classes are looked up by name first, so two groups with the same
                        // FullName share one class instead of defining the name twice.
                        Type type = modulebuilder.GetType(child.FullName + "Property", false, false);
                        if (type == null)
                        {
                            TypeBuilder childtypebuilder = modulebuilder.DefineType(child.FullName + "Property", TypeAttributes.Public, typeof(XMLProperty));
                            ConstructorBuilder constructor = childtypebuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes);
                            // The child class is created before the parent, so GetConstructor can
                            // be called on it further down; a TypeBuilder that is not yet created
                            // does not support that call.
                            type = CreateClass(modulebuilder, childtypebuilder, child, constructor);
                        }
                        field = typebuilder.DefineField("_" + child.Name, type, FieldAttributes.Private);
                        field.SetCustomAttribute(newBuilder);
                        field.SetCustomAttribute(newBuilder1);

                        PropertyBuilder property = typebuilder.DefineProperty(child.Name, PropertyAttributes.None, type, null);
                        // ExpandableObjectConverter lets a property grid expand the nested group
                        // in place.
                        builder1 = new CustomAttributeBuilder(typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(Type) }), new Object[] { typeof(ExpandableObjectConverter) });
                        property.SetCustomAttribute(builder1);
                        if (!String.IsNullOrEmpty(child.DisplayName))
                        {
                            builder1 = new CustomAttributeBuilder(typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(String) }), new Object[] { child.DisplayName });
                            property.SetCustomAttribute(builder1);
                        }

                        MethodBuilder getter = typebuilder.DefineMethod("get_" + child.Name, attribute, type, Type.EmptyTypes);
                        ILGenerator ilgetter = getter.GetILGenerator();

                        ilgetter.Emit(OpCodes.Ldarg_0);
                        ilgetter.Emit(OpCodes.Ldfld, field);
                        ilgetter.Emit(OpCodes.Ret);

                        property.SetGetMethod(getter);

                        MethodBuilder setter = typebuilder.DefineMethod("set_" + child.Name, attribute, null, new Type[] { type });
                        ILGenerator ilsetter = setter.GetILGenerator();

                        ilsetter.Emit(OpCodes.Ldarg_0);
                        ilsetter.Emit(OpCodes.Ldarg_1);
                        ilsetter.Emit(OpCodes.Stfld, field);
                        ilsetter.Emit(OpCodes.Ret);

                        property.SetSetMethod(setter);

                        ilconstructor.Emit(OpCodes.Ldarg_0);
                        // AutoCreate at generation time decides whether the nested object exists
                        // after construction or the field stays null.
                        if (DormeTra.RendaVan.JobDesign.BuiltIn.Properties.Settings.Default.AutoCreate)
                            ilconstructor.Emit(OpCodes.Newobj, type.GetConstructor(Type.EmptyTypes));
                        else
                            ilconstructor.Emit(OpCodes.Ldnull);
                        ilconstructor.Emit(OpCodes.Stfld, field);
                    }
                }

                // Ends the constructor after all initializers; CreateType requires the body to be
                // complete.
                ilconstructor.Emit(OpCodes.Ret);

                // The provider is CustomizedClassTypeDescriptonProvider closed over this class,
                // passed as an assembly-qualified name string.
                builder1 = new CustomAttributeBuilder(typeof(TypeDescriptionProviderAttribute).GetConstructor(new Type[] { typeof(String) }), new Object[] { typeof(CustomizedClassTypeDescriptonProvider<>).MakeGenericType(typebuilder).AssemblyQualifiedName });
                typebuilder.SetCustomAttribute(builder1);

                builder1 = new CustomAttributeBuilder(typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(String) }), new Object[] { "" });
                typebuilder.SetCustomAttribute(builder1);
                // Returns the runtime type, which callers use as a field type and for
                // GetConstructor.
                return typebuilder.CreateType();
            }
        }
    }
}
