using System;
using Obnevio.BatchProcessor.Runtime;
using System.Drawing;

namespace Obnevio.BatchProcessor.Scanning.StandardMode
{
	/// <summary>
	/// Class to retrieve application (not session) information like path names.
	/// </summary>
	public class StandardApplicationInfo : BPApplicationInformation
	{
		/// <summary>
		/// Get the name of the application.
		/// </summary>
		public override string ApplicationName
		{
			get { return "Obnevio Scanning"; }
		}

		/// <summary>
		/// Get path where settings are stored.
		/// </summary>
		public override string SettingsPath
		{
			// Trailing backslash is expected by callers that append file names.
			get { return System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Obnevio\Scanning\"; }
		}

		/// <summary>
		/// Get path where settings XML is stored.
		/// </summary>
		public override string SettingsFilePath
		{
			// One file per UI culture, for example "StandardSettings.en-US.xml".
			get { return System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Obnevio\Scanning\" + string.Format("StandardSettings.{0}.xml", System.Globalization.CultureInfo.CurrentUICulture.Name); }
		}

		/// <summary>
		/// Get path where layout XML is stored.
		/// </summary>
		public override string LayoutPath
		{
			get
			{
				string layoutFilePath;
				// Culture tag is inserted before the extension: "Layout.xml" becomes
				// "Layout.en-US.xml".
				string currentUICulture = System.Globalization.CultureInfo.CurrentUICulture.IetfLanguageTag;
				string fileName = "Layout.xml";
				fileName = System.IO.Path.GetFileNameWithoutExtension(fileName) + "." + currentUICulture + System.IO.Path.GetExtension(fileName);
				layoutFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Obnevio\Scanning\" + fileName;
				return layoutFilePath;
			}
		}

		/// <summary>
		/// Get path where the document store is stored.
		/// </summary>
		public override string DocumentStorePath
		{
			// Kept under the settings folder, which OnCreateMainForm creates; this subfolder is
			// not created there.
			get { return System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Obnevio\Scanning\Documents\"; }
		}

		/// <summary>
		/// Get the application icon.
		/// </summary>
		public override Icon ApplicationIcon
		{
			get
			{
				return Resources.Scanning;
			}
		}
	}
}
