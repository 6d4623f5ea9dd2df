using System;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.ComponentModel;

namespace Obnevio.BatchProcessor.Scanning
{
    /// <summary>
    /// Specifies the user interface settings for scanning.  Each setting has a corresponding
    /// entry in the Client (ie. .config file) or from the Server attributes (user or a group).
    /// </summary>
    [Flags]
	enum ScanningUISettings:long
    {
        /// <summary>
        /// No options are selected.
        /// </summary>
        None = 0,

        /// <summary>
        /// Flag to Store Immediately after each Scan.
        /// </summary>
        StoreImmediately = 1,

        /// <summary>
        /// Flag to Make a unique name for stored documents.
        /// </summary>
        UniqueName = 2,

        /// <summary>
        /// Flag to Show Process Output after each Scan
        /// </summary>
        AutoShowOutput = 4,

        /// <summary>
        /// Flag to Show Revision Details after each Scan
        /// </summary>
        AutoShowRevision = 8,

        /// <summary>
        /// Flag to use Count and Increment
        /// </summary>
        CountIncrementScan = 16,

        /// <summary>
        /// Flag to Remember The Count token Values
        /// </summary>
		PersistCountToken = 32,

        /// <summary>
        /// Flag to automatically select the properties
        /// </summary>
        AutoSelectProperties = 64,

		/// <summary>
		/// Fade out the document properties/options/fields while scanning
		/// </summary>
		FadeProperties = 128,

		///<summary>
		///Flag to Show Warning about Process Output
		/// </summary>
		AutoShowOutputWarning = 256,
		
		///<summary>
		///Select document item in the browse folder pane after scanning
		/// </summary>
		SelectDocumentTreeItem = 512,

		///<summary>
		///Show template designer the first time user scans into a document
		/// </summary>
		AutoShowTemplateOnLoad = 1024,

		///<summary>
		///Reserved for future use
		/// </summary>
		Reserved3 = 0x00000800,
		///<summary>
		///Enable fast navigation through the UI (so that there are no glitches while switching between images)
		/// </summary>
		FastNavigation = 0x00001000,
		///<summary>
		///Show label for scanning buttons
		/// </summary>
		AutoShowText = 0x00002000,
		///<summary>
		///Shows large icons for the scan toolbar
		/// </summary>
		LargeIcons = 0x00004000,
		///<summary>
		///Shows text for the scan toolbar
		/// </summary>
		ShowToolbarText = 0x00008000,

		///<summary>
		/// Prompt upon document/file deletion
		///</summary>
		PromptDeletion = 0x00010000,
		///<summary>
		/// Show a prompt for scanner setup when scan button is clicked.
		///</summary>
		PromptShowScannerSetup = 0x00020000,
		///<summary>
		/// Show a prompt when stop scan button is pressed.
		///</summary>
		PromptStopScan = 0x00040000,
		///<summary>
		/// Show a prompt to store the currnet or selected documents.
		///</summary>
		PromptStoreDocuments = 0x00080000,
		///<summary>
		/// Show a prompt before starting a new document
		///</summary>
		PromptCreateNewDocument = 0x00100000,
		///<summary>
		/// Reserved
		///</summary>
		ReservedPrompt2 = 0x00200000,
		///<summary>
		/// Reserved
		///</summary>
		ReservedPrompt3 = 0x00400000,
		///<summary>
		/// Reserved
		///</summary>
		ReservedPrompt4 = 0x00800000,

		///<summary>
		///Select the document name after scanning
		/// </summary>
		SelectDocumentName = 0x01000000,

		///<summary>
		///Show the Edit Fields tab is not there already.
		/// </summary>
		ShowFieldsTab = 0x02000000,

		///<summary>
		///Display images while processes are running
		/// </summary>
		DisplayWhileProcessing = 0x04000000,

		///<summary>
		///Just select the All Docs Folder or the Volume Folder
		/// </summary>
		SelectOnFirstScan = 0x08000000,

		///<summary>
		///Show the intial wizard on startup
		/// </summary>
		ShowInitialWizard = 0x10000000,

		///<summary>
		///Show the wizard every time
		/// </summary>
		ShowWizardAlways = 0x20000000,

		///<summary>
		///Automaticaly test all processes after setting the
		///scanning UI settings
		/// </summary>
		AutoTestProcesses = 0x40000000,
        
		///<summary>
		///Determines if scanning should display web help from the help commander.
		///</summary>
		PingWebHelp = 0x800000000,

        /// <summary>
        /// The default prompts to use.
        /// </summary>
        PromptsDefault = PromptDeletion | PromptShowScannerSetup | PromptStopScan | PromptStoreDocuments | PromptCreateNewDocument,

        /// <summary>
        /// The default settings to use.
        /// </summary>
        Default =   AutoShowOutput |           
					AutoShowRevision |         
					CountIncrementScan |
					PersistCountToken |
					AutoSelectProperties |
					AutoShowOutputWarning |
					LargeIcons |
					PromptsDefault |
					SelectDocumentName |
					ShowFieldsTab |
					ShowInitialWizard |
					AutoTestProcesses |
					PingWebHelp,  
	}
}
