using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Obnevio.BatchProcessor.ComponentModel.Design;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Repository actions of a document class, through its connection factory.
    /// </summary>
    public static class ObnevioDocumentClassHelper
    {
        /// <summary>
        /// Opens the repository's folder browser; the chosen folder path, or null.
        /// </summary>
        public static string BrowseForFolder(IConnectionFactory factory, ConnectionInfo info)
        {
            using (IRepositoryInfoProvider provider = factory.CreateRepositoryInformationProvider(info))
                return provider.BrowseForFolder(BPManager.Instance.MainForm);
        }

        public static IEnumerable<VolumeProperties> GetVolumes(IConnectionFactory factory, ConnectionInfo info)
        {
            using (IRepositoryInfoProvider provider = factory.CreateRepositoryInformationProvider(info))
                return new List<VolumeProperties>(provider.Volumes);
        }

        public static IEnumerable<TagProperties> GetAllTags(IConnectionFactory factory, ConnectionInfo info)
        {
            using (IRepositoryInfoProvider provider = factory.CreateRepositoryInformationProvider(info))
                return new List<TagProperties>(provider.Tags);
        }

        /// <summary>
        /// Lets the user choose a volume from the repository's; returns the chosen volume, or
        /// the given one when nothing else is chosen.
        /// </summary>
        public static VolumeProperties ChangeVolume(IConnectionFactory factory, ConnectionInfo info, VolumeProperties current)
        {
            List<VolumeProperties> volumes = new List<VolumeProperties>(GetVolumes(factory, info));
            if (volumes.Count == 0)
                return current;
            using (Form form = new Form { Text = Properties.Resources.ChooseVolume, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(260, 200) })
            {
                ListBox list = new ListBox { Dock = DockStyle.Fill };
                list.Items.AddRange(volumes.ToArray());
                list.SelectedItem = volumes.Find(v => current != null && v.Id == current.Id);
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog(BPManager.Instance.MainForm) == DialogResult.OK && list.SelectedItem != null)
                    return (VolumeProperties)list.SelectedItem;
            }
            return current;
        }
    }

    /// <summary>
    /// A signing certificate, found by the thumbprint a signature names in the user's store.
    /// </summary>
    public class CertificateInfo
    {
        private readonly X509Certificate2 certificate;

        private CertificateInfo(X509Certificate2 certificate)
        {
            this.certificate = certificate;
        }

        /// <summary>
        /// The certificate of the signature, or null when it names none.
        /// </summary>
        public static CertificateInfo GetCertificateInfo(DigitalSignatureProperties signature)
        {
            if (signature == null || string.IsNullOrEmpty(signature.CertificateKey))
                return null;
            // The personal store, under the name the signing code opens it by.
            X509Store store = new X509Store(StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, signature.CertificateKey, false);
                return new CertificateInfo(found.Count > 0 ? found[0] : null);
            }
            finally
            {
                store.Close();
            }
        }

        public bool IsCertificatePresent()
        {
            return this.certificate != null && this.certificate.HasPrivateKey;
        }

        public bool IsCertificateValid()
        {
            return this.certificate != null && DateTime.Now >= this.certificate.NotBefore && DateTime.Now <= this.certificate.NotAfter;
        }
    }

    /// <summary>
    /// How field values are checked.
    /// </summary>
    public static class FieldValidation
    {
        static FieldValidation()
        {
            PerformListFieldContentsValidation = true;
        }

        /// <summary>
        /// Whether a list field's value must be one of the list's values.
        /// </summary>
        public static bool PerformListFieldContentsValidation { get; set; }
    }
}

namespace Obnevio.BatchProcessor.ComponentModel.Design
{
    /// <summary>
    /// Helpers of the designers for names with tokens.
    /// </summary>
    public static class DesignUtils
    {
        public static bool HasToken(string text)
        {
            return TokenParser.RetrieveTokens(text).Count > 0;
        }
    }

    /// <summary>
    /// Reads templates for the designers.
    /// </summary>
    public static class TemplateDesignHelper
    {
        private static IRepositoryInfoProvider Provider
        {
            get
            {
                IObnevioDocumentClass documentClass = BPManager.Instance.FindDocumentClass() as IObnevioDocumentClass;
                return documentClass == null ? null : documentClass.ConnectionFactory.CreateRepositoryInformationProvider(documentClass.ConnectionInfo);
            }
        }

        /// <summary>
        /// The template with its fields read from the repository.
        /// </summary>
        public static TemplateProperties GetFullTemplate(TemplateProperties template)
        {
            IRepositoryInfoProvider provider = Provider;
            if (provider == null || template == null)
                return template;
            using (provider)
                return provider.RetrieveFullTemplate(template, true, true, null);
        }

        /// <summary>
        /// The repository's templates.
        /// </summary>
        public static List<TemplateProperties> GetTemplates()
        {
            IRepositoryInfoProvider provider = Provider;
            if (provider == null)
                return new List<TemplateProperties>();
            using (provider)
                return new List<TemplateProperties>(provider.Templates);
        }
    }
}
