// Stand-in for the repository server's COM client library: volumes, templates, fields with the
// rights of the user on them, tags, rectangles and signing key pairs (certificates with their
// private key, loaded from a certificate store of the current user).
using System;
using System.Collections;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

namespace LFSO120Lib
{
    public class LFVolumeClass : LFVolume
    {
        private readonly XElement element;

        internal LFVolumeClass(XElement element)
        {
            this.element = element;
        }

        public int ID
        {
            get { return (int)this.element.Attribute("Id"); }
        }

        public string Name
        {
            get { return (string)this.element.Attribute("Name"); }
        }
    }

    /// <summary>A template; its Fields attribute names its fields, separated by semicolons.</summary>
    public class LFTemplateClass : LFTemplate
    {
        private readonly Session session;
        private readonly XElement element;

        internal LFTemplateClass(Session session, XElement element)
        {
            this.session = session;
            this.element = element;
        }

        public int ID
        {
            get { return (int)this.element.Attribute("Id"); }
        }

        public string Name
        {
            get { return (string)this.element.Attribute("Name"); }
        }

        public IEnumerable Fields
        {
            get
            {
                lock (this.session.Store)
                {
                    return ((string)this.element.Attribute("Fields") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(name => new LFTemplateFieldClass(this.session, this.session.Store.Named("Field", name.Trim()))).ToList();
                }
            }
        }
    }

    public class LFTagClass : LFTag
    {
        private readonly XElement element;

        internal LFTagClass(XElement element)
        {
            this.element = element;
        }

        public int ID
        {
            get { return (int)this.element.Attribute("Id"); }
        }

        public string Name
        {
            get { return (string)this.element.Attribute("Name"); }
        }
    }

    /// <summary>
    /// A field. Its Rights attribute ("name=mask;..." over users, groups and Everyone) gives the
    /// rights on it; without one every user has every right.
    /// </summary>
    public class LFTemplateFieldClass : ILFTemplateField
    {
        private readonly Session session;
        private readonly XElement element;

        internal LFTemplateFieldClass(Session session, XElement element)
        {
            this.session = session;
            this.element = element;
        }

        public int ID
        {
            get { return (int)this.element.Attribute("Id"); }
        }

        public string Name
        {
            get { return (string)this.element.Attribute("Name"); }
        }

        public Field_Type FieldType
        {
            get { return LFFieldDataClass.FieldType(this.element); }
        }

        public ILFEffectiveRights EffectiveRights
        {
            get
            {
                string rights = (string)this.element.Attribute("Rights");
                if (rights == null)
                {
                    return new LFEffectiveRightsClass(Access_Right.ACCESS_READ | Access_Right.ACCESS_EDIT | Access_Right.ACCESS_ADD);
                }
                var given = rights.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Split('='));
                return new LFEffectiveRightsClass((Access_Right)given.Where(r => this.session.Names.Contains(r[0].Trim(), StringComparer.OrdinalIgnoreCase)).Aggregate(0, (mask, r) => mask | int.Parse(r[1])));
            }
        }
    }

    public class LFEffectiveRightsClass : ILFEffectiveRights
    {
        private readonly Access_Right rights;

        internal LFEffectiveRightsClass(Access_Right rights)
        {
            this.rights = rights;
        }

        public bool get_HasRight(Access_Right right)
        {
            return (this.rights & right) == right;
        }
    }

    public class LFRectangleClass : LFRectangle
    {
        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }
    }

    public class LFSigningKeyPairFactoryClass
    {
        /// <summary>
        /// "LFLoadKeyFromStore" with the parameters "Thumbprint", value, "StoreName", value: the
        /// certificate of that thumbprint, with its private key, from the current user's store.
        /// </summary>
        public LFSigningKeyPair GetSigningKeyPair(string loadType, object parameters)
        {
            var values = (object[])parameters;
            Func<string, string> parameter = name => Enumerable.Range(0, values.Length / 2).Where(i => string.Equals(values[2 * i] as string, name, StringComparison.OrdinalIgnoreCase)).Select(i => values[2 * i + 1] as string).FirstOrDefault();
            if (loadType != "LFLoadKeyFromStore" || parameter("Thumbprint") == null)
            {
                throw Errors.Error(Errors.BadArgument, "The key pair cannot be loaded this way.");
            }
            var store = new X509Store(parameter("StoreName") ?? "MY", StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2 certificate = store.Certificates.Find(X509FindType.FindByThumbprint, parameter("Thumbprint"), false).Cast<X509Certificate2>().FirstOrDefault(c => c.HasPrivateKey);
                if (certificate == null)
                {
                    throw Errors.Error(Errors.EntryNotFound, string.Format("No certificate with a private key has the thumbprint {0}.", parameter("Thumbprint")));
                }
                return new LFSigningKeyPairClass(certificate);
            }
            finally
            {
                store.Close();
            }
        }
    }

    public class LFSigningKeyPairClass : LFSigningKeyPair, ILFX509Certificate
    {
        private readonly X509Certificate2 certificate;

        internal LFSigningKeyPairClass(X509Certificate2 certificate)
        {
            this.certificate = certificate;
        }

        public object X509Certificate
        {
            get { return this; }
        }

        public string Thumbprint
        {
            get { return this.certificate.Thumbprint; }
        }
    }
}
