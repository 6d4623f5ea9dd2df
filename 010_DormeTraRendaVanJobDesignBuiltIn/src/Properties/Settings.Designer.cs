namespace DormeTra.RendaVan.JobDesign.BuiltIn.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Auto create all sub-setting objects.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoCreate {
            get {
                return ((bool)(this["AutoCreate"]));
            }
        }
        
        /// <summary>
        /// Display settings that are currently hidden by themselves
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool HiddenSettings {
            get {
                return ((bool)(this["HiddenSettings"]));
            }
        }
        
        /// <summary>
        /// The editor of C# scripts (a program started with the script file).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string CSEditor {
            get {
                return ((string)(this["CSEditor"]));
            }
            set {
                this["CSEditor"] = value;
            }
        }
        
        /// <summary>
        /// The editor of XML texts (a program started with the XML file).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string XMLEditor {
            get {
                return ((string)(this["XMLEditor"]));
            }
            set {
                this["XMLEditor"] = value;
            }
        }
        
        /// <summary>
        /// The licence file the local job service is given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string LicenseFile {
            get {
                return ((string)(this["LicenseFile"]));
            }
            set {
                this["LicenseFile"] = value;
            }
        }
        
        /// <summary>
        /// The licence key the local job service is given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string LicenseKey {
            get {
                return ((string)(this["LicenseKey"]));
            }
            set {
                this["LicenseKey"] = value;
            }
        }
        
        /// <summary>
        /// End point of the remote OCR server (v2).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"http://localhost/")]
        public string OPSEndPoint {
            get {
                return ((string)(this["OPSEndPoint"]));
            }
            set {
                this["OPSEndPoint"] = value;
            }
        }
        
        /// <summary>
        /// User name at the remote OCR server (v2).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string OPSUserName {
            get {
                return ((string)(this["OPSUserName"]));
            }
            set {
                this["OPSUserName"] = value;
            }
        }
        
        /// <summary>
        /// Password at the remote OCR server (v2), encrypted.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string OPSPassword {
            get {
                return ((string)(this["OPSPassword"]));
            }
            set {
                this["OPSPassword"] = value;
            }
        }
        
        /// <summary>
        /// Domain of the user at the remote OCR server (v2).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string OPSDomain {
            get {
                return ((string)(this["OPSDomain"]));
            }
            set {
                this["OPSDomain"] = value;
            }
        }
        
        /// <summary>
        /// End point of the remote OCR server (v3).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"http://localhost/")]
        public string OPSV3EndPoint {
            get {
                return ((string)(this["OPSV3EndPoint"]));
            }
            set {
                this["OPSV3EndPoint"] = value;
            }
        }
        
        /// <summary>
        /// User name at the remote OCR server (v3).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string OPSV3UserName {
            get {
                return ((string)(this["OPSV3UserName"]));
            }
            set {
                this["OPSV3UserName"] = value;
            }
        }
        
        /// <summary>
        /// Password at the remote OCR server (v3), encrypted.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string OPSV3Password {
            get {
                return ((string)(this["OPSV3Password"]));
            }
            set {
                this["OPSV3Password"] = value;
            }
        }
        
        /// <summary>
        /// Domain of the user at the remote OCR server (v3).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string OPSV3Domain {
            get {
                return ((string)(this["OPSV3Domain"]));
            }
            set {
                this["OPSV3Domain"] = value;
            }
        }
        
        /// <summary>
        /// Shared access key, encrypted.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string SBSharedAccessKey {
            get {
                return ((string)(this["SBSharedAccessKey"]));
            }
            set {
                this["SBSharedAccessKey"] = value;
            }
        }
        
        /// <summary>
        /// The converters offered for export, by name (the default lists none).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?><ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" />")]
        public global::System.Collections.Specialized.StringCollection Converters {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["Converters"]));
            }
            set {
                this["Converters"] = value;
            }
        }
        
        /// <summary>
        /// Build the runtime assemblies of the engine's settings, converters and workflow parameters anew at the next start.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool CreateRuntime {
            get {
                return ((bool)(this["CreateRuntime"]));
            }
            set {
                this["CreateRuntime"] = value;
            }
        }
        
        /// <summary>
        /// Validate the certificates of the remote OCR servers.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool SSLValidation {
            get {
                return ((bool)(this["SSLValidation"]));
            }
            set {
                this["SSLValidation"] = value;
            }
        }
        
        /// <summary>
        /// Comment the generated job XML.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool VerboseXMLInput {
            get {
                return ((bool)(this["VerboseXMLInput"]));
            }
            set {
                this["VerboseXMLInput"] = value;
            }
        }
        
        /// <summary>
        /// Ask for commented response XML.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool VerboseXMLOutput {
            get {
                return ((bool)(this["VerboseXMLOutput"]));
            }
            set {
                this["VerboseXMLOutput"] = value;
            }
        }
        
        /// <summary>
        /// Who executes the jobs.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"LocalOCRServerOrService")]
        public global::DormeTra.RendaVan.JobDesign.BuiltIn.JOBLAUNCHER JobLauncher {
            get {
                return ((global::DormeTra.RendaVan.JobDesign.BuiltIn.JOBLAUNCHER)(this["JobLauncher"]));
            }
            set {
                this["JobLauncher"] = value;
            }
        }
    }
}
