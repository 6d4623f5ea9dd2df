namespace Obnevio.BatchProcessor {
    using System;
    using System.Diagnostics;
    using System.Resources;
    using System.ComponentModel;
    

    // SR is a helper class to wrap up accessing resource strings.  This code was copied
    // from System.Data / System.Design and is used by most of the System.Data.* assemblies.
    internal sealed class SR {

        private static SR instance = null;
        private ResourceManager resources;

        private SR() {
            resources = new System.Resources.ResourceManager(resourceClass, this.GetType().Assembly);
        }

        private static SR Instance {
            get {
                if(instance == null) {
                    instance = new SR();
                }
                return instance;
            }
        }

        /// <summary>
        /// Every caller shares this one manager, so culture fallback and caching behave the same
        /// for all of them.
        /// </summary>
        public static System.Resources.ResourceManager Resources {
            get {
                return Instance.resources;
            }
        }

        public static object GetObject(string name) {
            // This instance method was copied from System.Design to fix a bug where you
            // cannot load strings if the class is not fully initialized.
            if (Instance == null) {
                Debug.Fail("SR.GetObject called too early, Instance is null.");
                return null;
            }
            else {
                // No culture is passed, so the lookup follows the calling thread's
                // CurrentUICulture, not Resources.Culture.
                return Instance.resources.GetObject(name);
            }
        }        

        public static string GetString(string name) {
            if (Instance == null) {
                return null;
            }
            else {
                // Uses the thread's CurrentUICulture, and returns null when the name has no entry.
                return Instance.resources.GetString(name);
            }
        }

		
        /// <summary>
        /// These ids are matched by exact text, so renaming a value breaks anything that compares
        /// against it.
        /// </summary>
        internal const string ActionCreateDocument = "Action.CreateDocument";
        internal const string ActionSplitDocument = "Action.SplitDocument";
        internal const string ActionMoveToNewFolder = "Action.MoveToNewFolder";
        internal const string Zoom = "Image.Zoom";
        /// <summary>
        /// Unlike Zoom, this id ends with a dot, so it reads as a prefix. Keep the two distinct.
        /// </summary>
        internal const string ZoomSpec = "Image.Zoom.";
        internal const string ZoomOut = "Image.ZoomOut";
        internal const string ZoomIn = "Image.ZoomIn";
        internal const string ZoomFitWidth = "Image.ZoomFitWidth";
        internal const string ZoomFitHeight = "Image.ZoomFitHeight";
        internal const string ZoomFitWindow = "Image.ZoomFitWindow";
        internal const string Rotate270 = "Image.Rotate270";
        internal const string Rotate180 = "Image.Rotate180";
        internal const string Rotate90 = "Image.Rotate90";
        internal const string PointerTool = "Image.PointerTool";
        internal const string PanTool = "Image.PanTool";
        internal const string FirstPage = "Navigate.FirstPage";
        internal const string LastPage = "Navigate.LastPage";
        internal const string NextPage = "Nagivate.NextPage";
        internal const string PrevPage = "Navigate.PreviousPage";
        internal const string NextDocument = "Navigate.NextDocument";
        internal const string PrevDocument = "Navigate.PrevDocument";
        internal const string NextError = "Navigate.NextError";
        internal const string PrevError = "Navigate.PrevError";
        internal const string GotoPage = "Navigate.GotoPage";
        internal const string ViewChoice = "View.Choice";
        internal const string ViewImage = "View.Image";
        internal const string ViewText = "View.Text";
        internal const string ViewImageBeforeText = "View.ImageBeforeText";
        internal const string ViewImageAfterText = "View.ImageAfterText";
        internal const string ViewImageAboveText = "View.ImageAboveText";
        internal const string ViewImageBelowText = "View.ImageBelowText";
        internal const string EditDeletePage = "Edit.DeletePage";
        internal const string LowerToolbarId = "LowerToolbar";
        internal const string UpperToolbarId = "UpperToolbar";
        internal const string DisplayControlKey = "DisplayControl";
        internal const string ImageControlKey = "ImageControl";

        /// <summary>
        /// Field initializers run before the constructor body, so this is already set when SR()
        /// builds its ResourceManager. It yields "Obnevio.BatchProcessor.Resources", the same base
        /// name the Resources class uses, so both read the same resource file.
        /// </summary>
        private string resourceClass = typeof(SR).Namespace + ".Resources";
    }

    /// <internalonly/>
    /// <devdoc>
    ///    <para>This attribute is used to specifiy which string.resources of the SR class
    ///       corresponds to the DisplayNameValue</para>
    /// </devdoc>

    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRDisplayNameAttribute : DisplayNameAttribute {
        private bool replaced;
            
        /// <devdoc>
        ///    <para>Initializes a new instance of the <see cref='System.ComponentModel.DefaultValueAttribute'/> class.</para>
        /// </devdoc>        
        public SRDisplayNameAttribute(string stringId) : base(stringId) {                        
        }                 
            
        /// <devdoc>
        ///     Retrieves the DisplayNameValue parameter.  This override replaces the value in
        ///     the base with the text correspondnig to the resource id.
        /// </devdoc>        
        public override string DisplayName {
            get {
                // The lookup runs only once. After it, DisplayNameValue holds the localized text
                // and base.DisplayName returns that. Without the flag, a second read would use the
                // already localized text as a key. A missing key stores null, and the null is
                // kept.
                if (!replaced) {                                                          
                    DisplayNameValue = SR.GetString(base.DisplayName);
                    replaced=true;      
                }                
                return base.DisplayName;
            }
        }    
    }  
    
    /// <internalonly/>
    /// <devdoc>
    ///    <para>This attribute is used to specifiy which string.resources of the SR class
    ///       corresponds to the DescriptionValue</para>
    /// </devdoc>

    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRDescriptionAttribute : DescriptionAttribute {
            private bool replaced;
            
            public SRDescriptionAttribute(string stringId) : base(stringId) {                        
            }                 
            
            public override string Description {
                get {                                
                    // Same one-time swap as SRDisplayNameAttribute. The resource id is replaced by
                    // its localized text on first read, and a missing key leaves the description
                    // null.
                    if (!replaced) {                                                          
                        DescriptionValue = SR.GetString(base.Description);
                        replaced=true;      
                    }
                    
                    return base.Description;
                }
            }    
    }
	
    /// <internalonly/>
    /// <devdoc>
    ///    <para>This attribute is used to specifiy which string.resources of the SR class
    ///       corresponds to the CategoryValue</para>
    /// </devdoc>

    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRCategoryAttribute : CategoryAttribute {
            public SRCategoryAttribute(string stringId) : base(stringId) {                        
            }                 

            /// <summary>
            /// CategoryAttribute calls this once, on the first Category read, and caches the
            /// result. If this returns null, the category falls back to the raw id.
            /// </summary>
            protected override string GetLocalizedString(string value) {
                return SR.GetString(value);
            }
    }		
}
