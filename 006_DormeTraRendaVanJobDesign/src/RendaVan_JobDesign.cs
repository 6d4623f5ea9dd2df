/*
 * Describes a workflow-designer job item as an XML fragment and shows the results of its last run
 * in the designer. JobItem collects the settings, writes them into a JobItem element through
 * InputXMLContainer, and reads the output path back through Load. After a run, SetErrors turns
 * engine error codes into text through GetErrorInfo, loads the output XML, and pushes the new
 * values through the designer's ModelItem. JobItemDesigner, ValidationMessage, the two converters
 * and BindingProxy supply the designer surface: its style, the tooltip for validation text, and
 * error flags for bindings.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Presentation.Converters;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.Hosting;
using System.Activities.Presentation.Metadata;
using System.Activities.Presentation.Validation;
using System.Activities.Presentation.View;
using System.Activities.Presentation.Toolbox;
using System.Activities.Presentation.Services;
using System.Activities.Presentation.PropertyEditing;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Text;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Linq;
using DormeTra.RendaVan;

namespace DormeTra.RendaVan.JobDesign
{
	/// <summary>
	/// The activity's Execute is empty and sealed, so running it in a workflow does nothing and
	/// subclasses cannot change that. Its real product is the XML from InputXMLContainer and the
	/// error state filled in by SetErrors. Subclasses take part by overriding the virtual members
	/// and by setting the protected fields that go into the XML attributes.
	/// </summary>
	public class JobItem : CodeActivity, IJobItem, IJobItemInternal
	{
		/// <summary>
		/// These static defaults are copied into VerboseXMLInput and VerboseXMLOutput only in the
		/// constructor, so changing them later affects only items created afterwards.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static bool VerboseInput = false;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static bool VerboseOutput = false;

		/// <summary>
		/// Stays null until UpdateDependency supplies a manager; until then CleanErrors and
		/// SetErrors change the fields but cannot push the new values to the designer UI.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected ModelTreeManager modeltreemanager = null;

		/// <summary>
		/// Holds the full text of the output XML document loaded by SetErrors. It is null until a
		/// load succeeds and is reset by CleanErrors.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string outputxml = null;

		/// <summary>
		/// Win32 FormatMessageW; GetErrorInfo calls it to get the system's message text for an
		/// error code.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "FormatMessageW", CharSet = CharSet.Unicode), EditorBrowsable(EditorBrowsableState.Never)]
		private static extern int FormatMessageW(int dwFlags, int lpSource, int dwMessageId, int dwLanguageId, StringBuilder lpBuffer, int nSize, int arguments);

		/// <summary>
		/// Builds a placeholder and advances the caller's counter: index 3 gives "$inputfile3$" and
		/// leaves 4. A null index gives "$inputfile$", because incrementing a null int? leaves it
		/// null. The output-file and XML-file versions below work the same way.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ParameterInputFile(ref int? index)
		{
			return String.Format("$inputfile{0}$", index++);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ParameterOutputFile(ref int? index)
		{
			return String.Format("$outputfile{0}$", index++);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ParameterXMLFile(ref int? index)
		{
			return String.Format("$xmlfile{0}$", index++);
		}

		public string Identifier
		{
			get
			{
				return identifier;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		void IJobItemInternal.CleanDependencies()
		{
			CleanDependencies();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal virtual void CleanDependencies()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		string IJobItemInternal.UpdateDependency(string id, ModelTreeManager manager)
		{
			return UpdateDependency(id, manager);
		}

		/// <summary>
		/// Records the manager used later for UI syncing, and the identifier of the item this one
		/// waits for. It returns this item's own identifier so the caller can chain the next item
		/// to it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal virtual string UpdateDependency(string id, ModelTreeManager manager)
		{
			modeltreemanager = manager;
			dependency = id;
			return identifier;
		}

		/// <summary>
		/// A single item is a path of length one: pathendfound is set only when this item is the
		/// requested end. The type test is an exact match, so a subclass of jobitemtype does not
		/// count.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool IJobItemInternal.IsJobItemTypeOnPath(JobItem jobitemonpathend, Type jobitemtype, out bool pathendfound)
		{
			pathendfound = (jobitemonpathend == this) ? true : false;
			if (GetType() == jobitemtype)
				return true;
			return false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		JobItem IJobItemInternal.FindJobItem(string id)
		{
			if (Identifier == id)
				return this;
			return null;
		}

		/// <summary>
		/// Resets the result state to empty before a new run, so the designer does not keep showing
		/// errors or output from the previous run.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IJobItemInternal.CleanErrors()
		{
			StartError = new ExecutionError();
			runtimeerrors = new List<RuntimeError>();
			outputxml = null;
			// use model item automatically syncrhonize UI
			ModelItem mi = null;
			// Writing through the ModelItem properties, not just the fields, is what lets the
			// property grid and bound visuals refresh.
			if (modeltreemanager != null)
				mi = modeltreemanager.GetModelItem(this, false);
			if (mi != null)
			{
				mi.Properties["StartError"].SetValue(StartError);
				mi.Properties["RuntimeErrors"].SetValue(RuntimeErrors);
				mi.Properties["OutputXML"].SetValue(OutputXML);
			}
		}

		/// <summary>
		/// A new GUID in braces for each instance, for example
		/// "{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}". It is written as the id attribute and compared
		/// by FindJobItem.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected string identifier = String.Format("{{{0}}}", Guid.NewGuid().ToString());

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected string codebase = "";

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected string assemblyname = "";

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected string classname = "";

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected string clsid = "";

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected List<string> clsids = new List<string>();

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string dependency = "";

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public List<RuntimeError> runtimeerrors = new List<RuntimeError>();

		/// <summary>
		/// XMLOutputRequired starts as true, so CacheMetadata reports a validation error until
		/// XMLOutput is set, unless a subclass sets it to false.
		/// </summary>
		public JobItem()
			: base()
		{
			StartError = new ExecutionError();
			VerboseXMLInput = VerboseInput;
			VerboseXMLOutput = VerboseOutput;
			XMLOutputRequired = true;
		}

		/// <summary>
		/// Adds the designer validation error when an output file is required but none is given.
		/// The text of this error later reaches the tooltip through ValidationMessage.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void CacheMetadata(CodeActivityMetadata metadata)
		{
			base.CacheMetadata(metadata);
			if ((XMLOutputRequired) && (String.IsNullOrEmpty(XMLOutput)))
				metadata.AddValidationError("Output XML file is required.");
		}

		public string Clsid
		{
			get
			{
				return clsid;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public List<string> GetCompatibleCLSIDs()
		{
			return clsids;
		}

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public string Dependency
		{
			get
			{
				return dependency;
			}
		}

		[DisplayName("Name")]
		public new string DisplayName
		{
			get
			{
				return base.DisplayName;
			}
			set
			{
				base.DisplayName = value;
			}
		}

		[Browsable(false)]
		public bool XMLOutputRequired { get; protected set; }

		[Editor(typeof(FileNamePropertyValueEditor), typeof(DialogPropertyValueEditor))]
		[FileBrowserEditor(FileBrowserEditorMode.Save, "XML files (*.xml)|*.xml|All files (*.*)|*.*")]
		[ToolTipText("Enter file name for XML output"), Description("Enter file name for XML output"), Category("Result"), DisplayName("Output XML File")]
		public string XMLOutput { get; set; }

		[Category("Result"), DisplayName("Commented Output XML File")]
		public bool VerboseXMLOutput { get; set; }

		[Category("Input"), DisplayName("Commented XML Snippet")]
		public bool VerboseXMLInput { get; set; }

		/// <summary>
		/// Left empty on purpose of the type: the item only describes work in XML.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override sealed void Execute(CodeActivityContext context)
		{
		}

		/// <summary>
		/// Shows fixed placeholder text in the property grid, and the setter ignores input; the
		/// real content comes from InputXMLText.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Editor(typeof(IndirectTextPropertyValueEditor), typeof(DialogPropertyValueEditor))]
		[Description("It is the XML description of the JobItem"), DisplayName("Generated XML Snippet"), Category("Input")]
		public string InputXML
		{
			set
			{
			}
			get
			{
				return "(XML content)";
			}
		}

		/// <summary>
		/// Renders the element from InputXMLContainer as text, with the Comments list in front of
		/// it when VerboseXMLInput is set. An override that returns null gives an empty string.
		/// </summary>
		public virtual string InputXMLText
		{
			get
			{
				// All three counters are the same null variable, so no placeholders are made and
				// the output path appears with its environment variables expanded.
				int? fileindex = null;
				string result = "";
				XContainer tag = InputXMLContainer(ref fileindex, ref fileindex, ref fileindex);
				if (tag == null)
					return result;
				if (VerboseXMLInput)
				{
					List<XComment> comments = Comments();
					if (comments != null)
					{
						foreach (XComment comment in comments)
							result += comment.ToString();
					}
				}
				result += tag.ToString();
				return result;
			}
		}

		/// <summary>
		/// Produces a JobItem element with clsid and id always present. The dependency, codebase,
		/// assembly and class attributes are added only when non-empty. An OutputXML child is added
		/// only when XMLOutput is set. Each ref counter that is not null is advanced by the
		/// placeholders it produces, so callers can number the files across several items.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
		{
			XElement root = new XElement("JobItem");
			root.Add(new XAttribute("clsid", clsid));
			root.Add(new XAttribute("id", identifier));
			if (!String.IsNullOrEmpty(dependency))
				root.Add(new XAttribute("dependency", dependency));
			if (!String.IsNullOrEmpty(codebase))
				root.Add(new XAttribute("codebase", codebase));
			if (!String.IsNullOrEmpty(assemblyname))
				root.Add(new XAttribute("assembly", assemblyname));
			if (!String.IsNullOrEmpty(classname))
				root.Add(new XAttribute("class", classname));
			if (!String.IsNullOrEmpty(XMLOutput))
			{
				if (VerboseXMLInput)
					root.Add(new XComment("Definition of the response XML."));
				XElement output = new XElement("OutputXML");
				output.Add(new XAttribute("type", "string"));
				// With a null index the stored path is written expanded, for example
				// "%TEMP%\r.xml" becomes the real temp folder path; otherwise a numbered
				// $xmlfileN$ placeholder takes its place.
				if (xmlfileindex == null)
					output.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(XMLOutput)));
				else
					output.Add(new XAttribute("value", ParameterXMLFile(ref xmlfileindex)));
				output.Add(new XAttribute("verbose", VerboseXMLOutput));
				root.Add(output);
			}
			else if (VerboseXMLInput)
				root.Add(new XComment("This job item will NOT generate response XML!"));
			return root;
		}

		/// <summary>
		/// Returns null, not an empty list, when VerboseXMLInput is off, so callers must check for
		/// null before walking it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual List<XComment> Comments()
		{
			List<XComment> comments = null;
			if (VerboseXMLInput)
			{
				comments = new List<XComment>();
				comments.Add(new XComment(String.Format("clsid: identifies \"{0}\" job item type.", GetType().Name)));
				comments.Add(new XComment("id: the runtime identifier of this job item instance."));
				if (!String.IsNullOrEmpty(dependency))
					comments.Add(new XComment(String.Format("dependency: this job item will be started when the job item having id=\"{0}\" finished.", dependency)));
				else
					comments.Add(new XComment("This job item will be started immediately."));
			}
			return comments;
		}

		/// <summary>
		/// Restores only XMLOutput, taking the first OutputXML value attribute found at any depth
		/// below node. When none is found, XMLOutput is set to null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Load(XElement node)
		{
			XAttribute output = ((IEnumerable)node.XPathEvaluate(".//OutputXML/@value")).Cast<XAttribute>().FirstOrDefault();
			XMLOutput = (output != null) ? output.Value : null;
		}

		[Editor(typeof(ExecutionErrorPropertyValueEditor), typeof(PropertyValueEditor))]
		[Category("Result"), Description("It is the start error occured at the last execution."), DisplayName("Start Error")]
        public ExecutionError StartError { get; set; }

		[Editor(typeof(ErrorListCollectionPropertyValueEditor), typeof(DialogPropertyValueEditor))]
		[Category("Result"), ReadOnlyCollection, Description("It is the collection of the run-time errors occured at the last execution."), DisplayName("Run-time Errors")]
        public List<RuntimeError> RuntimeErrors
        {
            set
            {
                runtimeerrors = value;
            }
            get
            {
                return runtimeerrors;
            }
        }

		/// <summary>
		/// The property grid sees only "(XML content)" or "(none)"; OutputXMLText gives the actual
		/// text, and the setter exists so the ModelItem can be assigned.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Editor(typeof(IndirectTextPropertyValueEditor), typeof(DialogPropertyValueEditor))]
		[Category("Result"), Description("It is the content of the output XML generated at the last execution."), DisplayName("Content of Output XML File")]
		public string OutputXML
		{
			set
			{
			}
			get
			{
				if (!String.IsNullOrEmpty(outputxml))
					return "(XML content)";
				return "(none)";
			}
		}

		public string OutputXMLText
		{
			get
			{
				return outputxml;
			}
		}

		/// <summary>
		/// Replaces StartError, the runtime error list and the output XML text with the results of
		/// one run, then syncs them to the designer. Each message has the form "description
		/// (info)"; when info is empty the code in hex is used instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public void SetErrors(Engine engine, int error, int[] errors, string[][] errordescriptions, string xmlfile)
        {
			string wbasel2 = "", info = "";
			wbasel2 = GetErrorInfo(engine, error, out info);
			StartError = new ExecutionError { ErrorString = String.Format("{0} ({1})", wbasel2.Trim(), String.IsNullOrEmpty(info) ? error.ToString("X") : info.Trim()),
				Error = error };
			runtimeerrors = new List<RuntimeError>();
			if (errors != null)
			{
				// When the description array does not have one row per error code, all rows are
				// dropped and each error uses only the engine's text.
				if ((errordescriptions != null) && (errordescriptions.GetLength(0) != errors.Count()))
					errordescriptions = null;
				for (int i = 0; i < errors.Count(); ++i)
				{
					string what = null, where = null, with = null;
					try
					{
						// A row is used only if it has exactly three entries (what, where, with);
						// anything else leaves all three null for that error.
						if ((errordescriptions != null) && (errordescriptions[i] != null) && (errordescriptions[i].Count() == 3))
						{
							what = errordescriptions[i][0];
							where = errordescriptions[i][1];
							with = errordescriptions[i][2];
						}
					}
					catch (Exception)
					{
					}
					info = "";
					wbasel2 = GetErrorInfo(engine, errors[i], out info);
					// A description from the row wins over the engine text. For example, the code
					// -2147467259 with no info and no row gives "<engine text> (80004005)".
					what = String.Format("{0} ({1})", String.IsNullOrEmpty(what) ? wbasel2.Trim() : what,
						String.IsNullOrEmpty(info) ? errors[i].ToString("X") : info.Trim());
					runtimeerrors.Add(new RuntimeError { What = what, Where = where, With = with, Error = errors[i] });
				}
			}
			// A file that is missing or not valid XML is ignored silently, and outputxml then
			// keeps its previous value.
			if (!String.IsNullOrEmpty(xmlfile))
			{
				XDocument doc = null;
				try
				{
					doc = XDocument.Load(xmlfile);
				}
				catch (Exception)
				{
				}
				if (doc != null)
				{
					StringBuilder builder = new StringBuilder();
					using (TextWriter writer = new StringWriter(builder))
						doc.Save(writer);
					outputxml = builder.ToString();
				}
			}
			// use model item to automatically synchronize the UI
			ModelItem mi = null;
			if (modeltreemanager != null)
				mi = modeltreemanager.GetModelItem(this, false);
			if (mi != null)
			{
				mi.Properties["StartError"].SetValue(StartError);
				mi.Properties["RuntimeErrors"].SetValue(RuntimeErrors);
				mi.Properties["OutputXML"].SetValue(OutputXML);
			}
		}

		/// <summary>
		/// Returns the readable description and, through info, a symbolic name. With an engine, the
		/// engine supplies both. Without one, a code defined in RECERR gets its enum name, and its
		/// description is read from the DescriptionAttribute on a field of a RECERR type in a
		/// loaded assembly. A code not in RECERR is also looked up through the platform's HRESULT
		/// types.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string GetErrorInfo(Engine engine, int error, out string info)
		{
			string description = "";
			info = null;
			// Decides which path is taken below. A code outside RECERR always goes through the
			// platform lookup, even when an engine already answered.
			bool proposedspectype = Enum.IsDefined(typeof(RECERR), error);
			if (engine != null)
			{	// engine provided -> use it (preferable because of possible advanced localization support)
				description = engine.GetErrorInfo(error, out info);
			}
			else if (proposedspectype)
			{	// use the only Editing SDK defined error code directly in engine less environment
				info = Enum.GetName(typeof(RECERR), error);
				// Searches the loaded assemblies by name through reflection. Any missing step (the
				// assembly, the type, the field or the attribute) leaves the description empty.
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (assembly.GetName().Name == "CSDKWorkflow")
					{
						Type type = assembly.GetType("RECERR");
						if (type == null) break;
						FieldInfo fi = type.GetField(info, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
						if (fi == null) break;
						DescriptionAttribute desc = Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) as DescriptionAttribute;
						if (desc == null) break;
						description = desc.Description;
						break;
					}
				}
			}
			// Builds the internal HRESULT wrapper types of WindowsBase and PresentationFramework
			// through reflection, only to get a name for the code.
			if (!proposedspectype)
			{	// unknown error code -> check Windows and PresentationFramework platform error codes
				bool windowsbasefound = false, wpffound = false;
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (assembly.GetName().Name == "WindowsBase")
					{
						windowsbasefound = true;
						Type type = assembly.GetType("MS.Internal.Interop.HRESULT");
						if (type == null) continue;
						string detion = Activator.CreateInstance(type, (uint)error).ToString();
						// A text that starts with "0" is not taken as a name, and the search moves
						// on.
						if (detion.StartsWith("0")) continue;
						info = detion;
						// With an engine, the description already came from it, so only the name
						// is updated here.
						if (engine != null)
							break;
						StringBuilder buffer = new StringBuilder(512);
						// The flags are FORMAT_MESSAGE_FROM_SYSTEM and
						// FORMAT_MESSAGE_IGNORE_INSERTS. A return of zero means the system has no
						// text, and the description stays empty.
						int length = FormatMessageW(0x00001000 + 0x00000200, 0, error, 0, buffer, buffer.Capacity + 1, 0);
						if (length == 0)
							break;
						description = buffer.ToString(0, length).Trim();
						break;
					}
					else if (assembly.GetName().Name == "PresentationFramework")
					{
						wpffound = true;
						Type type = assembly.GetType("Standard.HRESULT");
						if (type != null)
						{
							string detion = Activator.CreateInstance(type, (uint)error).ToString();
							if (!detion.StartsWith("0"))
							{
								info = detion;
								if (engine != null)
									break;
								StringBuilder buffer = new StringBuilder(512);
								int length = FormatMessageW(0x00001000 + 0x00000200, 0, error, 0, buffer, buffer.Capacity + 1, 0);
								if (length == 0)
									break;
								description = buffer.ToString(0, length).Trim();
								break;
							}
						}
					}
					// Stops scanning once both assemblies have been seen.
					if (windowsbasefound & wpffound)
						break;
				}
			}
			return description;
		}
	}

	/// <summary>
	/// Binding converter that is true when the ExecutionError has a non-zero Error. It also unwraps
	/// a ModelItem. It returns null for any other input, or when the bool cannot be converted to
	/// targetType.
	/// </summary>
	internal class IsExecutionError : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool isfailure = false;
			if ((value != null) && (value is ModelItem))
				value = (value as ModelItem).GetCurrentValue();
			if ((value != null) && (value.GetType() == typeof(ExecutionError)))
				isfailure = ((value as ExecutionError).Error != 0);
			else
				return null;
			try
			{
				return System.Convert.ChangeType(isfailure, targetType);
			}
			catch (Exception)
			{
			}
			return null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// The same pattern as IsExecutionError: true when the runtime error list is non-empty, and
	/// null for input that is not a List&lt;RuntimeError&gt;.
	/// </summary>
	internal class IsRuntimeError : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool isfailure = false;
			if ((value != null) && (value is ModelItem))
				value = (value as ModelItem).GetCurrentValue();
			if (value is List<RuntimeError>)
				isfailure = (((value as List<RuntimeError>).Count != 0) ? true : false);
			else
				return null;
			try
			{
				return System.Convert.ChangeType(isfailure, targetType);
			}
			catch (Exception)
			{
			}
			return null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// A Freezable holding a single Data value that XAML can bind through. CreateInstanceCore must
	/// return a new BindingProxy for Freezable cloning to work.
	/// </summary>
	internal class BindingProxy : Freezable
	{
		protected override Freezable CreateInstanceCore()
		{
			return new BindingProxy();
		}

		public object Data
		{
			get { return (object)GetValue(DataProperty); }
			set { SetValue(DataProperty, value); }
		}

		public static readonly DependencyProperty DataProperty =
			DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));
	}

	/// <summary>
	/// Holds the cleaned-up validation text of one designer and exposes it as a dependency
	/// property, so tooltips can bind to it.
	/// </summary>
	public class ValidationMessage : DependencyObject
	{
		public static readonly DependencyProperty MessageProperty;

		static ValidationMessage()
		{
			MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(ValidationMessage));
		}

		/// <summary>
		/// Must run after the visual tree exists, which is why JobItemDesigner calls it from
		/// Loaded. It listens for ModelItem changes, then binds the tooltips in the parent's tree
		/// to the Message property of its ValidationMessage.
		/// </summary>
		public void Init(ActivityDesigner parent)
		{
			if (parent.ModelItem != null)
			{
				parent.ModelItem.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
			}
			Bind(parent, "ValidationMessage");
		}

		/// <summary>
		/// Keeps only the text after the last colon of each non-empty line, joined with "\n". For
		/// example, "Activity 'A': Output XML file is required." becomes "Output XML file is
		/// required.". A null or empty message clears Message.
		/// </summary>
		private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ValidationMessage")
			{
				string message = TypeDescriptor.GetProperties(sender)["ValidationMessage"].GetValue(sender) as string;
				if (!String.IsNullOrEmpty(message))
				{
					string[] messages = message.Split(new char[] { '\r', '\n' });
					message = "";
					foreach (string msg in messages)
					{
						string m = msg.Trim();
						if (!String.IsNullOrEmpty(m))
						{
							int semicolon = m.LastIndexOf(':');
							if (semicolon != -1)
								m = m.Substring(semicolon + 1).Trim();
							if (!String.IsNullOrEmpty(message))
								message += "\n";
							message += m;
						}
					}
				}
				Message = message;
			}
		}

		/// <summary>
		/// Searches the visual tree depth-first. It binds each element named "validationVisuals" to
		/// "&lt;propertyname&gt;.Message" relative to that element's DataContext, and does not
		/// descend into a matched element.
		/// </summary>
		public void Bind(DependencyObject parent, string propertyname)
		{
			int count = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < count; ++i)
			{
				DependencyObject child = VisualTreeHelper.GetChild(parent, i);
				FrameworkElement child2 = child as FrameworkElement;
				if ((child2 != null) && (child2.Name == "validationVisuals"))
				{
					Binding binding = new Binding(String.Format("{0}.Message", propertyname));
					binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
					child2.GetBindingExpression(FrameworkElement.ToolTipProperty);
					child2.SetBinding(FrameworkElement.ToolTipProperty, binding);
					child2.GetBindingExpression(FrameworkElement.ToolTipProperty);
				}
				else
					Bind(child, propertyname);
			}
		}

		public string Message
		{
			get
			{
				return (string)GetValue(MessageProperty);
			}
			set
			{
				SetValue(MessageProperty, value);
			}
		}
	}

	/// <summary>
	/// Designer for job items. When no style is set from outside, it applies a default style once
	/// both of its template parts are found.
	/// </summary>
	public class JobItemDesigner : ActivityDesigner
	{
		public static readonly DependencyProperty ShapeBorderProperty;
		public static readonly DependencyProperty ShapeRectangleProperty;

		static JobItemDesigner()
		{
			ShapeBorderProperty = DependencyProperty.Register("ShapeBorder", typeof(Border), typeof(JobItemDesigner));
			ShapeRectangleProperty = DependencyProperty.Register("ShapeRectangle", typeof(Rectangle), typeof(JobItemDesigner));
		}

		public ValidationMessage ValidationMessage { get; set; }

		/// <summary>
		/// The ValidationMessage exists from construction so bindings can resolve it, but it is
		/// hooked up only once the designer is loaded.
		/// </summary>
		public JobItemDesigner()
		{
			Loaded += OnLoaded;
			ValidationMessage = new ValidationMessage();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			ValidationMessage.Init(this);
		}

		/// <summary>
		/// ShapeBorder comes from DragHandle and ShapeRectangle from the visual tree. Only when
		/// both are found and no Style is set is the default style loaded.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			ShapeBorder = DragHandle as Border;

			ShapeRectangle = FindRectangle(this);

			if ((Style == null) && (ShapeBorder != null) && (ShapeRectangle != null))
			{
				// Merges PropertyEditorResources only if no dictionary of that type is merged
				// already, so repeated template applications do not stack copies.
				bool added = true;
				foreach (ResourceDictionary r in Resources.MergedDictionaries)
				{
					if (r is PropertyEditorResources)
					{
						added = false;
						break;
					}
				}
				if (added)
					Resources.MergedDictionaries.Add(new PropertyEditorResources());
				Style = Resources["DefaultJobItemDesignerStyle"] as Style;
			}
		}

		/// <summary>
		/// Depth-first search that returns the first Rectangle spanning four grid rows, or null
		/// when there is none.
		/// </summary>
		internal Rectangle FindRectangle(DependencyObject parent)
		{
			int count = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < count; ++i)
			{
				Rectangle rect = null;
				DependencyObject child = VisualTreeHelper.GetChild(parent, i);
				if (child != null)
				{
					rect = child as Rectangle;
					if ((rect != null) && (Grid.GetRowSpan(rect) == 4))
						return rect;
					rect = FindRectangle(child);
					if (rect != null)
						return rect;
				}
			}
			return null;
		}

		public Rectangle ShapeRectangle
		{
			get
			{
				return (Rectangle)GetValue(ShapeRectangleProperty);
			}
			set
			{
				SetValue(ShapeRectangleProperty, value);
			}
		}

		public Border ShapeBorder
		{
			get
			{
				return (Border)GetValue(ShapeBorderProperty);
			}
			set
			{
				SetValue(ShapeBorderProperty, value);
			}
		}
	}
}
