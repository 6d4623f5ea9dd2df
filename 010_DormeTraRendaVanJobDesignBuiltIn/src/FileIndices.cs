/*
 * A source file and a list of its page indices, edited in a property grid: the file is picked with
 * the file name editor, and the pages are edited as a list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// Pages of one source file: the file and the indices of its pages.
	/// </summary>
	[DisplayName("File")]
	public class FileIndices : ICloneable
	{
		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public string File { get; set; }

		public List<Index> Pages { get; set; }

		public FileIndices()
		{
			Pages = new List<Index>();
		}

		public object Clone()
		{
			// Deep copy: each page is cloned and null entries stay null, so editing the clone's
			// pages leaves this object's pages untouched.
			FileIndices clone = new FileIndices { File = File };
			foreach (Index page in Pages)
				clone.Pages.Add(page == null ? null : (Index)page.Clone());
			return clone;
		}

		public override string ToString()
		{
			// A null or empty file shows the type name in developer mode and a prompt otherwise.
			return !String.IsNullOrEmpty(File) ? File : Personalization.DeveloperMode ? GetType().Name : "Select a file!";
		}
	}
}
