// Stand-in for the repository server's COM client library: the connection (login to a
// repository of a server found through LFSO_SERVERS, see Repository.cs), the repository object
// and its trustees.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace LFSO120Lib
{
    [Guid("2d75c0f5-52fa-49b6-9171-e30b9cdff584")]
    public class LFConnectionClass : ILFConnection, IDisposable
    {
        private Session session;
        private string password;

        public string UserName { get; set; }

        public string Password
        {
            set { this.password = value; }
        }

        public void Create(string server, string repository)
        {
            this.session = Session.Login(server, repository, this.UserName, this.password);
        }

        public ILFDatabase Database
        {
            get { return new LFDatabaseClass(this.Current); }
        }

        public ILFSecurableTrustee Trustee
        {
            get { return new LFTrusteeClass(this.Current, this.Current.User); }
        }

        public object SerializedConnection
        {
            get { return this.SerializedConnectionString; }
        }

        public string SerializedConnectionString
        {
            get { return this.get_SerializedConnectionStringEx((double)(LFSO_CONNECTION_STR_FLAGS.LFSO_CSTR_REPOSITORY | LFSO_CONNECTION_STR_FLAGS.LFSO_CSTR_USER)); }
        }

        /// <summary>Server and session always; the repository and user name when the flags ask for them.</summary>
        public string get_SerializedConnectionStringEx(double flags)
        {
            var parts = (LFSO_CONNECTION_STR_FLAGS)(int)flags;
            Session current = this.Current;
            string text = "Server=" + current.Server;
            if ((parts & LFSO_CONNECTION_STR_FLAGS.LFSO_CSTR_REPOSITORY) != 0)
            {
                text += ";Repository=" + current.Store.Name;
            }
            if ((parts & LFSO_CONNECTION_STR_FLAGS.LFSO_CSTR_USER) != 0)
            {
                text += ";User=" + current.User.Attribute("Name").Value;
            }
            return text + ";Session=" + current.Id;
        }

        public void CloneFromSerializedConnection(object serialized)
        {
            this.CloneFromSerializedConnectionString(serialized as string);
        }

        /// <summary>A new session of the serialized connection's user; it must name its server, repository and session.</summary>
        public void CloneFromSerializedConnectionString(string serialized)
        {
            Dictionary<string, string> parts = (serialized ?? "").Split(';').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
            string server, repository, id;
            Guid guid;
            if (!parts.TryGetValue("Server", out server) || !parts.TryGetValue("Repository", out repository) || !parts.TryGetValue("Session", out id) || !Guid.TryParse(id, out guid))
            {
                throw Errors.Error(Errors.BadArgument, "The serialized connection is not valid.");
            }
            this.session = Session.Clone(server, repository, guid);
            this.UserName = this.session.User.Attribute("Name").Value;
        }

        public void Terminate()
        {
            if (this.session != null)
            {
                this.session.End();
            }
        }

        public void Dispose()
        {
            this.Terminate();
        }

        private Session Current
        {
            get
            {
                if (this.session == null)
                {
                    throw Errors.Error(Errors.InvalidHandle, "The connection is not logged in.");
                }
                this.session.Check();
                return this.session;
            }
        }
    }

    public class LFDatabaseClass : LFDatabase
    {
        private readonly Session session;

        internal LFDatabaseClass(Session session)
        {
            this.session = session;
        }

        public string Name
        {
            get { return this.session.Store.Name; }
        }

        public LFFolder RootFolder
        {
            get { return (LFFolder)this.GetEntryByID(1); }
        }

        public object GetEntryByID(int id)
        {
            this.session.Check();
            lock (this.session.Store)
            {
                return EntryObject.Wrap(this.session, this.session.Store.Entry(id));
            }
        }

        /// <summary>A path of names from the root folder, separated by backslashes.</summary>
        public object GetEntryByPath(string path)
        {
            this.session.Check();
            lock (this.session.Store)
            {
                XElement entry = this.session.Store.Entry(1);
                foreach (string name in path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    entry = this.session.Store.Child((int)entry.Attribute("Id"), name);
                    if (entry == null)
                    {
                        throw Errors.Error(Errors.EntryNotFound, string.Format("The entry '{0}' does not exist in the repository.", path));
                    }
                }
                return EntryObject.Wrap(this.session, entry);
            }
        }

        public object GetEntryByNameAndParent(string name, LFFolder parent)
        {
            this.session.Check();
            lock (this.session.Store)
            {
                XElement entry = this.session.Store.Child(parent.ID, name);
                if (entry == null)
                {
                    throw Errors.Error(Errors.EntryNotFound, string.Format("The entry '{0}' does not exist in the folder.", name));
                }
                return EntryObject.Wrap(this.session, entry);
            }
        }

        public ILFVolume GetVolumeByName(string name)
        {
            return new LFVolumeClass(this.Named("Volume", name));
        }

        public ILFTemplate GetTemplateByName(string name)
        {
            return new LFTemplateClass(this.session, this.Named("Template", name));
        }

        public ILFTemplateField GetTemplateFieldByName(string name)
        {
            return new LFTemplateFieldClass(this.session, this.Named("Field", name));
        }

        public ILFTag GetTagByName(string name)
        {
            return new LFTagClass(this.Named("Tag", name));
        }

        public IEnumerable Volumes
        {
            get { return this.All("Volume", e => new LFVolumeClass(e)); }
        }

        public IEnumerable Templates
        {
            get { return this.All("Template", e => new LFTemplateClass(this.session, e)); }
        }

        public IEnumerable TemplateFields
        {
            get { return this.All("Field", e => new LFTemplateFieldClass(this.session, e)); }
        }

        public IEnumerable Tags
        {
            get { return this.All("Tag", e => new LFTagClass(e)); }
        }

        public object GetTrusteeByName(string name)
        {
            return new LFTrusteeClass(this.session, this.Named("Trustee", name));
        }

        public object LookupDomainAccount(string sid)
        {
            this.session.Check();
            XElement trustee = this.session.Store.Root.Elements("Trustee").FirstOrDefault(t => (string)t.Attribute("Sid") == sid);
            if (trustee == null)
            {
                throw Errors.Error(Errors.EntryNotFound, string.Format("No account has the SID '{0}'.", sid));
            }
            return new LFTrusteeClass(this.session, trustee);
        }

        private IEnumerable All(string kind, Func<XElement, object> wrap)
        {
            this.session.Check();
            lock (this.session.Store)
            {
                return this.session.Store.Root.Elements(kind).Select(wrap).ToList();
            }
        }

        private XElement Named(string kind, string name)
        {
            this.session.Check();
            lock (this.session.Store)
            {
                return this.session.Store.Named(kind, name);
            }
        }
    }

    /// <summary>A user or group with its attributes; changes are kept when Update is called.</summary>
    public class LFTrusteeClass : ILFSecurableTrustee
    {
        private readonly Session session;
        private readonly XElement element;

        internal LFTrusteeClass(Session session, XElement element)
        {
            this.session = session;
            this.element = element;
        }

        private IEnumerable<XElement> Attributes
        {
            get { return this.element.Elements("Attribute"); }
        }

        private XElement Find(string name)
        {
            return this.Attributes.FirstOrDefault(a => string.Equals((string)a.Attribute("Name"), name, StringComparison.OrdinalIgnoreCase));
        }

        public bool get_HasAttribute(string name)
        {
            return this.Find(name) != null;
        }

        public string get_Attribute(string name)
        {
            XElement attribute = this.Find(name);
            if (attribute == null)
            {
                throw Errors.Error(Errors.EntryNotFound, string.Format("The trustee has no attribute '{0}'.", name));
            }
            return (string)attribute.Attribute("Value");
        }

        /// <summary>A null value removes the attribute.</summary>
        public void set_Attribute(string name, string value)
        {
            this.session.Check();
            lock (this.session.Store)
            {
                XElement attribute = this.Find(name);
                if (value == null)
                {
                    attribute?.Remove();
                }
                else if (attribute == null)
                {
                    this.element.Add(new XElement("Attribute", new XAttribute("Name", name), new XAttribute("Value", value)));
                }
                else
                {
                    attribute.SetAttributeValue("Value", value);
                }
            }
        }

        public int AttributeCount
        {
            get { return this.Attributes.Count(); }
        }

        public string get_AttributeName(int index)
        {
            return (string)this.Attributes.ElementAt(index - 1).Attribute("Name");
        }

        public ILFGroupNameCollection GetGroupNames()
        {
            return new LFGroupNameCollectionClass(((string)this.element.Attribute("Groups") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
        }

        public void Update()
        {
            this.session.Check();
            this.session.Store.Save();
        }
    }

    public class LFGroupNameCollectionClass : ILFGroupNameCollection
    {
        private readonly string[] names;

        internal LFGroupNameCollectionClass(string[] names)
        {
            this.names = names;
        }

        public int Count
        {
            get { return this.names.Length; }
        }

        public string this[int index]
        {
            get { return this.names[index - 1]; }
        }
    }
}
