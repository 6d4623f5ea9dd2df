/*
 * Looks up localized strings and objects in a resource set named after this namespace plus
 * ".Resources", in this assembly, through one SR instance created on first use. The three
 * attribute classes take a resource id as their text and replace it with the string that SR looks
 * up for that id. Display name and description do the lookup on the first read of their value, and
 * category does it through the base class's localization hook.
 */
using static Obnevio.BatchProcessor.BPManager;
using System;
using System.Text;
using System.Resources;
using System.Security;
using System.ComponentModel;

namespace Obnevio.BatchProcessor.Scanning.Output
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.ObjectDisposedException")]
    internal sealed class SR
    {
        internal const string ApplicationName = "Obnevio Scanning 8.2";
        internal const string Document = "Document";
        internal const string Folder = "Folder";

        private static SR instance;

        private ResourceManager resources;
        /// <summary>
        /// For this namespace the base name is "Obnevio.BatchProcessor.Scanning.Output.Resources",
        /// which the resource manager in the constructor resolves against this assembly.
        /// </summary>
        private string resourceClass = typeof(SR).Namespace + ".Resources";

        private SR()
        {
            resources = new ResourceManager(resourceClass, this.GetType().Assembly);
        }

        private static SR Instance
        {
            get
            {
                // The first access builds the instance and its resource manager, and later calls
                // reuse both.
                if (instance == null)
                {
                    instance = new SR();
                }

                return instance;
            }
        }

        public static ResourceManager Resources
        {
            get
            {
                return Instance.resources;
            }
        }

        public static Object GetObject(string name)
        {
            if (Instance == null)
            {
                return null;
            }

            return Instance.resources.GetObject(name);
        }

        public static string GetString(string name)
        {
            if (Instance == null)
            {
                return null;
            }

            return Instance.resources.GetString(name);
        }

    }

    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRDisplayNameAttribute : DisplayNameAttribute
    {
        private bool replaced;
        public SRDisplayNameAttribute(string stringId)
            : base(stringId)
        {
        }

        public override string DisplayName
        {
            get
            {
                // The first read treats the stored text as a resource id and overwrites it with
                // the looked-up string. The flag keeps later reads from looking up the already
                // localized text again.
                if (!replaced)
                {
                    this.DisplayNameValue = SR.GetString(base.DisplayName);
                    replaced = true;
                }
                return base.DisplayName;
            }
        }
    }


    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRDescriptionAttribute : DescriptionAttribute
    {
        private bool replaced;
        public SRDescriptionAttribute(string stringId)
            : base(stringId)
        {
        }

        public override string Description
        {
            get
            {
                // This uses the same one-time swap as the display name, but for the description
                // text.
                if (!replaced)
                {
                    this.DescriptionValue = SR.GetString(base.Description);
                    replaced = true;
                }
                return base.Description;
            }
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRCategoryAttribute : CategoryAttribute
    {
        public SRCategoryAttribute(string stringId)
            : base(stringId)
        {
        }

        /// <summary>
        /// CategoryAttribute calls this with the id passed to the constructor, and a null result
        /// leaves that id as the category.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return SR.GetString(value);
        }
    }
}
