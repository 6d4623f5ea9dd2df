using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Security;

using DormeTra.RendaVan.NativeMarshalers;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// This is the base class for a job item. Inherit from this class to 
    /// create your own job item.
    ///</summary>
	[ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IOCRJobItemEvents))]
	public abstract class JobItem : IOCRJobItem
	{
        private Document document;
        private Engine engine;
        private XElement xelement;

        /// <summary>
        /// Naming the marshaler types here gives the assembly that holds them a static reference.
        /// The custom marshalers in this file are named only by string in MarshalAs, so this
        /// reference is the only one that keeps them tied to the code.
        /// </summary>
        static JobItem()
        {
            _ = typeof(EngineMarshaler) == typeof(DocumentMarshaler);
            _ = typeof(NativeBstrMarshaler) == typeof(NativeSafeArrayMarshaler);
        }

        /// <summary>
        /// [IMPLEMENTOR NEEDED]
        /// Occurs when processing is done.
        ///</summary>
		public abstract event DoneDelegate Done;

        /// <summary>
        /// [IMPLEMENTOR NEEDED]
        /// Occurs when new object is added to the document.
        ///</summary>
		public abstract event NewObjectDelegate NewObject;

        /// <summary>
        /// [IMPLEMENTOR NEEDED]
        /// Occurs when progress occurs.
        ///</summary>
		public abstract event ProgressDelegate Progress;

        /// <summary>
        /// [IMPLEMENTOR NEEDED]
        /// Occurs when need result from other job items.
        ///</summary>
		public abstract event NeedResultDelegate NeedResult;

        /// <summary>
        /// [IMPLEMENTOR NEEDED]
        /// Occurs when need to update the ProcessedImages from other job item
        ///</summary>
		public abstract event NeedParentDelegate NeedParent;

        /// <summary>
        /// [IMPLEMENTOR NEEDED]
        /// Occurs when need a delegate object
        ///</summary>
		public abstract event NeedDelegateDelegate NeedDelegate;

        /// <summary>
        /// This function is called to get the response after the job item has been run.
        /// </summary>
        /// <param name="Error">Runtime error during the execution of the job item.</param>
        /// <param name="HRESULTs">One dimensional array of HRESULTs of length Error.</param>
        /// <param name="Errors">Two dimensional Descriptions[3][Error], elements are as follows: 
        /// Descriptions[0][i]: description of error #i; Descriptions[1][i]: operation of error #i; Descriptions[2][i]: parameter info of error #i.
        /// </param>
        /// <param name="ResponseFile">XML response</param>
        [SecuritySafeCritical]
        public abstract void GetResult(out int Error, out int[] HRESULTs, out string[,]  Errors, out string ResponseFile);

        /// <summary>
        /// This function is called to do the processing of the job item.
        /// </summary>
        public abstract void Run();

		[SecuritySafeCritical]
        public void SetXML(XElement XMLNode)
        {
            xelement = XMLNode;
        }

        /// <summary>
        /// This function is called to notify that the job item is in an idle loop.
        /// </summary>
        /// <param name="KickIdle">Ask the implementer whether need more idle cyles 
        /// inside the call. True is more idle cycles are needed, False otherwise.</param>
        /// <param name="TimeOutMilSec">Time out value in milliseconds.</param>
        [SecuritySafeCritical]
        public abstract void Ping(bool KickIdle, int TimeOutMilSec);

        /// <summary>
        /// Raises when text decryption is needed. This method is implementer-optional.
        /// </summary>
        ///  <remarks>
        /// The implementer does not need to implement this event.
        /// In this case, the string will be return as is in XML.
        /// <param name="Text">The encrpted text.</param>
        /// <param name="Result">The decrypted result.</param>
		/// </remarks>
		public virtual event DecryptTextDelegate DecryptText;
        [SecuritySafeCritical]
        public delegate void DecryptTextDelegate(string Text, out string Result);

        /// <summary>
        /// Raises when profile value is needed. This method is implementer-optional.
        /// </summary>
        ///  <remarks>
        /// The implementer does not need to implement this event. 
        /// In this case, the job item will have default values.
        /// For required values, the job item may stop execution and return errors.
        /// <param name="Profile">The profile name.</param>
        /// </remarks>
		public virtual event NeedProfileDelegate NeedProfile;
        [SecuritySafeCritical]
        public delegate void NeedProfileDelegate(out string Profile);

        /// <summary>
        /// Gets/sets the associated Document object.
        ///</summary>
        public virtual Document Document 
        {
		    [SecuritySafeCritical]
            get
            {
                return document;
            }
		    [SecuritySafeCritical]
            set
            {
                // Setting the property disposes the previous document, even when the new value is
                // the same instance. Run(Engine, Document) writes the field directly and skips
                // this disposal.
                if (document != null)
                {
                    document.Dispose();
                }
                document = value;
            }
        }

        /// <summary>
        /// Gets the associated Engine object.
        /// </summary>
        /// <remarks>
        /// This property is only available during the job item execution (not in SetXML, NOR in other event handler events).
        /// </remarks>
        public Engine Engine 
        {
		    [SecuritySafeCritical]
            get
            {
                return engine;
            }
        }

        /// <summary>
        /// Gets the requested profile name if available (NeedProfile event was implemented).
        /// </summary>
        public string Profile 
        {
		    [SecuritySafeCritical]
            get
            {
                string profilename = null;
                if (NeedProfile != null)
                {
                    // The event is invoked with no lock, so a handler removed between the null
                    // check and the call can still run. With several handlers, the last one to
                    // assign the out value decides the result.
                    NeedProfile(out profilename);
                }
                return profilename;
            }
        }

        /// <summary>
        /// Gets/sets the parameters in XML form.
        /// </summary>
        public XElement XElement 
        {
		    [SecuritySafeCritical]
            get
            {
                return xelement;
            }
		    [SecuritySafeCritical]
            set
            {
                xelement = value;
            }
        }

        /// <summary>
        /// This call is called for managed jobitem to call the unmanaged jobitem's Run interface.
        /// </summary>
        /// <param name="Engine">An utility engine to be used to get parameter values in unmanaged jobitem.</param>
        /// <param name="Document">A document for the job item to process.</param>
        [SecuritySafeCritical]
        public void Run(Engine Engine, Document Document)
        {
            // Engine and Document are stored only for the length of this call and what follows it.
            // They stay set until CleanUp disposes them, so a second Run without CleanUp drops the
            // earlier objects without disposing them.
            engine = Engine;
            this.document = Document;
            Run();
        }

        /// <summary>
        /// This call is called for managed jobitem to invoke the unmanaged jobitem's CleanUp.
        /// This is not a COM interface and as such, will not be called by COM wrapper. 
        /// </summary>
        [SecuritySafeCritical]
        public virtual void CleanUp()
        {
            // Both fields are reset to null after disposal, so calling CleanUp twice does nothing
            // the second time.
            if (engine != null)
            {
                engine.Dispose();
            }
            engine = null;
            if (document != null)
            {
                document.Dispose();
            }
            document = null;
        }

        /// <summary>
        /// Utility function to write out XML result to the a file.
        /// </summary>
        /// <param name="document">The Linq to XML document.</param>
        /// <param name="filename">The result file name.</param>
        [SecuritySafeCritical]
        public void WriteResult(XDocument document, string filename)
        {
            document.Save(filename);
        }

        /// <summary>
        /// Utility function to get the value of a parameter from parameter content in XML form.
        /// </summary>
        /// <typeparam name="T">The type of the return value.</typeparam>
        /// <param name="xpath">XPath path to extract the value.</param>
        /// <param name="optional">Whether the parameter is optional. True if it is optional; false otherwise.</param>
        /// <param name="defaultvalue">Default value if this parameter is optional for that case.</param>
        [SecuritySafeCritical]
        public T GetValue<T>(string xpath, bool optional = true, T defaultvalue = default(T))
        {
            // Reads only the first "value" attribute the XPath reaches, so a path that matches
            // several nodes returns the first one in document order. A missing attribute counts as
            // absent, and an attribute that is present but empty is not absent.
            XAttribute attribute = ((IEnumerable)XElement.XPathEvaluate(xpath + "/@value")).Cast<XAttribute>().FirstOrDefault();
            // An absent value returns the default when optional is true. When optional is false it
            // throws ParameterNotOptionalException.
            if (attribute == null)
            {
                if (optional)
                {
                    return defaultvalue;
                }
                throw new ParameterNotOptionalException();
            }
            // The "type" attribute picks the conversion. When it is missing, empty or has an
            // unlisted value, the raw text is treated as a string.
            XAttribute xtype = ((IEnumerable)XElement.XPathEvaluate(xpath + "/@type")).Cast<XAttribute>().FirstOrDefault();
            Type realtype = typeof(string);
            if (xtype != null && !string.IsNullOrEmpty(xtype.Value))
            {
                switch (xtype.Value)
                {
                    case "integer":
                        // An "integer" value requested as an enum is parsed by name or number
                        // through Enum.Parse. For example, "2" or a member name both give the enum
                        // value, and an unknown name throws ArgumentException.
                        realtype = typeof(T).IsEnum ? typeof(T) : typeof(int);
                        break;
                    case "double":
                        realtype = typeof(double);
                        break;
                    case "boolean":
                        realtype = typeof(bool);
                        break;
                    default:
                        break;
                }
            }
            object value = null;
            if (realtype.IsEnum)
            {
                return (T)Enum.Parse(realtype, attribute.Value);
            }
            else
            {
                if (realtype == typeof(string))
                {
                    // Only "securedstring" values go through DecryptText, and only when a handler
                    // is attached. Without a handler the stored text is returned as is.
                    if (xtype != null && !string.IsNullOrEmpty(xtype.Value) && xtype.Value == "securedstring" && DecryptText != null)
                    {
                        string temp = null;
                        // When the handler leaves temp null, value becomes null, and a null string
                        // converts to null or default(T) below.
                        DecryptText(attribute.Value, out temp);
                        value = temp;
                    }
                    else
                    {
                        value = attribute.Value;
                    }
                }
                else
                {
                    // Convert.ChangeType uses the current culture. For example, "1.5" parses as
                    // 1.5 under an en-US culture but fails or changes meaning under a culture that
                    // uses a decimal comma. Bad text throws FormatException.
                    value = Convert.ChangeType(attribute.Value, realtype);
                }

            }
            // A second conversion runs when the XML type and T differ. For example, type "integer"
            // with T = long converts int 5 to 5L, and type "double" with T = int converts 2.7 to 3
            // because Convert rounds.
            if (realtype == typeof(T))
            {
                return (T)value;
            }
            else
            {
                return (T)Convert.ChangeType(value, typeof(T));
            }
        }

        /// <summary>
        /// Utility function to create a structure of XMLdocument to write job item result XML to it.
        /// The structure is as follows:
        /// JobResponse ---- (optional) comment "This is the response from \"Job item name\" job item."
        ///             |-- (optional) comment "The original request."
        ///             |-- JobRequest (original request)
        /// </summary>
        /// <param name="displayname">Display name of the job item.</param>
        /// <param name="verbose">Will the function add verbatim info to the xml. Default is true.</param>
        /// <returns>The document that contains the structure for the result.</returns>
        [SecuritySafeCritical]
        public XDocument CreateJobResponseDocument(string displayname, bool verbose = true)
        {
            // The request is placed first, and in verbose mode its comment goes ahead of it. The
            // response-level comment sits before the root, as a sibling at document level.
            var document = XDocument.Parse("<JobResponse/>");
            var jobrequestelement = new XElement("JobRequest");
            // Adding an element that already has a parent copies it, so the JobRequest holds a
            // snapshot of the parameters. Later changes to XElement do not show up in it.
            jobrequestelement.Add(this.XElement);
            document.Root.AddFirst(jobrequestelement);
            if (verbose)
            {
                document.Root.AddFirst(new XComment("The original request."));
                document.Root.AddBeforeSelf(new XComment(string.Format("This is the response from \"{0}\" job item.", displayname)));
            }
            return document;
        }

        /// <summary>
        /// Utility function to create an element that may hold result of the job item.
        /// The structure is as follows:
        /// document -- (optional) comment: "The result of "Job item name" job item."
        ///          |-- JobResult.
        /// </summary>
        /// <param name="document">The document that contains the structure for the result.</param>
        /// <param name="displayname">Display name of the job item.</param>
        /// <param name="verbose">Will the function add verbatim info to the xml. Default is true.</param>
        /// <returns>The element that holds job item specific result.</returns>
        /// <remarks>
        /// The returned element has a parent element "JobResult".
        /// </remarks>
        [SecuritySafeCritical]
        public XElement CreateJobResultElement(XDocument document, string displayname, bool verbose = true)
        {
            var jobresultelement = new XElement("JobResult");
            // Each call appends a new JobResult, so calling it twice gives two JobResult elements
            // under JobResponse.
            document.Root.Add(jobresultelement);
            if (verbose)
            {
                jobresultelement.AddBeforeSelf(new XComment(string.Format("The result of \"{0}\" job item.", displayname)));
            }
            return jobresultelement;
        }

        /// <summary>
        /// Utility function to get the error token given the error code.
        /// </summary>
        /// <param name="error">HRESULT error code.</param>
        /// <param name="info">Output parameter, will get the error token, "RECERR_**" for a recognized error code, else the HR's symbolic name.</param>
        /// <returns>Will get the engine's description if this is a recognized error code.</returns>
        [SecuritySafeCritical]
        public  string GetErrorInfo(int error, out string info)
        {
            // The description stays empty except for RECERR codes. For any other code only info is
            // filled, with a token taken from the WPF assemblies when one is available.
            string description = "";
            info = "N/A";
            // A RECERR value needs Engine, and Engine is set only between Run and CleanUp. Outside
            // that window this line throws NullReferenceException.
            if (Enum.IsDefined(typeof(RECERR), error))
            {
                description = Engine.GetErrorInfo(error, out info);
            }
            else
            {
                try
                {
                    // The HRESULT helper types are internal to the framework and are reached by
                    // reflection. Any load or activation failure is swallowed and the next source
                    // is tried.
                    var windowsbase = System.Reflection.Assembly.Load("WindowsBase, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
                    Type type = windowsbase.GetType("MS.Internal.Interop.HRESULT");
                    if (type != null)
                    {
                        var hresult = Activator.CreateInstance(type, new object[] { (uint)error });
                        var hresulttext = hresult.ToString();
                        // A text that begins with "0" is taken as a raw number with no symbolic
                        // name, so it is discarded and the next source, or "N/A", is used.
                        if (!hresulttext.StartsWith("0"))
                        {
                            info = hresulttext;
                            return description;
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    var windowsbase = System.Reflection.Assembly.Load("PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
                    Type type = windowsbase.GetType("Standard.HRESULT");
                    if (type != null)
                    {
                        var hresult = Activator.CreateInstance(type, new object[] { (uint)error });
                        var hresulttext = hresult.ToString();
                        if (!hresulttext.StartsWith("0"))
                        {
                            info = hresulttext;
                            return description;
                        }
                    }
                }
                catch
                {
                }
            }
            return description;
        }

        /// <summary>
        /// Utility function to add fatal error info to result.
        /// The structure is as follows:
        /// resulteleme nt
        /// -- (optional) comment: "The result of "Job item name" job item."
        /// -- (optional) comment: "Stack dump."
        /// -- (optional) comment: "code": the error code."
        /// -- (optional) comment: "token": the error token."
        /// -- FatalError: error code
        ///            |-- code="0x..", hex error code.
        ///            |-- token="RECERR_...", corresponding RECERR_ token.
        ///            |-- Stack: .Net stack dump of the error.
        /// Call this function when a fatal error occurrs.
        /// </summary>
        /// <param name="resultelement">The element that holds job item specific result.</param>
        /// <param name="exception">The exception that caused the fatal error.</param>
        /// <param name="verbose">Will the function add verbatim info to the xml. Default is true.</param>
        [SecuritySafeCritical]
        public void AddFatalErrorToResult(XElement resultelement, Exception exception, bool verbose = true)
        {
            var fatalerror = new XElement("FatalError");
            // The code is written as uppercase hex of the signed HResult. For example, -2147467259
            // becomes "0x80004005".
            fatalerror.Add(new XAttribute("code", "0x" + exception.HResult.ToString("X")));
            string tokenname = "N/A";
            string errordesc = "";
            // The out value receives the token, not the returned description, so the "token"
            // attribute holds the token or "N/A".
            GetErrorInfo(exception.HResult, out tokenname);
            fatalerror.Add(new XAttribute("token", tokenname));
            //Add a Stack
            string[] strings = exception.StackTrace.Split(new char[] { '\r', '\n' });

            // Splitting on both '\r' and '\n' produces empty entries for CRLF line endings. These
            // are dropped, and each remaining line is rebuilt with a single CRLF.
            foreach (var item in strings)
            {
                var str = item.Trim();
                if (!string.IsNullOrEmpty(str))
                {
                    errordesc += item.Trim() + "\r\n";
                }
            }
            {
                var stackelement = new XElement("Stack", errordesc);
                fatalerror.AddFirst(stackelement);
                if (verbose)
                {
                    fatalerror.AddFirst(new XComment("Stack dump."));
                }
            }
            // AddFirst puts the fatal error and its comments ahead of any content already in the
            // result element. Within the FatalError, the comments are inserted in reverse order so
            // they read top to bottom as listed.
            resultelement.AddFirst(fatalerror);
            if (verbose)
            {
                resultelement.AddFirst(new XComment("\"token\": the error token."));
                resultelement.AddFirst(new XComment("\"code\": the error code."));
                resultelement.AddFirst(new XComment("Fatal error occured during execution."));
            }
        }

        /// <summary>
        /// Utility function to transform result to xml elements.
        /// The structure is as follows:
        /// resulteleme nt
        /// -- (optional) comment: "The result of "Job item name" job item."
        /// -- (optional) comment: "The list of runtime errors."
        /// -- (optional) comment: "The description of the error."
        /// -- (optional) comment: "The operation where the error occured."
        /// -- (optional) comment: "The error occured with this parameter."
        /// -- (optional) comment: "code": the error code."
        /// -- (optional) comment: "token": the error token."
        /// -- RuntimeErrors: set of error codes
        ///               |-- RuntimeError: Runtime Error code
        ///               |               |-- code="0x..", hex error code.
        ///               |               |-- token="RECERR_...", corresponding RECERR_ token.
        ///               |               |-- (optional) Description: description of the error.
        ///               |               |-- (optional) Operation: the operation where the error occured.
        ///               |               |-- (optional) Parameter: parameter that the error occured.
        ///               |-- RuntimeError: Runtime Error code
        ///               |               |-- code="0x..", hex error code.
        ///               |               |-- token="RECERR_...", corresponding RECERR_ token.
        ///               |               |-- (optional) Description: description of the error.
        ///               |               |-- (optional) Operation: the operation where the error occured.
        ///               |               |-- (optional) Parameter: parameter that the error occured.
        ///               |-- ...
        /// Call this function after run time errors are detected during the execution of the job item.
        /// </summary>
        /// <param name="resultelement">The element that wil hold job item specific result. </param>
        /// <param name="errors">Runtime error during the execution of the job item.</param>
        /// <param name="descriptions">Two dimensional Descriptions[3][Error], elements are as follows: 
        /// Descriptions[0][i]: description of error #i; Descriptions[1][i]: operation of error #i; Descriptions[2][i]: parameter info of error #i.
        /// </param>
        /// <param name="verbose">Will the function add verbatim info to the xml. Default is true.</param>
        [SecuritySafeCritical]
        public void AddRuntimeErrorsToResult(XElement resultelement, int[] errors, string[,] descriptions, bool verbose = true)
        {
            // The first dimension is the field row (description, operation, parameter), and the
            // second is the error index. For example, descriptions [3,2] with errors of length 4
            // gives text for errors 0 and 1 only, and empty elements for 2 and 3.
            var errorlength = descriptions == null ? 0 : descriptions.GetLength(0);
            var descriptionlength = descriptions == null ? 0 : descriptions.GetLength(1);
            var runtimeerrors = new XElement("RuntimeErrors");
            // A null errors array throws here, while an empty one gives an empty RuntimeErrors
            // element.
            for (int i = 0; i < errors.Length; i++)
            {
                var xrunerror = new XElement("RuntimeError");
                string tokenname = "N/A";
                // As in the fatal-error case, the out value is the token, so "token" holds the
                // token or "N/A".
                GetErrorInfo(errors[i], out tokenname);
                xrunerror.Add(new XAttribute("code", "0x" + errors[i].ToString("X")));
                xrunerror.Add(new XAttribute("token", tokenname));
                //Description
                var description = new XElement("Description", i < descriptionlength && 1 <= errorlength && !string.IsNullOrEmpty(descriptions[0, i]) ? descriptions[0, i] : "");
                xrunerror.Add(description);
                // The explanatory comments are written once, on the first error only, so the list
                // does not repeat them.
                if (i == 0 && verbose)
                {
                    description.AddBeforeSelf(new XComment("The description of the error."));
                }
                //Operation
                var operation = new XElement("Operation", i < descriptionlength && 2 <= errorlength && !string.IsNullOrEmpty(descriptions[1, i]) ? descriptions[1, i] : "");
                xrunerror.Add(operation);
                if (i == 0 && verbose)
                {
                    operation.AddBeforeSelf(new XComment("The operation where the error occured."));
                }
                //Parameter
                var param = new XElement("Parameter", i < descriptionlength && 3 <= errorlength && !string.IsNullOrEmpty(descriptions[2, i]) ? descriptions[2, i] : "");
                xrunerror.Add(param);
                if (i == 0 && verbose)
                {
                    param.AddBeforeSelf(new XComment("The error occured with this parameter."));
                }

                runtimeerrors.Add(xrunerror);
            }
            if (verbose)
            {
                runtimeerrors.AddFirst(new XComment("\"token\": the error token."));
                runtimeerrors.AddFirst(new XComment("\"code\": the error code."));
            }
            resultelement.Add(runtimeerrors);
            if (verbose)
            {
                // The comment is added after the element is attached, because AddBeforeSelf needs
                // a parent.
                runtimeerrors.AddBeforeSelf(new XComment("The list of runtime errors."));
            }
        }

        /// <summary>
        /// This GUID is the standard IConnectionPoint interface identifier, which native callers
        /// use to query this object.
        /// </summary>
        [GuidAttribute("B196B286-BAB4-101A-B69C-00AA00341D07")]
        internal class NativeJobitemConnectionPoint : NativeInterface<JobItem>
        {
            /// <summary>
            /// Field order must match the native vtable slot order exactly, and the IDispatch
            /// setters are no-ops because IConnectionPoint has no IDispatch slots.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode, Pack = 8)]
            struct VTABLE : IVTable
            {
                public IntPtr pQueryInterface;
                public IntPtr pAddRef;
                public IntPtr pRelease;
                public IntPtr pGetConnectionInterface;
                public IntPtr pGetConnectionPointContainer;
                public IntPtr pAdvise;
                public IntPtr pUnadvise;
                public IntPtr pEnumConnections;
                public void SetQueryInterface(IntPtr ptr) { this.pQueryInterface = ptr; }
                public void SetAddRef(IntPtr ptr) { this.pAddRef = ptr; }
                public void SetRelease(IntPtr ptr) { this.pRelease = ptr; }
                public void SetGetTypeInfoCount(IntPtr ptr) { }
                public void SetGetTypeInfo(IntPtr ptr) { }
                public void SetGetIDsOfNames(IntPtr ptr) { }
                public void SetInvoke(IntPtr ptr) { }
            }

            internal class NativeJobitemEvents : VTable
            {
                public Native.DoneDelegate pDone;
                public Native.NewObjectDelegate pNewObject;
                public Native.ProgressDelegate pProgress;
                public Native.NeedResultDelegate pNeedResult;
                public Native.NeedParentDelegate pNeedParent;
                public Native.NeedDelegateDelegate pNeedDelegate;
                public Native.DecryptTextDelegate pDecryptText;
                public Native.NeedProfileDelegate pNeedProfile;

                public NativeJobitemEvents(IntPtr pInterface)
                {
                    // The sink's function pointers are read in the order of the IOCRJobItemEvents
                    // vtable. Reordering these lines would call the wrong native functions.
                    IntPtr ptr = Initialize(pInterface, true);
                    pDone = ReadFunction<Native.DoneDelegate>(ref ptr);
                    pNewObject = ReadFunction<Native.NewObjectDelegate>(ref ptr);
                    pProgress = ReadFunction<Native.ProgressDelegate>(ref ptr);
                    pNeedResult = ReadFunction<Native.NeedResultDelegate>(ref ptr);
                    pNeedParent = ReadFunction<Native.NeedParentDelegate>(ref ptr);
                    pNeedDelegate = ReadFunction<Native.NeedDelegateDelegate>(ref ptr);
                    pDecryptText = ReadFunction<Native.DecryptTextDelegate>(ref ptr);
                    pNeedProfile = ReadFunction<Native.NeedProfileDelegate>(ref ptr);
                }
            }

            Dictionary<IntPtr, NativeJobitemEvents> sinks;
            Dictionary<uint, IntPtr> cookies;
            /// <summary>
            /// The delegates are kept in fields so the garbage collector does not collect them
            /// while native code still holds their function pointers.
            /// </summary>
            Delegate delegateAdvise;
            Delegate delegateUnadvise;
            /// <summary>
            /// Cookies start at 1 and only increase, so 0 is never handed out and remains the value
            /// for a failed Advise.
            /// </summary>
            uint cookie = 1;

            [SecuritySafeCritical]
            public NativeJobitemConnectionPoint(JobItem jobitem)
                : base(jobitem)
            {
                this.sinks = new Dictionary<IntPtr, NativeJobitemEvents>();
                this.cookies = new Dictionary<uint, IntPtr>();
                VTABLE vtable = new VTABLE();
                vtable.pGetConnectionInterface = Native.pGetConnectionInterface;
                vtable.pGetConnectionPointContainer = Native.pGetConnectionPointContainer;
                this.delegateAdvise = new Native.AdviseDelegate(this.Advise);
                vtable.pAdvise = Marshal.GetFunctionPointerForDelegate(delegateAdvise);
                this.delegateUnadvise = new Native.UnadviseDelegate(this.Unadvise);
                vtable.pUnadvise = Marshal.GetFunctionPointerForDelegate(delegateUnadvise);
                vtable.pEnumConnections = Native.pEnumConnectionPoints;
                CreateInterface<VTABLE>(vtable);

                // Subscribing to the abstract and virtual events depends on the derived class
                // giving them working add accessors. Otherwise the native sinks never receive
                // calls.
                managedobject.NeedProfile += new NeedProfileDelegate(OnNeedProfile);
                managedobject.DecryptText += new DecryptTextDelegate(OnDecryptText);
                managedobject.NeedDelegate += new NeedDelegateDelegate(OnNeedDelegate);
                managedobject.NeedParent += new NeedParentDelegate(OnNeedParent);
                managedobject.NeedResult += new NeedResultDelegate(OnNeedResult);
                managedobject.Progress += new ProgressDelegate(OnProgress);
                managedobject.NewObject += new NewObjectDelegate(OnNewObject);
                managedobject.Done += new DoneDelegate(OnDone);
            }

            private void OnProgress()
            {
                // Sinks are enumerated with no lock, so an Advise or Unadvise during a callback
                // can throw InvalidOperationException from the enumerator.
                foreach (var kvp in sinks)
                {
                    kvp.Value.pProgress(kvp.Key);
                }
            }
            private void OnNewObject()
            {
                foreach (var kvp in sinks)
                {
                    kvp.Value.pNewObject(kvp.Key);
                }
            }
            private void OnNeedResult(string JobItemID, out string Result)
            {
                Result = null;
                foreach (var kvp in sinks)
                {
                    // Every sink is called, and each one overwrites Result, so the last sink in
                    // enumeration order provides the value. With no sinks the result stays null.
                    kvp.Value.pNeedResult(kvp.Key, JobItemID, out Result);
                }
            }
            private void OnNeedParent(string JobItemID, out string ParentJobItemID)
            {
                ParentJobItemID = null;
                foreach (var kvp in sinks)
                {
                    kvp.Value.pNeedParent(kvp.Key, JobItemID, out ParentJobItemID);
                }
            }
            private void OnNeedDelegate(string JobItemCLSID, out DelegateJobItem JobItem)
            {
                JobItem = null;
                foreach (var kvp in sinks)
                {
                    kvp.Value.pNeedDelegate(kvp.Key, JobItemCLSID, out JobItem);
                }
            }
            private void OnDone()
            {
                foreach (var kvp in sinks)
                {
                    kvp.Value.pDone(kvp.Key);
                }
            }
            private void OnDecryptText(string Text, out string Result)
            {
                Result = null;
                foreach (var kvp in sinks)
                {
                    kvp.Value.pDecryptText(kvp.Key, Text, out Result);
                }
            }
            private void OnNeedProfile(out string Profile)
            {
                Profile = null;
                foreach (var kvp in sinks)
                {
                    kvp.Value.pNeedProfile(kvp.Key, out Profile);
                }
            }

            /// <summary>
            /// NeedProfile is not unsubscribed here, so the job item keeps a reference to this
            /// connection point after release.
            /// </summary>
            public override void OnFinalRelease()
            {
                lock (this)
                {
                    managedobject.DecryptText -= OnDecryptText;
                    managedobject.Done -= OnDone;
                    managedobject.NeedDelegate -= OnNeedDelegate;
                    managedobject.NeedParent -= OnNeedParent;
                    managedobject.NeedResult -= OnNeedResult;
                    managedobject.NewObject -= OnNewObject;
                    managedobject.Progress -= OnProgress;
                    foreach (var kvp in sinks)
                    {
                        // Each sink was obtained by QueryInterface in Advise and so holds one
                        // reference, which is released here.
                        kvp.Value.pRelease(kvp.Key);
                    }
                    sinks.Clear();
                    cookies.Clear();
                }
                base.OnFinalRelease();
            }

            public override int QueryInterface([In] IntPtr ptr, [In, MarshalAs(UnmanagedType.LPStruct)] ref Guid guid, [Out] out IntPtr pvObject)
            {
                pvObject = IntPtr.Zero;
                if (guid == typeof(NativeInterface<JobItem>).GUID || guid == this.GetType().GUID)
                {
                    pvObject = this.Interface;
                    this.AddRef(IntPtr.Zero);
                    return 0;
                }
                // The HResult of NotImplementedException is E_NOTIMPL, and it is returned for any
                // interface not listed, including IUnknown queried directly.
                return new NotImplementedException().HResult;
            }

            private int Advise([In] IntPtr ptr, [In] IntPtr pUnkSink, [Out] out uint pdwCookie)
            {
                pdwCookie = 0;
                if (pUnkSink == IntPtr.Zero)
                {
                    return new NotImplementedException().HResult;
                }
                IntPtr sink = IntPtr.Zero;
                Guid guid = typeof(IOCRJobItemEvents).GUID;
                // The sink must support IOCRJobItemEvents. Its own HRESULT is passed back when it
                // does not.
                int hr = Native.QueryInterface(pUnkSink, ref guid, out sink);
                if (hr != 0) { return hr; }
                lock (this)
                {
                    // Advising the same sink twice throws ArgumentException from Dictionary.Add,
                    // because the key is the interface pointer. That exception also leaks the
                    // reference already taken by QueryInterface.
                    sinks.Add(sink, new NativeJobitemConnectionPoint.NativeJobitemEvents(sink));
                    pdwCookie = cookie;
                    cookies.Add(cookie++, sink);
                }
                return 0;
            }

            private int Unadvise([In] IntPtr ptr, [In] uint dwCookie)
            {
                lock (this)
                {
                    IntPtr sink;
                    // An unknown cookie is ignored and still reports success.
                    if (cookies.TryGetValue(dwCookie, out sink))
                    {
                        NativeJobitemConnectionPoint.NativeJobitemEvents jobitemevents;
                        if (sinks.TryGetValue(sink, out jobitemevents))
                        {
                            jobitemevents.pRelease(sink);
                            sinks.Remove(sink);
                        }
                        cookies.Remove(dwCookie);
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// This GUID is the standard IConnectionPointContainer interface identifier.
        /// </summary>
        [GuidAttribute("B196B284-BAB4-101A-B69C-00AA00341D07")]
        internal class NativeJobitemConnectionPointContainer : NativeInterface<JobItem>
        {
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 8)]
            struct VTABLE : IVTable
            {
                public IntPtr pQueryInterface;
                public IntPtr pAddRef;
                public IntPtr pRelease;
                public IntPtr pEnumConnectionPoints;
                public IntPtr pFindConnectionPoint;
                public void SetQueryInterface(IntPtr ptr) { this.pQueryInterface = ptr; }
                public void SetAddRef(IntPtr ptr) { this.pAddRef = ptr; }
                public void SetRelease(IntPtr ptr) { this.pRelease = ptr; }
                public void SetGetTypeInfoCount(IntPtr ptr) { }
                public void SetGetTypeInfo(IntPtr ptr) { }
                public void SetGetIDsOfNames(IntPtr ptr) { }
                public void SetInvoke(IntPtr ptr) { }
            }

            private NativeJobitemConnectionPoint connectionpoint;
            Delegate delegateFindConnectionPoint;

            public override void OnFinalRelease()
            {
                if (connectionpoint != null)
                {
                    // Drops the reference held since the point was created in FindConnectionPoint.
                    // This balances the caller-facing AddRef made there.
                    connectionpoint.Release(IntPtr.Zero);
                    connectionpoint = null;
                }
                base.OnFinalRelease();
            }

            public override int QueryInterface([In] IntPtr ptr, [In, MarshalAs(UnmanagedType.LPStruct)] ref Guid guid, [Out] out IntPtr pvObject)
            {
                pvObject = IntPtr.Zero;
                if (guid == typeof(NativeInterface<JobItem>).GUID || guid == this.GetType().GUID)
                {
                    pvObject = this.Interface;
                    this.AddRef(IntPtr.Zero);
                    return 0;
                }
                return new NotImplementedException().HResult;
            }

            private int FindConnectionPoint([In] IntPtr ptr, [In] ref Guid riid, [Out] out IntPtr ppCP)
            {
                ppCP = IntPtr.Zero;
                if (riid == typeof(IOCRJobItemEvents).GUID)
                {
                    // The connection point is created lazily and shared, so every caller gets the
                    // same event sink list.
                    if (connectionpoint == null)
                    {
                        connectionpoint = new NativeJobitemConnectionPoint(managedobject);
                    }
                    ppCP = connectionpoint.Interface;
                    connectionpoint.AddRef(IntPtr.Zero);
                    return 0;
                }
                return new NotImplementedException().HResult;
            }

            [SecuritySafeCritical]
            public NativeJobitemConnectionPointContainer(JobItem jobitem)
                : base(jobitem)
            {
                VTABLE vtable = new VTABLE();
                vtable.pEnumConnectionPoints = Native.pEnumConnectionPoints;
                this.delegateFindConnectionPoint = new Native.FindConnectionPointDelegate(FindConnectionPoint);
                vtable.pFindConnectionPoint = Marshal.GetFunctionPointerForDelegate(delegateFindConnectionPoint);
                CreateInterface<VTABLE>(vtable);
            }
        }

        internal class NativeJobitem : NativeInterface<JobItem>
        {
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 8)]
            struct VTABLE : IVTable
            {
                public IntPtr pQueryInterface;
                public IntPtr pAddRef;
                public IntPtr pRelease;
                /// <summary>
                /// The IDispatch slots come before the job item methods because IOCRJobItem is a
                /// dual interface. Slot order from pSetXML on must match the native interface
                /// declaration.
                /// </summary>
                public IntPtr pGetTypeInfoCount;
                public IntPtr pGetTypeInfo;
                public IntPtr pGetIDsOfNames;
                public IntPtr pInvoke;
                public IntPtr pSetXML;
                public IntPtr pGetResult;
                public IntPtr pDocument;
                public IntPtr pRun;
                public IntPtr pPing;
                public IntPtr pCleanUp;
                public void SetQueryInterface(IntPtr ptr) { this.pQueryInterface = ptr; }
                public void SetAddRef(IntPtr ptr) { this.pAddRef = ptr; }
                public void SetRelease(IntPtr ptr) { this.pRelease = ptr; }
                public void SetGetTypeInfoCount(IntPtr ptr) { this.pGetTypeInfoCount = ptr; }
                public void SetGetTypeInfo(IntPtr ptr) { this.pGetTypeInfo = ptr; }
                public void SetGetIDsOfNames(IntPtr ptr) { this.pGetIDsOfNames = ptr; }
                public void SetInvoke(IntPtr ptr) { this.pInvoke = ptr; }
            }

            NativeJobitemConnectionPointContainer container;

            Delegate delegateSetXML;
            Delegate delegateGetResult;
            Delegate delegateDocument;
            Delegate delegateRun;
            Delegate delegatePing;
            Delegate delegateCleanUp;

            /// <summary>
            /// Clean up. Called when the last reference to the native interface is released.
            /// </summary>
            public override void OnFinalRelease()
            {
                if (container != null)
                {
                    container.Release(IntPtr.Zero);
                    container = null;
                }
                base.OnFinalRelease();
            }

            /// <summary>
            /// Query a specified interface. 
            /// </summary>
            /// <param name="ptr"></param>
            /// <param name="guid"></param>
            /// <param name="pvObject"></param>
            /// <returns>0 if IOCRJobItem or the connection point container is queried, an error HRESULT otherwise.</returns>
            public override int QueryInterface([In] IntPtr ptr, [In, MarshalAs(UnmanagedType.LPStruct)] ref Guid guid, [Out] out IntPtr pvObject)
            {
                pvObject = IntPtr.Zero;
                if (guid == typeof(NativeInterface<JobItem>).GUID || guid == typeof(IOCRJobItem).GUID)
                {
                    pvObject = this.Interface;
                    this.AddRef(IntPtr.Zero);
                    return 0;
                }
                // Querying for the container's GUID returns a separate COM object, so
                // QueryInterface identity across these objects does not follow COM rules.
                if (guid == typeof(NativeJobitemConnectionPointContainer).GUID)
                {
                    if (container == null)
                    {
                        container = new NativeJobitemConnectionPointContainer(managedobject);
                    }
                    pvObject = container.Interface;
                    container.AddRef(IntPtr.Zero);
                    return 0;
                }
                return new NotImplementedException().HResult;
            }

            /// <summary>
            /// Implementing Unmanaged code to set the XML parameters for the job item.
            /// The known parameters are set in XPath format.
            /// For example, singlepage/inputimage/file[@type="MJ_OT_FILE"]/@value -- Image input file name for single page jobs.
            /// </summary>
            /// <param name="XMLNode">A forward-only XML reader containing a<parameters> XML element for the job item.</param>
            /// <returns>Normal HRESULT.</returns>
            private int SetXML([In] IntPtr ptr, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.XElementMarshaler")] XElement XMLNode)
            {
                managedobject.SetXML(XMLNode);
                return 0;
            }


            /// <summary>
            /// Get the result of the job item execution.
            /// The response contains runtime error message and HRESULTs, and a XML formatted response file.
            /// </summary>
            /// <param name="Error">Runtime error during the execution of the job item.</param>
            /// <param name="HRESULTs">One dimensional array of HRESULTs of length Error.</param>
            /// <param name="Errors">Two dimensional Descriptions[3][Error], elements are as follows: 
            /// Descriptions[0][i]: description of error #i; Descriptions[1][i]: operation of error #i; Descriptions[2][i]: parameter info of error #i.
            /// </param>
            /// <param name="ResponseFile">XML response</param>
            /// <returns>Normal HRESULT.</returns>
            private int GetResult([In] IntPtr ptr, 
                [Out] out int Error, 
                [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeSafeArrayMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]
                [Out] out int[] HRESULTs, 
                [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeSafeArrayMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")]
                [Out] out string[,] Errors, 
                [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.NativeMarshalers.NativeBstrMarshaler, DormeTra.RendaVan.NativeMarshalers, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] 
                [Out] out string ResponseFile)
            {
                managedobject.GetResult(out Error, out HRESULTs, out Errors, out ResponseFile);
                return 0;
            }

            /// <summary>
            /// Get the document object currently used by the job item.
            /// </summary>
            /// <param name="document">The document that will be provided to the job item to perform operations.</param>
            /// <returns>Normal HRESULT.</returns>
            private int Document([In] IntPtr ptr, 
                [Out] [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.DocumentMarshaler, DormeTra.RendaVan.Marshaler, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out Document document)
            {
                document = managedobject.Document;
                return 0;
            }


            /// <summary>
            /// Run the job item
            /// </summary>
            /// <param name="Engine">An utility engine to be used to get parameter values in unmanaged jobitem.</param>
            /// <param name="Document">A document for the job item to process.</param>
            /// <returns>Normal HRESULT.</returns>
            private int Run([In] IntPtr ptr, [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.EngineMarshaler, DormeTra.RendaVan.Marshaler, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] Engine Engine,
                [In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DormeTra.RendaVan.DocumentMarshaler, DormeTra.RendaVan.Marshaler, Version=2025.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] Document Document)
            {
                managedobject.Run(Engine, Document);
                return 0;
            }

            /// <summary>
            /// Ping the job item implementation to get more time.
            /// </summary>
            /// <param name="KickIdle">Whether the Ping function should be given more processing time. True if 
            /// Ping function should be given more processing time, and FALSE otherwise.</param>
            /// <param name="TimeOutMilSec">Time out value</param>
            /// <returns>Normal HRESULT.</returns>
            private int Ping([In] IntPtr ptr, [In] short KickIdle, [In] int TimeOutMilSec)
            {
                // A VARIANT_BOOL is true only at -1, so any other nonzero value is read as false
                // here.
                managedobject.Ping(KickIdle == -1, TimeOutMilSec);
                return 0;
            }

            /// <summary>
            /// Clean up after the job item execution and cleans the allocated memory for the job item.
            /// </summary>
            /// <returns>Normal HRESULT.</returns>
            private int CleanUp([In] IntPtr ptr)
            {
                managedobject.CleanUp();
                return 0;
            }

            /// <summary>
            /// Each delegate is kept in a field for as long as its vtable pointer may be called
            /// from native code.
            /// </summary>
            [SecuritySafeCritical]
            public NativeJobitem(JobItem jobitem)
                : base(jobitem)
            {
                VTABLE vtable = new VTABLE();
                this.delegateSetXML = new Native.SetXMLDelegate(SetXML);
                vtable.pSetXML = Marshal.GetFunctionPointerForDelegate(delegateSetXML);
                this.delegateGetResult = new Native.GetResultDelegate(GetResult);
                vtable.pGetResult = Marshal.GetFunctionPointerForDelegate(delegateGetResult);
                this.delegateDocument = new Native.DocumentDelegate(this.Document);
                vtable.pDocument = Marshal.GetFunctionPointerForDelegate(delegateDocument);
                this.delegateRun = new Native.RunDelegate(Run);
                vtable.pRun = Marshal.GetFunctionPointerForDelegate(delegateRun);
                this.delegatePing = new Native.PingDelegate(Ping);
                vtable.pPing = Marshal.GetFunctionPointerForDelegate(delegatePing);
                this.delegateCleanUp = new Native.CleanUpDelegate(CleanUp);
                vtable.pCleanUp = Marshal.GetFunctionPointerForDelegate(delegateCleanUp);

                CreateInterface<VTABLE>(vtable);

            }
        }

        [SecuritySafeCritical]
        public delegate void DoneDelegate();

        [SecuritySafeCritical]
        public delegate void NeedDelegateDelegate(string JobItemCLSID, out DelegateJobItem JobItem);

        [SecuritySafeCritical]
        public delegate void NeedParentDelegate(string JobItemID, out string ParentJobItemID);

        [SecuritySafeCritical]
        public delegate void NeedResultDelegate(string JobItemID, out string Result);

        [SecuritySafeCritical]
        public delegate void NewObjectDelegate();

        [SecuritySafeCritical]
        public delegate void ProgressDelegate();
    }
}
