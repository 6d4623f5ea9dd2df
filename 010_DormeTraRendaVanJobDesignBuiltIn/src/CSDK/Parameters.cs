/*
 * Builds the designer-facing set of workflow step parameters and turns edited values back into a
 * Parameters XML snippet. When the engine is available and online, the static constructor builds a
 * default workflow with every step kind. For each parameter it recognises, it converts the default
 * value to a CLR type and stores it in ParameterValues under the matching WFStepParameters field
 * name. Initialize uses Reflection.Emit to create a type named CSDKParameters, with one attributed
 * property per entry ParameterValues holds when it runs. The static constructor looks up a type of
 * that name in the CSDK assembly, and each instance keeps a new object of it in Parameter. GetXML
 * writes one Parameter element per property whose value differs from its recorded default.
 */
using DormeTra.RendaVan;
using System;
using System.Activities.Presentation;
using System.Activities.Presentation.PropertyEditing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn.CSDK
{
	/// <summary>
	/// A class to dynamically construct XML snippets for those traditional step parameters
	/// </summary>
	[TypeDescriptionProvider(typeof(ParametersTypeDescriptionProvider))]
	[DisplayName("")]
	public class Parameters : XMLSnippet
	{
		#region General plumbing
		#region Dynamically generated type
		/// <summary>
		/// Dynamically generated type when that is needed for defining immediate properties that will be exposed to
		/// the UI. This is necessary when CSDK assemblies are present.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static Type ParameterType = null;
		#endregion

		#region Single step parameters
		/// <summary>
		/// The dictionary of step parameters that are supposed to be exposed to the UI.
		/// This dictionary is initialized from the default workflow steps of the engine.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static Dictionary<string, object> ParameterValues = new Dictionary<string, object>();
		#endregion

		/// <summary>
		/// The instance of the dynamically generated type holding the parameter values
		/// </summary>
		public object Parameter { get; set; }
		#endregion

		#region Definitions
		/// <summary>
		/// CLR types forced onto parameters whose engine value is a bare Int32, an array or null,
		/// keyed by WFStepParameters field name. Parameters listed here are treated as special by
		/// the static constructor: Int32 values become the enum, arrays become the List&lt;T&gt;,
		/// and a null value becomes a new instance of the type. Parameters not listed take the
		/// runtime type of the engine value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static Dictionary<string, Type> ParameterTypes = new Dictionary<string, Type> {
			/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			// Load stage
			{nameof(WFStepParameters.SP_LDI_LANGUAGES), typeof(List<LANGUAGES>)},
			{nameof(WFStepParameters.SP_LDI_NEWPAGEPOS), typeof(NEWPAGEPOS)},
			{nameof(WFStepParameters.SP_LDI_PAGEROTATION), typeof(IMG_ROTATE)},

			/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			// Recognition stage
			{nameof(WFStepParameters.SP_RCI_BARTYPES), typeof(List<BAR_TYPE>)},
			{nameof(WFStepParameters.SP_RCI_FONTNAMES), typeof(List<string>)},
			{nameof(WFStepParameters.SP_RCI_LANGUAGES), typeof(List<LANGUAGES>)},
			{nameof(WFStepParameters.SP_RCI_PROFDICT), typeof(List<string>)},
			{nameof(WFStepParameters.SP_RCI_PAGELAYOUT), typeof(PAGELAYOUT)},

			/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			// Export stage
			{nameof(WFStepParameters.SP_EXP_FILEOPTIONS), typeof(CONV_FILEOPTIONS)},
			{nameof(WFStepParameters.SP_EXP_FORMATTINGLEVEL), typeof(CONV_FORMATLEVEL)},
			{nameof(WFStepParameters.SP_EXP_PAGERANGE), typeof(CONV_PAGERANGE)},
			{nameof(WFStepParameters.SP_EXP_BARCODEPAGEIMAGEINDEX), typeof(IMAGEINDEX)},

			/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			// Marking stage
			{nameof(WFStepParameters.SP_TM_REDACTLIST), typeof(List<string>)},
			{nameof(WFStepParameters.SP_TM_STRIKEOUTLIST), typeof(List<string>)},
			{nameof(WFStepParameters.SP_TM_HIGHLIGHTLIST), typeof(List<string>)},

			/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			// Generic
            {nameof(WFStepParameters.SP_EXP_TIMESTAMPTYPE), typeof(CONV_TIMESTAMP)},
			
		};

		/// <summary>
		/// Maps each engine parameter name (the string value of a public static WFStepParameters
		/// field) to that field's name. It is filled once in the static constructor, and lookups in
		/// the other tables go through it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static Dictionary<string, string> ParameterMap = new Dictionary<string, string>();

		/// <summary>
		/// A collection of parameters that refer to a filesystem-independent path, the so called "prompt paths".
		/// Environment variables are expanded for these paths while generating the XML for the step parameters.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static HashSet<string> ExpandablePath = new HashSet<string>() {
			nameof(WFStepParameters.SP_LDI_PROMPTPATH), nameof(WFStepParameters.SP_EXP_PROMPTPATH), nameof(WFStepParameters.SP_ATM_TEMPFILENAME),
			nameof(WFStepParameters.SP_IPP_FILENAME), nameof(WFStepParameters.SP_IPP_INITDIR), nameof(WFStepParameters.SP_CLS_PROJECT),
			nameof(WFStepParameters.SP_PRO_TRAININGDATAFILE)
		};

		/// <summary>
		/// A collection of parameters that represent encrypted strings
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static HashSet<string> EncryptedString = new HashSet<string>() {
			nameof(WFStepParameters.SP_LDI_PDFPASSWORD)
		};

		/// <summary>
		/// A collection of parameters with their mapped file open dialog providers.
		/// The providers denote the file filters that should be used for file selection using the parameter in
		/// the visual designer.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static Dictionary<string, string> ParameterInputFile = new Dictionary<string, string>() {
			{nameof(WFStepParameters.SP_ATM_TEMPFILENAME), "Zone files (*.zon)|*.zon|Form template library files (*.ftl)|*.ftl|All files (*.*)|*.*"},
			{nameof(WFStepParameters.SP_CLS_PROJECT), "Document classifier projects (*.dcp, *.dcproj)|*.dcp;*.dcproj|All files (*.*)|*.*"},
			{nameof(WFStepParameters.SP_PRO_TRAININGDATAFILE), "Training files (*.otn)|*.otn|All files (*.*)|*.*"},
		    {nameof(WFStepParameters.SP_IPP_FILENAME), "Preprocess files (*.ipp)|*.ipp|All files (*.*)|*.*"}
		};

		/// <summary>
		/// A collection of parameters with display names that should be used while showing in the property grid
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static Dictionary<string, string> ParameterDisplayNames = new Dictionary<string, string>() {
			{nameof(WFStepParameters.SP_LDI_ADVANCED), "[Load] Advanced open dialog"},
			{nameof(WFStepParameters.SP_LDI_AUTOCROP), "[Load] Automatic crop"},
			{nameof(WFStepParameters.SP_LDI_BLANKPAGESENSITIVITY), "[Load] Blank detection sensitivity"},
			{nameof(WFStepParameters.SP_LDI_DESKEW), "[Load] Deskew"},
			{nameof(WFStepParameters.SP_LDI_DESPECKLE), "[Load] Despeckle"},
			{nameof(WFStepParameters.SP_LDI_DESPECKLEDITHERING), "[Load] Halftone despeckling"},
			{nameof(WFStepParameters.SP_LDI_DESPECKLEOUTPUT), "[Load] Despeckle original image"},
			{nameof(WFStepParameters.SP_LDI_DIGITALCAMERA), "[Load] Digital camera input"},
			{nameof(WFStepParameters.SP_LDI_DOPREVIEW), "[Load] Show image preview"},
			{nameof(WFStepParameters.SP_LDI_DOUBLEPAGE), "[Load] Double pages"},
			{nameof(WFStepParameters.SP_LDI_DOWNSAMPLE), "[Load] Resolution reduction"},
			{nameof(WFStepParameters.SP_LDI_IGNOREPDFTAGS), "[Load] Ignore PDF tags"},
			{nameof(WFStepParameters.SP_LDI_LANGUAGES), "[Load] Languages"},
			{nameof(WFStepParameters.SP_LDI_LEGALPLEADING), "[Load] Legal pleading processing"},
			{nameof(WFStepParameters.SP_LDI_NEWPAGEINDEX), "[Load] New page index"},
			{nameof(WFStepParameters.SP_LDI_NEWPAGEPOS), "[Load] New page position"},
			{nameof(WFStepParameters.SP_LDI_OPENPDFASIMAGE), "[Load] Open PDF as image"},
			{nameof(WFStepParameters.SP_LDI_PAGEROTATION), "[Load] Rotation"},
			{nameof(WFStepParameters.SP_LDI_PDFPASSWORD), "[Load] PDF password"},
			{nameof(WFStepParameters.SP_LDI_PROMPTFORINPUT), "[Load] Prompt for input"},
			{nameof(WFStepParameters.SP_LDI_PROMPTPATH), "[Load] Prompt path"},
			{nameof(WFStepParameters.SP_LDI_REMOVEBLANKPAGES), "[Load] Skip blank pages"},
			{nameof(WFStepParameters.SP_LDI_REMOVEBORDER), "[Load] Remove border"},
			{nameof(WFStepParameters.SP_LDI_REMOVEPUNCHHOLES), "[Load] Remove punch holes"},
			{nameof(WFStepParameters.SP_LDI_SHOWOPENDLG), "[Load] Show open dialog"},
			{nameof(WFStepParameters.SP_LDI_SINGLESEL), "[Load] Single file selection"},
			{nameof(WFStepParameters.SP_ATM_TEMPFILENAME), "[Zoning] Zone template file"},
			{nameof(WFStepParameters.SP_ATM_MANZONE), "[Zoning] Manual zoning"},
			{nameof(WFStepParameters.SP_ATM_TRYASFORM), "[Zoning] Template is form"},
			{nameof(WFStepParameters.SP_ATM_FALLBACKONFAIL), "[Zoning] Ignore form error"},
			{nameof(WFStepParameters.SP_ATM_SKIPZONELESSPAGE), "[Zoning] Skip zoneless page"},
			{nameof(WFStepParameters.SP_ATM_POPBKGNDZONES), "[Zoning] Convert background zones"},
			{nameof(WFStepParameters.SP_IPP_MANUAL), "[Preprocess] Manual processing"},
			{nameof(WFStepParameters.SP_IPP_FILENAME), "[Preprocess] Preprocess template file"},
			{nameof(WFStepParameters.SP_IPP_INITDIR), "[Preprocess] Prompt path"},
			{nameof(WFStepParameters.SP_RCI_ADDITIONALCHARS), "[Recognition] Additional characters"},
			{nameof(WFStepParameters.SP_RCI_AUTODETECTLANG), "[Recognition] Autodetect language"},
			{nameof(WFStepParameters.SP_RCI_AUTOLANGUAGE), "[Recognition] Invoke language detection"},
			{nameof(WFStepParameters.SP_RCI_BARTYPES), "[Recognition] Bar types"},
			{nameof(WFStepParameters.SP_RCI_CUSTOMLAYOUT), "[Recognition] Custom layout"},
			{nameof(WFStepParameters.SP_RCI_CUSTOMLAYOUTEX), "[Recognition] Extended custom layout"},
			{nameof(WFStepParameters.SP_RCI_FONTNAMES), "[Recognition] Fonts"},
			{nameof(WFStepParameters.SP_RCI_INSERTFULLPAGEZONE), "[Recognition] Insert full page zone"},
			{nameof(WFStepParameters.SP_RCI_LANGUAGES), "[Recognition] Languages"},
			{nameof(WFStepParameters.SP_RCI_LOOKFORHEADERFOOTER), "[Recognition] Look for headers/footers"},
			{nameof(WFStepParameters.SP_RCI_LOOKFORHYPERLINK), "[Recognition] Look for hyperlinks"},
			{nameof(WFStepParameters.SP_RCI_OPTIMIZESPEED), "[Recognition] Optimize speed"},
			{nameof(WFStepParameters.SP_RCI_PAGELAYOUT), "[Recognition] Page layout"},
			{nameof(WFStepParameters.SP_RCI_PRESERVCOLORGRAPH), "[Recognition] Preserve color graphics"},
			{nameof(WFStepParameters.SP_RCI_PRESERVCOLORTEXT), "[Recognition] Preserve color text"},
			{nameof(WFStepParameters.SP_RCI_PROFDICT), "[Recognition] Vertical dictionaries"},
			{nameof(WFStepParameters.SP_RCI_REJECTCHARS), "[Recognition] Reject character"},
			{nameof(WFStepParameters.SP_RCI_RERECOGNIZE), "[Recognition] Re-recognition"},
			{nameof(WFStepParameters.SP_RCI_USEPDFFONTS), "[Recognition] Use PDF fonts"},
			{nameof(WFStepParameters.SP_RCI_USERDICT), "[Recognition] User dictionary"},
			{nameof(WFStepParameters.SP_PRO_MARKNONDICTWORDS), "[Proofing] Mark non-dictionary words"},
			{nameof(WFStepParameters.SP_PRO_PROOFMODE), "[Proofing] Proofing mode"},
			{nameof(WFStepParameters.SP_PRO_TRAININGDATAFILE), "[Proofing] Training data file"},
			{nameof(WFStepParameters.SP_PRO_USEINTELIFIX), "[Proofing] IntelliTrain"},
			{nameof(WFStepParameters.SP_TM_REDACTDOCUMENT), "[Text marking] Redact document"},
			{nameof(WFStepParameters.SP_TM_REDACTTEXT), "[Text marking] Redact text"},
			{nameof(WFStepParameters.SP_TM_REDACTLIST), "[Text marking] Redaction list"},
			{nameof(WFStepParameters.SP_TM_STRIKEOUTLIST), "[Text marking] Strikeout list"},
			{nameof(WFStepParameters.SP_TM_MATCHCASE), "[Text marking] Case matching"},
			{nameof(WFStepParameters.SP_TM_WHOLEWORD), "[Text marking] Whole-word matching"},
			{nameof(WFStepParameters.SP_TM_BOOKMARKPAGE), "[Text marking] Bookmark page"},
			{nameof(WFStepParameters.SP_TM_HIGHLIGHTLIST), "[Text marking] Highlight list"},
			{nameof(WFStepParameters.SP_CLS_PROJECT), "[Classifying] Classifier project"},
			{nameof(WFStepParameters.SP_EXP_APPENDPROMPT), "[Export] Prompt for appending"},
			{nameof(WFStepParameters.SP_EXP_BARCODEPAGEIMAGEINDEX), "[Export] Barcode refers to"},
			{nameof(WFStepParameters.SP_EXP_BARCODESEPARATION), "[Export] Barcode separation"},
			{nameof(WFStepParameters.SP_EXP_BARCODETEXT), "[Export] Barcode text"},
			{nameof(WFStepParameters.SP_EXP_CONVERTERNAME), "[Export] Default converter"},
			{nameof(WFStepParameters.SP_EXP_CONVERTPROMPT), "[Export] Prompt for image conversion"},
			{nameof(WFStepParameters.SP_EXP_FILEOPTIONS), "[Export] Export option"},
			{nameof(WFStepParameters.SP_EXP_FORMATTINGLEVEL), "[Export] Formatting level"},
			{nameof(WFStepParameters.SP_EXP_GENERATEOUTPUT), "[Export] Generate output"},
			{nameof(WFStepParameters.SP_EXP_HASFOLDERNOTES), "[Export] Apply folder notes"},
			{nameof(WFStepParameters.SP_EXP_HASPPLAUNCH), "[Export] Launch PaperPort"},
			{nameof(WFStepParameters.SP_EXP_HASPROMPTFORDEST), "[Export] Prompt for export destination"},
			{nameof(WFStepParameters.SP_EXP_HASSAVEANDLAUNCH), "[Export] Launch associated application"},
			{nameof(WFStepParameters.SP_EXP_HASTIMESTAMP), "[Export] Apply timestamp name"},
			{nameof(WFStepParameters.SP_EXP_INCLUDEBARCODESEPARATOR), "[Export] Include barcode separator page"},
			{nameof(WFStepParameters.SP_EXP_OVERWRITEPROMPT), "[Export] Prompt for overwrite"},
			{nameof(WFStepParameters.SP_EXP_PAGERANGE), "[Export] Export page range"},
			{nameof(WFStepParameters.SP_EXP_PASSWORDPROMPT), "[Export] Prompt for password"},
			{nameof(WFStepParameters.SP_EXP_POSTBARCODESEPARATION), "[Export] Barcode at the end"},
			{nameof(WFStepParameters.SP_EXP_PROMPTPATH), "[Export] Prompt path"},
			{nameof(WFStepParameters.SP_EXP_SKIPSINGLEOUTPUTNUMBERING), "[Export] Ignore single output numbering"},
			{nameof(WFStepParameters.SP_EXP_TIMESTAMP), "[Export] Timestamp name"},
			{nameof(WFStepParameters.SP_EXP_TIMESTAMPTYPE), "[Export] Timestamp type"},
		};
		#endregion

		#region XML generation
		/// <summary>
		/// Root element of the snippet; every element GetXML produces is added under it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override XElement GetRoot() {
			return new XElement("Parameters");
		}

		/// <summary>
		/// Must match the attribute name GetXML writes on each top-level Parameter element.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override string GetAttribName() {
			return "parametername";
		}

		/// <summary>
		/// The XPath matches Parameter elements at any depth, so it also reaches the item children
		/// GetXML nests inside an array parameter.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override string GetChildName() {
			return ".//Parameter";
		}

		/// <summary>
		/// Appends one parameter to root and returns true, or returns false and adds no Parameter
		/// element when the property is read-only, equals its default, is an empty list, or has a
		/// type with no XML mapping.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override bool GetXML(XElement root, PropertyDescriptor propertyinfo, object value, bool verbose) {
			// Read-only properties are never written; this covers the getter-only _VALID
			// properties that Initialize emits for encrypted strings.
			if (propertyinfo.IsReadOnly)
				return false;

			// values starts as the raw value; for lists it is replaced below by a copy without
			// duplicates, and that copy is what gets written.
			object values = value;
			Type? itemType = null;
			if (propertyinfo.PropertyType.IsGenericType)
			{
				// Only single-argument generic types such as List<T> are handled; the argument
				// becomes itemType.
				if ((propertyinfo.PropertyType.GenericTypeArguments == null) || (propertyinfo.PropertyType.GenericTypeArguments.Count() != 1))
					return false;
				IList? list = value as IList;
				// A null or empty list is skipped, so a fresh CSDKParameters object, whose list
				// fields start as null, emits nothing for its lists.
				if ((list == null) || (list.Count == 0))
					return false;
				itemType = propertyinfo.PropertyType.GenericTypeArguments[0];

				// Collect the distinct items of the list
				values = Activator.CreateInstance(propertyinfo.PropertyType);
				// The new list is created from the property type, so it has the same List<T> type
				// as the value.
				IList? unique = values as IList;
				if (unique == null)
					return false;
				// Duplicates are dropped using Contains, so equal items collapse; for example [A,
				// B, A] becomes [A, B].
				foreach (object item in list) {
					if (!unique.Contains(item))
						unique.Add(item);
				}
				if (unique.Count == 0)
					return false;

				// Skip the list if it holds the same items as the default value
				unique = Activator.CreateInstance(propertyinfo.PropertyType, new object[] { values }) as IList;
				// Parameters with no engine default have nothing to compare against and are always
				// written.
				if (ParameterValues.ContainsKey(propertyinfo.Name))
				{
					list = ParameterValues[propertyinfo.Name] as IList;
					// If either list cannot be obtained, the whole parameter is skipped rather
					// than written.
					if ((unique == null) || (list == null))
						return false;
					// Lists of different length always differ. With equal lengths, removing each
					// default item from the copy tests whether both hold the same items. For
					// example, value [A, B] against default [B, A] leaves 0 items, so the list is
					// skipped as unchanged.
					if (unique.Count == list.Count)
					{
						foreach (object item in list)
							unique.Remove(item);
						if (unique.Count == 0)
							return false;
					}
				}
			}
			else
			{
				// Skip the value if it equals the default value
				foreach (Attribute attribute in propertyinfo.Attributes) {
					// Scalars are compared with the DefaultValueAttribute that Initialize put on
					// the emitted property from the engine default.
					DefaultValueAttribute? defaultValue = attribute as DefaultValueAttribute;
					if (defaultValue != null)
					{
						// The first DefaultValueAttribute found decides. An unequal value leaves
						// the loop and gets written; an equal value ends the method with no
						// element added.
						if (!defaultValue.Value.Equals(values))
							break;
						return false;
					}
				}
			}

			// Maps the property type to the type attribute written in the XML. Enums are written
			// as integer, and any type not listed makes the method return false.
			string type = "";
			if (propertyinfo.PropertyType == typeof(int))
				type = "integer";
			else if (propertyinfo.PropertyType == typeof(double))
				type = "double";
			else if (propertyinfo.PropertyType == typeof(string))
			{
				// Strings named in EncryptedString are tagged securedstring instead of string; the
				// value written is the stored text as it stands.
				if (EncryptedString.Contains(propertyinfo.Name))
					type = "securedstring";
				else
					type = "string";
			}
			else if (propertyinfo.PropertyType == typeof(bool))
				type = "boolean";
			else if (propertyinfo.PropertyType.IsEnum)
				type = "integer";
			else if (propertyinfo.PropertyType.IsGenericType)
				type = "array";
			else
				return false;

			// In verbose mode the property description is added to root as an XML comment just
			// before the parameter element.
			if (verbose)
			{
				string? description = propertyinfo.Description;
				if (!string.IsNullOrEmpty(description))
					root.Add(new XComment(description));
			}

			// Element shape: Parameter with parametername and type attributes, then either a value
			// attribute or, for arrays, one child element per item.
			XElement parameter = new XElement("Parameter");
			parameter.Add(new XAttribute("parametername", propertyinfo.Name));
			parameter.Add(new XAttribute("type", type));
			if (propertyinfo.PropertyType.IsGenericType)
			{
				foreach (object item in values as IList) {
					// Item types use the same mapping as the scalar types above, except that there
					// is no securedstring case. An unsupported item type makes the method return
					// false before the element is added to root.
					if (itemType == typeof(int))
						type = "integer";
					else if (itemType == typeof(double))
						type = "double";
					else if (itemType == typeof(string))
						type = "string";
					else if (itemType == typeof(bool))
						type = "boolean";
					else if (itemType!.IsEnum)
						type = "integer";
					else
						return false;

					XElement element = new XElement("Parameter");
					element.Add(new XAttribute("type", type));
					// Enum text comes from ToString with commas turned into bars; for example, a
					// flags combination rendered "A, B" becomes "A| B".
					if (itemType.IsEnum)
						element.Add(new XAttribute("value", item.ToString().Replace(',', '|')));
					else
						element.Add(new XAttribute("value", item));
					// Items are written in the order of the list with duplicates removed, not the
					// order of the original value.
					parameter.Add(element);
				}
			}
			else if (propertyinfo.PropertyType.IsEnum)
				parameter.Add(new XAttribute("value", values.ToString().Replace(',', '|')));
			else if (ExpandablePath.Contains(propertyinfo.Name))
				parameter.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(values as string)));
			else
				parameter.Add(new XAttribute("value", values));
			// The element is added to root only after every item has been converted, so a failure
			// part-way through leaves no element behind.
			root.Add(parameter);
			return true;
		}
		#endregion

        #region Ctor/Dtor
        /// <summary>
        /// Constructor
        /// </summary>
        public Parameters() : base() {
			// Create a copy of the dynamically generated type
			Parameter = Activator.CreateInstance(ParameterType);
		}
        #endregion

        #region Initializer
        /// <summary>
        /// Initializer
        /// </summary>
        static Parameters()
		{
			// Every public static field of WFStepParameters is read as a string. Dictionary.Add
			// throws if two fields hold the same engine name.
			foreach (var field in typeof(WFStepParameters).GetFields(BindingFlags.Public | BindingFlags.Static))
			    ParameterMap.Add((string) field.GetValue(null), field.Name);

			// CSDK.Initialize runs before the engine, offline flag and CSDK assembly are read
			// below.
			CSDK.Initialize();
			Documents? docs = null;
			DormeTra.RendaVan.Document? doc = null;
			WFHandler? handler = null;
			WFDescInfo? descinfo = null;
			WFSteps? steps = null;
			// Without an engine, or when offline, ParameterValues stays empty, and Initialize then
			// emits a type with a constructor but no parameter properties.
			if ((CSDK.Engine != null) && (!CSDK.Offline)) {
				// Each wrapper below is used inside a using block and disposed as soon as the next
				// object has been taken from it.
				CSDK.Engine.GetDocuments(out docs);
				using (docs) {
					docs.Add(out doc);
				}
				using (doc) {
					doc.GetWFHandler(out handler);
				}
				using (handler) {
					// Starting from the direct and separate flags, the loop ORs in the step flag
					// for every listed WORKFLOWTYPE value, so the created workflow contains each
					// of those step kinds. Values not listed in the switch add nothing.
					int flag = WFStepFlag.IWFT_WFS_DIRECT | WFStepFlag.IWFT_WFS_SEPARATE;
					foreach (var type in Enum.GetValues(typeof(WORKFLOWTYPE))) {
						switch ((WORKFLOWTYPE) type) {
							case WORKFLOWTYPE.CWFF_LOADIMG: flag |= WFStepFlag.CWFF_LOADIMG; break;
							case WORKFLOWTYPE.CWFF_RECOGNIZE: flag |= WFStepFlag.CWFF_RECOGNIZE; break;
							case WORKFLOWTYPE.CWFF_EXPORTDOC: flag |= WFStepFlag.CWFF_EXPORTDOC; break;
							case WORKFLOWTYPE.CWFF_PROOFREAD: flag |= WFStepFlag.CWFF_PROOFREAD; break;
							case WORKFLOWTYPE.CWFF_ZONEIMG: flag |= WFStepFlag.CWFF_ZONEIMG; break;
							case WORKFLOWTYPE.CWFF_PREPROCIMG: flag |= WFStepFlag.CWFF_PREPROCIMG; break;
							case WORKFLOWTYPE.CWFF_MARKTEXT: flag |= WFStepFlag.CWFF_MARKTEXT; break;
							case WORKFLOWTYPE.CWFF_CLASSIFY: flag |= WFStepFlag.CWFF_CLASSIFY; break;
						}
					}
					handler.CreateWF(flag, "", "");
					// Finalizing yields the description object that gives access to the workflow
					// steps and their parameters.
					handler.FinalizeWF(true, out descinfo);
				}
				using (descinfo) {
					descinfo.GetWFSteps(out steps);
				}
				using (steps) {
					foreach (WFStep step in steps) {
						WFPARAMETER[] parameters = null;
						// The parameter array is read before the step is disposed; the loop below
						// uses only that array.
						using (step) {
							parameters = step.Parameters;
						}
						foreach (var parameter in parameters) {
							// Engine parameters whose names are not WFStepParameters constants are
							// ignored.
							if (ParameterMap.ContainsKey(parameter.Name))
							{
                                // Identify the CLR type of the parameter and prepare an instance of the identified type as the default value
                                Type? ptype = null;
                                bool isSpecialType = false;
                                object?pvalue = parameter.Value;
                                // ParameterTypes is keyed by field name, so the engine name is
                                // first translated through ParameterMap.
                                if (ParameterTypes.ContainsKey(ParameterMap[parameter.Name]))
								{
                                    // Detect parameter type from our list of defined types
                                    ptype = ParameterTypes[ParameterMap[parameter.Name]];
									isSpecialType = true;
                                }
								else
								{
									// Use default types that could have been enough generically
									if (pvalue == null)
										continue;
									// A non-special parameter with a null value has no type to
									// infer and is left out; otherwise its type is the runtime
									// type of the value.
									ptype = pvalue.GetType();
								}
								// Only special parameters reach here with null. For example, a
								// List<LANGUAGES> parameter gets an empty list, and an enum
								// parameter gets the enum's zero value.
								if (pvalue == null)
									pvalue = Activator.CreateInstance(ptype);
                                else if (pvalue.GetType() == typeof(Int32))
								{
									// The engine returns enum-typed parameters as Int32;
									// Enum.ToObject boxes the same number as the enum from
									// ParameterTypes.
									if (ptype.IsEnum)
										pvalue = Enum.ToObject(ptype, pvalue);
								}
                                else if (pvalue.GetType().IsArray)
								{
									// Detect whether a string* value is a List<T> or a string[] and convert to List<T> if needed
									if ((!isSpecialType) || (!ptype.IsGenericType))
										continue;

									// Each array element is copied into a new List<T>, and
									// converted to the element enum with Enum.ToObject when T is
									// an enum.
									IList array = (IList)Activator.CreateInstance(ptype);
									foreach (object item in (Array)(pvalue)) {
										if (ptype.GenericTypeArguments[0].IsEnum)
											array.Add(Enum.ToObject(ptype.GenericTypeArguments[0], item));
										else
											array.Add(item);
									}
									pvalue = array;
								}
								
								// For the sake of sanity, disable prompt-on-overwrite and prompt-on-append if they are enabled in the default workflow
								if (parameter.Name == WFStepParameters.SP_EXP_OVERWRITEPROMPT)
								{
									// The overwrite prompt default is recorded as false whatever
									// the engine returns.
									ParameterValues[ParameterMap[parameter.Name]] = false;
								}
								else if (parameter.Name == WFStepParameters.SP_EXP_APPENDPROMPT)
								{
									// The append prompt default is likewise recorded as false.
									ParameterValues[ParameterMap[parameter.Name]] = false;
								}
								else
								{
									// The indexer assignment lets a parameter that appears in
									// several steps keep the value from the last step visited.
									ParameterValues[ParameterMap[parameter.Name]] = pvalue;
								}
							}
						}
					}
				}
			}

			// With no CSDK assembly, ParameterType stays null and no enum description providers
			// are registered.
			if (CSDK.CSDKAssembly != null) {
				// Load the CSDK assembly and use its enum types for the relevant parameters
				ParameterType = CSDK.CSDKAssembly.GetType("CSDKParameters");
				XDocument? xmldoc = null;
				try {
					// The XML documentation file is expected next to the assembly that defines
					// WFStepParameters. Any load failure is swallowed and only skips the enum
					// descriptions.
					xmldoc = XDocument.Load(Path.ChangeExtension(typeof(WFStepParameters).Module.Assembly.Location, ".xml"));
				} catch {}
				if (xmldoc != null) {
					// Prepare CustomEnumTypeDescriptionProvider objects to populate enum descriptions along with values
					foreach (var enumtype in new Dictionary<Type, string> {
						{typeof(LANGUAGES), "Language"},
						{typeof(BAR_TYPE), "Bar type"},
						{typeof(NEWPAGEPOS), "New Page Position"},
						{typeof(IMG_ROTATE), "Rotation"},
						{typeof(PAGELAYOUT), "Page layout"},
						{typeof(IMAGEINDEX), "Image"},
						{typeof(CONV_FILEOPTIONS), "Export option"},
						{typeof(CONV_PAGERANGE), "Page range"},
						{typeof(CONV_TIMESTAMP), "Timestamp type"},
						{typeof(CONV_FORMATLEVEL), "Formatting level"},
						{typeof(ZONETYPE), "Zone type"},
						{typeof(FILLINGMETHOD), "Filling method"},
						{typeof(RECOGNITIONMODULE), "Recognition module"},
					}) {
						// Maps each enum value (boxed) to its documentation summary; the string
						// next to each enum type is the label passed to the provider.
						Dictionary<object, string?> map = new Dictionary<object, string?>();
						foreach (var field in enumtype.Key.GetFields(BindingFlags.Public | BindingFlags.Static)) {
							string? summary = null;
							try {
								// Builds the standard documentation ID for a field, F:<type full
								// name>.<field name>. The string() function yields an empty string
								// when no member matches.
								string path = string.Format("string(/doc/members/member[@name='F:{0}.{1}']/summary)", field.ReflectedType.FullName, field.Name);
								summary = ((string)(xmldoc.XPathEvaluate(path))).Trim();
								// Values without a summary get no entry.
								if (!string.IsNullOrEmpty(summary))
									map[field.GetValue(null)] = summary;
							} catch {}
						}
						// Registering with TypeDescriptor makes the enum's type description, as
						// seen by the property grid, come from CustomEnumTypeDescriptionProvider
						// built from this label and map.
						TypeDescriptor.AddProviderTransparent(new CustomEnumTypeDescriptionProvider(enumtype.Key, enumtype.Value, map), enumtype.Key);
					}
				}
			}
		}
        #endregion

		#region Runtime IL generator
		/// <summary>
		/// Emits the CSDKParameters type from ParameterValues into CSDK.CSDKModuleBuilder and adds
		/// property summaries to CSDK.XMLDocumentation. Properties exist only for entries present
		/// in ParameterValues when this runs.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal static void Initialize() {
			// Load the XML documentation
			XDocument? doc = null;
			// Summaries keyed by WFStepParameters field name, which is also the key used in
			// ParameterValues, so they can be matched to the emitted properties.
			Dictionary<string, string?> xmldocs = new Dictionary<string, string?>();
			try {
				// A missing or unreadable documentation file is ignored; the properties are then
				// emitted without Description attributes.
				doc = XDocument.Load(Path.ChangeExtension(typeof(WFStepParameters).Module.Assembly.Location, ".xml"));
			} catch {}
			if (doc != null) {
				foreach (var field in typeof(WFStepParameters).GetFields(BindingFlags.Public | BindingFlags.Static)) {
					string? summary = null;
					try {
						// Same F:<type>.<field> documentation ID as used for the enums in the
						// static constructor.
						string path = string.Format("string(/doc/members/member[@name='F:{0}.{1}']/summary)", field.ReflectedType!.FullName, field.Name);
						summary = ((string)(doc.XPathEvaluate(path))).Trim();
					} catch {}
					if (!string.IsNullOrEmpty(summary))
						xmldocs.Add(field.Name, summary);
				}
			}
            /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            CustomAttributeBuilder? attrib = null;
			// The emitted type derives from XMLSnippet.
			TypeBuilder tBuilder = CSDK.CSDKModuleBuilder.DefineType("CSDKParameters", TypeAttributes.Public, typeof(XMLSnippet));
			// FamANDAssem (2) OR Family (4) gives 6, the Public access value, so the accessors are
			// public. HideBySig and SpecialName mark them as property accessors.
			const MethodAttributes getSetAttr = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

			// Ctor
			var ctor = tBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes);
			// The constructor body stays open across the loop. It calls the base constructor
			// first, each iteration appends one field initialisation, and the final Ret comes
			// after the loop.
			ILGenerator ctorIl = ctor.GetILGenerator();
			ctorIl.Emit(OpCodes.Ldarg_0);
			ctorIl.Emit(OpCodes.Call, typeof(XMLSnippet).GetConstructor(Type.EmptyTypes)!);

			// Pre-built attributes
			CustomAttributeBuilder eb = new CustomAttributeBuilder(typeof(EditorBrowsableAttribute).GetConstructor(new Type[] { typeof(EditorBrowsableState) }), new object[]{ EditorBrowsableState.Never });
			// These two attributes are reused on every backing field to keep the fields out of
			// editors and debugger views.
			CustomAttributeBuilder db = new CustomAttributeBuilder(typeof(DebuggerBrowsableAttribute).GetConstructor(new Type[] { typeof (DebuggerBrowsableState)}), new object[] { DebuggerBrowsableState.Never });

			for (int index = 0; index < ParameterValues.Count; index++)
			{
				// Each dictionary entry yields one property named after its key, with the runtime
				// type of the recorded default as its type.
				var parameterValue = ParameterValues.ElementAt(index);

				// [Special] Encrypted strings are exposed as normal strings, with an additional "_VALID" boolean property that tells
				// whether the string actually represents an encrypted string or not.
				bool isSecurableString = false;
				// For special list parameters this is the List<T> built by the static constructor;
				// other parameters use whatever type the engine value had.
				var dataType = parameterValue.Value.GetType();
				if (dataType == typeof(string))
				{
					if (EncryptedString.Contains(parameterValue.Key))
						isSecurableString = true;
				}
				FieldBuilder? fieldValid = null;
				// For encrypted strings a private _<key>_VALID flag is added, and the constructor
				// sets it to true.
				if (isSecurableString) {
					// Build the _VALID field builder for encrypted strings
					fieldValid = tBuilder.DefineField("_" + parameterValue.Key + "_VALID", typeof(bool), FieldAttributes.Private);
					// Add browsable attribute to the field
					fieldValid!.SetCustomAttribute(eb);
					fieldValid.SetCustomAttribute(db);
					// Set initial value for the "_VALID" flag: parameters that are in the ParameterValues dictionary are always valid
					ctorIl.Emit(OpCodes.Ldarg_0);
					ctorIl.Emit(OpCodes.Ldc_I4_1);
					ctorIl.Emit(OpCodes.Stfld, fieldValid);
					// Build the _VALID property
					var validPropBuilder = tBuilder.DefineProperty(parameterValue.Key + "_VALID", System.Reflection.PropertyAttributes.None, typeof(bool), null);
					// The _VALID property has only a getter, so its descriptor is read-only, and
					// GetXML never writes it.
					var getMethodBuilder = tBuilder.DefineMethod("get_" + parameterValue.Key + "_VALID", getSetAttr, typeof(bool), Type.EmptyTypes);
					var getMethodIl = getMethodBuilder.GetILGenerator();
					getMethodIl.Emit(OpCodes.Ldarg_0);
					getMethodIl.Emit(OpCodes.Ldfld, fieldValid);
					getMethodIl.Emit(OpCodes.Ret);
					validPropBuilder.SetGetMethod(getMethodBuilder);
				}

				// Create the backing field
				var field = tBuilder.DefineField("_" + parameterValue.Key, dataType, FieldAttributes.Private);
				// Add browsable attribute to the field
				field.SetCustomAttribute(eb);
				field.SetCustomAttribute(db);

				// Create the property builder
				var propBuilder = tBuilder.DefineProperty(parameterValue.Key, System.Reflection.PropertyAttributes.None, dataType, null);
				// Make the property browsable
				attrib = new CustomAttributeBuilder(typeof(BrowsableAttribute).GetConstructor(new Type[] { typeof(bool) }), new object[] { true });
				// Marked browsable so the property appears in the designer's property grid.
				propBuilder.SetCustomAttribute(attrib);

				// Add the default value -- generic types cannot be used as default values
				if (!dataType.IsGenericType)
				{
					// Generic types get no DefaultValueAttribute, so GetXML compares lists against
					// ParameterValues instead.
					attrib = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { dataType }), new object[] { parameterValue.Value });
					propBuilder.SetCustomAttribute(attrib);
				}

				// Add a user-friendly display name, if we don't think the UI will handle this naming too well
				string? displayName = null;
				// Keys with no display name entry are shown under their field name.
				if (ParameterDisplayNames.TryGetValue(parameterValue.Key, out displayName))
				{
					attrib = new CustomAttributeBuilder(typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { displayName });
					propBuilder.SetCustomAttribute(attrib);
				}

				// Create the getter method
				var getMethodBuilder2 = tBuilder.DefineMethod("get_" + parameterValue.Key, getSetAttr, dataType, Type.EmptyTypes);
				// The getter loads this and returns the backing field.
				var getMethodIl2 = getMethodBuilder2.GetILGenerator();
				getMethodIl2.Emit(OpCodes.Ldarg_0);
				getMethodIl2.Emit(OpCodes.Ldfld, field);
				getMethodIl2.Emit(OpCodes.Ret);
				propBuilder.SetGetMethod(getMethodBuilder2);

				// Create the setter method
				var setMethodBuilder = tBuilder.DefineMethod("set_" + parameterValue.Key, getSetAttr, null, new Type[] { dataType });
				// The setter stores the argument in the backing field before any _VALID update, so
				// the check below reads the new value.
				var setMethodIl = setMethodBuilder.GetILGenerator();
				setMethodIl.Emit(OpCodes.Ldarg_0);
				setMethodIl.Emit(OpCodes.Ldarg_1);
				setMethodIl.Emit(OpCodes.Stfld, field);
				if (isSecurableString) {
					// [Special] When setting the field value, also update the "_VALID" flag: an empty value is valid,
					// any other value is valid only if it can be decrypted
					setMethodIl.DeclareLocal(typeof(bool));
					// The stored value is reloaded and tested with string.IsNullOrEmpty; the
					// result is kept in local 0 and drives the branch.
					setMethodIl.Emit(OpCodes.Ldarg_0);
					setMethodIl.Emit(OpCodes.Ldfld, field);
					setMethodIl.Emit(OpCodes.Call, typeof(string).GetMethod("IsNullOrEmpty"));
					setMethodIl.Emit(OpCodes.Stloc_0);
					setMethodIl.Emit(OpCodes.Ldloc_0);
					var checkDefault = setMethodIl.DefineLabel();
					setMethodIl.Emit(OpCodes.Brfalse_S, checkDefault); // jump to checkDefault if the value is not empty
					// String is empty, set _VALID = true
					setMethodIl.Emit(OpCodes.Ldarg_0);
					setMethodIl.Emit(OpCodes.Ldc_I4_1);
					setMethodIl.Emit(OpCodes.Stfld, fieldValid);
					var setMethodEnd = setMethodIl.DefineLabel();
					setMethodIl.Emit(OpCodes.Br_S, setMethodEnd); // jump to end of method
					// String is not empty, check whether the string can be decrypted
					setMethodIl.MarkLabel(checkDefault);
					// For a non-empty value, this is pushed first, so the Stfld below can store
					// the comparison result.
					setMethodIl.Emit(OpCodes.Ldarg_0);
					setMethodIl.Emit(OpCodes.Ldarg_1);
					setMethodIl.Emit(OpCodes.Ldc_I4_0);
					// The value is passed to PasswordConverter.Decrypt with 0 as its second
					// argument.
					setMethodIl.Emit(OpCodes.Call, typeof(PasswordConverter).GetMethod("Decrypt", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public));
					setMethodIl.Emit(OpCodes.Ldnull);
					// Cgt_Un against null gives 1 for any non-null reference, so _VALID becomes
					// true exactly when Decrypt returns an object.
					setMethodIl.Emit(OpCodes.Cgt_Un); // decrypted value != null ?
					setMethodIl.Emit(OpCodes.Stfld, fieldValid);
					setMethodIl.MarkLabel(setMethodEnd);
				}
				// Both branches reach this single return, and so does the plain setter.
				setMethodIl.Emit(OpCodes.Ret);
				propBuilder.SetSetMethod(setMethodBuilder);

				// Initialize the field inside the ctor
				ctorIl.Emit(OpCodes.Ldarg_0);
				// Each case pushes the recorded default as a literal, so every new object starts
				// with the engine defaults. For int and enum values the default is pushed as its
				// int value; for example, an enum default of 2 emits Ldc_I4 2.
				if (dataType == typeof(int) || dataType.IsEnum) {
					ctorIl.Emit(OpCodes.Ldc_I4, (int)parameterValue.Value);
				} else if (dataType == typeof(bool)) {
					// A bool default is pushed as 1 or 0.
					ctorIl.Emit(OpCodes.Ldc_I4, Convert.ToInt32((bool)parameterValue.Value));
				} else if (dataType == typeof(double)) {
					ctorIl.Emit(OpCodes.Ldc_R8, (double)parameterValue.Value);
				} else if (dataType == typeof(string)) {
					// [Customization] Check whether the string parameter refers to an input file
					string? FileFilter;
					// String parameters listed in ParameterInputFile get a file-name dialog
					// editor, a file browser attribute using the listed filter, and a tooltip.
					if (ParameterInputFile.TryGetValue(parameterValue.Key, out FileFilter))
					{
						attrib = new CustomAttributeBuilder(typeof(EditorAttribute).GetConstructor(new Type[] { typeof(Type), typeof(Type) }), new object[] { typeof(FileNamePropertyValueEditor), typeof(DialogPropertyValueEditor) });
						propBuilder.SetCustomAttribute(attrib);
						attrib = new CustomAttributeBuilder(typeof(FileBrowserEditorAttribute).GetConstructor(new Type[] { typeof(FileBrowserEditorMode), typeof(string) }), new object[] { FileBrowserEditorMode.FileNameCheckMode_Off, FileFilter });
						propBuilder.SetCustomAttribute(attrib);
						attrib = new CustomAttributeBuilder(typeof(ToolTipTextAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { "Enter file name or browse for one." });
						propBuilder.SetCustomAttribute(attrib);
					} else if (isSecurableString) {
						attrib = new CustomAttributeBuilder(typeof(EditorAttribute).GetConstructor(new Type[] { typeof(Type), typeof(Type) }), new object[] { typeof(PasswordPropertyValueEditor), typeof(PropertyValueEditor) });
						propBuilder.SetCustomAttribute(attrib);
						attrib = new CustomAttributeBuilder(typeof(HintTextAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { "Enter password" });
						propBuilder.SetCustomAttribute(attrib);
						attrib = new CustomAttributeBuilder(typeof(ToolTipTextAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { "Enter password" });
						propBuilder.SetCustomAttribute(attrib);
						// [Special] Generate an additional write-only _UNSECURED property for encrypted strings:
						// it takes the plain string, encrypts it and stores the result through the regular setter.
						var propBuilder2 = tBuilder.DefineProperty(parameterValue.Key + "_UNSECURED", System.Reflection.PropertyAttributes.None, dataType, null);
						// The _UNSECURED property has only a setter. It encrypts the plain text
						// with PasswordConverter.Encrypt, casts the result to string and passes it
						// to the regular setter, so the _VALID flag is updated too.
						var setMethodBuilder2 = tBuilder.DefineMethod("set_" + parameterValue.Key + "_UNSECURED", getSetAttr, null, new Type[] { dataType });
						var setMethodIl2 = setMethodBuilder2.GetILGenerator();
						setMethodIl2.Emit(OpCodes.Ldarg_0);
						setMethodIl2.Emit(OpCodes.Ldarg_1);
						setMethodIl2.Emit(OpCodes.Call, typeof(PasswordConverter).GetMethod("Encrypt", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public)); // string -> securable string
						setMethodIl2.Emit(OpCodes.Castclass, typeof(string));
						setMethodIl2.Emit(OpCodes.Call, setMethodBuilder);
						setMethodIl2.Emit(OpCodes.Ret);
						propBuilder2.SetSetMethod(setMethodBuilder2);
					}
					// Every string field, whether file, password or plain, starts as the engine
					// default string.
					ctorIl.Emit(OpCodes.Ldstr, (string)parameterValue.Value);
				} else {
					// [Customization] Embed collection editor
					attrib = new CustomAttributeBuilder(typeof(EditorAttribute).GetConstructor(new Type[] { typeof(Type), typeof(Type) }), new object[] { typeof(CollectionPropertyValueEditor), typeof(DialogPropertyValueEditor) });
					// Any other type, in practice the List<T> parameters, gets a collection dialog
					// editor marked with UniqueCollectionAttribute.
					propBuilder.SetCustomAttribute(attrib);
					attrib = new CustomAttributeBuilder(typeof(UniqueCollectionAttribute).GetConstructor(Type.EmptyTypes), new List<object> { }.ToArray());
					propBuilder.SetCustomAttribute(attrib);
					// These fields start as null rather than a copy of the default list; GetXML
					// skips a null list.
					ctorIl.Emit(OpCodes.Ldnull);
				}

				// Add an attribute for property description
				string? summary = null;
				if (xmldocs.TryGetValue(parameterValue.Key, out summary))
				{
					// The summary becomes the property's Description, which GetXML writes as a
					// comment in verbose mode.
					attrib = new CustomAttributeBuilder(typeof(DescriptionAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { summary! });
					propBuilder.SetCustomAttribute(attrib);
					var member = new XElement("member");
					// The ID uses the emitted type's full name, for example
					// P:CSDKParameters.SP_LDI_DESKEW, and is added to CSDK.XMLDocumentation.
					member.Add(new XAttribute("name", "P:" + propBuilder.DeclaringType!.FullName + "." + propBuilder.Name));
					member.Add(new XElement("summary", summary));
					CSDK.XMLDocumentation.Add(member);
				}

				// Initialize the field inside the ctor
				ctorIl.Emit(OpCodes.Stfld, field);
			}
			// Finalize the ctor
			ctorIl.Emit(OpCodes.Ret);
			// Create the type
			tBuilder.CreateType();
		}
		#endregion
	}
}
