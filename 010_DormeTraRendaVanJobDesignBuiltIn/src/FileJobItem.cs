/*
 * Value types for designer properties that point at a file: FileName holds only a path, and
 * FilePages holds a path plus a list of page indexes. Both edit the path through FileNameEditor.
 * Clone builds a new instance with the same name. Both show either the path or a placeholder that
 * depends on developer mode.
 */
using System;
using System.ComponentModel;
using System.Activities;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows;
using System.Activities.Presentation.PropertyEditing;

using DormeTra.RendaVan.JobDesign.BuiltIn.CSDK;
using System.Activities.Debugger.Symbol;
using System.Activities.Hosting;
using System.IO;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    // NOTE: Methods of current design time code is executed in workflow host context when debugging!
    [DisplayName("File")]
    public class FileName : ICloneable
    {
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        public string Name { get; set; }

        public FileName()
        {
        }

        public object Clone()
        {
            // A null or empty name is left unset, so the clone's Name is null in both cases.
            FileName f = new FileName();
            if(!String.IsNullOrEmpty(this.Name))
                f.Name = (string)this.Name.Clone();
            
            return f;
        }

        public override string ToString()
        {
            if (!String.IsNullOrEmpty(this.Name))
                return this.Name;

            // Developers see the class name; other users see a prompt to choose a file.
            return Personalization.DeveloperMode ? GetType().Name : "Select a file!";
        }
    }

    [DisplayName("File")]
    public class FilePages : ICloneable
    {
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        public string Name { get; set; }

        [DisplayName("Page index")]
        public ClonableList<int> Pages { get; set; }

        public FilePages()
        {
            // New instances start with an empty list; Clone still checks for null because the
            // setter accepts null.
            Pages = new ClonableList<int>();
        }

        public object Clone()
        {
            FilePages f = new FilePages();
            if (!String.IsNullOrEmpty(this.Name))
                f.Name = (string)this.Name.Clone();
            // A null source list leaves the clone with the empty list from its constructor, not
            // null.
            if(this.Pages != null)
                f.Pages = new ClonableList<int>(this.Pages);
            return f;
        }

        public override string ToString()
        {
            if (!String.IsNullOrEmpty(this.Name))
                return this.Name;

            return Personalization.DeveloperMode ? GetType().Name : "Select a file!";
        }
    }
}
