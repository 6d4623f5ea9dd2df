// Stand-in for the repository server behind the LFSO120Lib client library: a small working
// repository kept in files on this machine.
//
// The environment variable LFSO_SERVERS names a folder. Each subfolder is a server, found by the
// server name given to the program (case ignored); each subfolder of a server that holds a
// repository.xml is a repository of that name. The file lists the trustees (users and groups with
// their passwords, groups and attributes), volumes, fields (with rights), templates and tags, and
// holds the folders and documents; page images and texts are kept beside it, one folder per
// volume, and the sessions logged in in its .sessions folder. Errors are thrown as COMException with HRESULT 0x80040000 | code (see Errors).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace LFSO120Lib
{
    /// <summary>The error codes of the repository server.</summary>
    internal static class Errors
    {
        public const int ServerNotFound = 790;
        public const int EntryNotFound = 9001;
        public const int RepositoryNotFound = 9002;
        public const int BadLogin = 9003;
        public const int NameInUse = 9004;
        public const int BadFieldValue = 9005;
        public const int BadArgument = 9006;
        public const int InvalidHandle = 9013;
        public const int EntryLocked = 9014;

        public static COMException Error(int code, string message)
        {
            return new COMException(message, unchecked((int)0x80040000) | code);
        }
    }

    /// <summary>One repository: its XML file, the folder of its page files and the locks held on it.</summary>
    internal sealed class Store
    {
        public const string ServersVariable = "LFSO_SERVERS";
        private static readonly Dictionary<string, Store> Opened = new Dictionary<string, Store>();

        public readonly string Directory;
        public readonly string Name;
        public readonly XElement Root;
        /// <summary>Entry id to the session that holds its lock.</summary>
        public readonly Dictionary<int, Session> Locks = new Dictionary<int, Session>();

        private Store(string directory)
        {
            this.Directory = directory;
            this.Name = Path.GetFileName(directory);
            this.Root = XDocument.Load(Path.Combine(directory, "repository.xml")).Root;
            if (!this.Root.Elements("Entry").Any(e => (int)e.Attribute("Id") == 1))
            {
                this.Root.Add(new XElement("Entry", new XAttribute("Id", 1), new XAttribute("Parent", 0), new XAttribute("Name", ""), new XAttribute("Type", "Folder")));
            }
            if (!this.Root.Elements("Trustee").Any(t => (string)t.Attribute("Sid") == "S-1-1-0"))
            {
                this.Root.Add(new XElement("Trustee", new XAttribute("Name", "Everyone"), new XAttribute("Sid", "S-1-1-0"), new XAttribute("Group", "true")));
            }
        }

        /// <summary>Finds the repository of the server; refuses a server or repository that does not exist.</summary>
        public static Store Open(string server, string repository)
        {
            string servers = Environment.GetEnvironmentVariable(ServersVariable);
            string serverDirectory = FindDirectory(servers, server);
            if (serverDirectory == null)
            {
                throw Errors.Error(Errors.ServerNotFound, string.Format("The server '{0}' could not be reached.", server));
            }
            string directory = FindDirectory(serverDirectory, repository);
            if (directory == null || !File.Exists(Path.Combine(directory, "repository.xml")))
            {
                throw Errors.Error(Errors.RepositoryNotFound, string.Format("The repository '{0}' does not exist on the server '{1}'.", repository, server));
            }
            lock (Opened)
            {
                Store store;
                if (!Opened.TryGetValue(directory, out store))
                {
                    Opened[directory] = store = new Store(directory);
                }
                return store;
            }
        }

        private static string FindDirectory(string parent, string name)
        {
            if (string.IsNullOrEmpty(parent) || string.IsNullOrEmpty(name) || !System.IO.Directory.Exists(parent))
            {
                return null;
            }
            return System.IO.Directory.GetDirectories(parent).FirstOrDefault(d => string.Equals(Path.GetFileName(d), name, StringComparison.OrdinalIgnoreCase));
        }

        public void Save()
        {
            lock (this)
            {
                this.Root.Document.Save(Path.Combine(this.Directory, "repository.xml"));
            }
        }

        public int NextId()
        {
            int id = Math.Max((int?)this.Root.Attribute("NextId") ?? 0, this.Root.Elements().Max(e => (int?)e.Attribute("Id") ?? 0) + 1);
            this.Root.SetAttributeValue("NextId", id + 1);
            return id;
        }

        public XElement Entry(int id)
        {
            XElement entry = this.Root.Elements("Entry").FirstOrDefault(e => (int)e.Attribute("Id") == id);
            if (entry == null)
            {
                throw Errors.Error(Errors.EntryNotFound, string.Format("The entry {0} does not exist in the repository.", id));
            }
            return entry;
        }

        public IEnumerable<XElement> Children(int id)
        {
            return this.Root.Elements("Entry").Where(e => (int)e.Attribute("Parent") == id && (int)e.Attribute("Id") != id).ToList();
        }

        public XElement Child(int parent, string name)
        {
            return this.Children(parent).FirstOrDefault(e => string.Equals((string)e.Attribute("Name"), name, StringComparison.OrdinalIgnoreCase));
        }

        public string FullPath(XElement entry)
        {
            var names = new List<string>();
            for (XElement e = entry; (int)e.Attribute("Id") != 1; e = this.Entry((int)e.Attribute("Parent")))
            {
                names.Insert(0, (string)e.Attribute("Name"));
            }
            return "\\" + string.Join("\\", names);
        }

        /// <summary>A named object of the given kind (Volume, Field, Template, Tag, Trustee).</summary>
        public XElement Named(string kind, string name)
        {
            XElement element = this.Root.Elements(kind).FirstOrDefault(e => string.Equals((string)e.Attribute("Name"), name, StringComparison.OrdinalIgnoreCase));
            if (element == null)
            {
                throw Errors.Error(Errors.EntryNotFound, string.Format("The {0} '{1}' does not exist in the repository.", kind.ToLowerInvariant(), name));
            }
            return element;
        }

        public XElement ById(string kind, int id)
        {
            return this.Root.Elements(kind).FirstOrDefault(e => (int?)e.Attribute("Id") == id);
        }
    }

    /// <summary>
    /// A login to a repository; locks are held by a session. While it lasts, the session is kept
    /// as a file (holding the user name) in the repository's .sessions folder, so that another
    /// program on this machine can clone it from its serialized connection.
    /// </summary>
    internal sealed class Session
    {
        public readonly Guid Id = Guid.NewGuid();
        public readonly string Server;
        public readonly Store Store;
        public readonly XElement User;

        private Session(string server, Store store, XElement user)
        {
            this.Server = server;
            this.Store = store;
            this.User = user;
            Directory.CreateDirectory(Path.GetDirectoryName(this.File));
            System.IO.File.WriteAllText(this.File, (string)user.Attribute("Name"));
        }

        private string File
        {
            get { return SessionFile(this.Store, this.Id); }
        }

        private static string SessionFile(Store store, Guid id)
        {
            return Path.Combine(store.Directory, ".sessions", id.ToString());
        }

        public static Session Login(string server, string repository, string user, string password)
        {
            Store store = Store.Open(server, repository);
            XElement trustee = store.Root.Elements("Trustee").FirstOrDefault(t => string.Equals((string)t.Attribute("Name"), user, StringComparison.OrdinalIgnoreCase) && (string)t.Attribute("Group") != "true");
            if (trustee == null || ((string)trustee.Attribute("Password") ?? "") != (password ?? ""))
            {
                throw Errors.Error(Errors.BadLogin, "The user name or password is incorrect.");
            }
            return new Session(server, store, trustee);
        }

        /// <summary>A new session of the same user, from a session of the repository that is still logged in.</summary>
        public static Session Clone(string server, string repository, Guid id)
        {
            Store store = Store.Open(server, repository);
            string file = SessionFile(store, id);
            if (!System.IO.File.Exists(file))
            {
                throw Errors.Error(Errors.InvalidHandle, "The connection is no longer valid.");
            }
            return new Session(server, store, store.Named("Trustee", System.IO.File.ReadAllText(file)));
        }

        public bool IsLive
        {
            get { return System.IO.File.Exists(this.File); }
        }

        public void Check()
        {
            if (!this.IsLive)
            {
                throw Errors.Error(Errors.InvalidHandle, "The connection is no longer valid.");
            }
        }

        public void End()
        {
            System.IO.File.Delete(this.File);
            lock (this.Store)
            {
                foreach (int id in this.Store.Locks.Where(l => l.Value == this).Select(l => l.Key).ToList())
                {
                    this.Store.Locks.Remove(id);
                }
            }
        }

        public void Lock(int entry)
        {
            lock (this.Store)
            {
                this.CheckLock(entry);
                Session holder;
                // A lock another session of the same user holds stays with that session.
                if (!this.Store.Locks.TryGetValue(entry, out holder) || !holder.IsLive)
                {
                    this.Store.Locks[entry] = this;
                }
            }
        }

        public void Unlock(int entry)
        {
            lock (this.Store)
            {
                Session holder;
                if (this.Store.Locks.TryGetValue(entry, out holder) && holder == this)
                {
                    this.Store.Locks.Remove(entry);
                }
            }
        }

        /// <summary>Refuses a change to an entry that a session of another user has locked.</summary>
        public void CheckLock(int entry)
        {
            this.Check();
            Session holder;
            if (this.Store.Locks.TryGetValue(entry, out holder) && holder.User != this.User && holder.IsLive)
            {
                throw Errors.Error(Errors.EntryLocked, "The entry is locked by another user.");
            }
        }

        /// <summary>The names the user's rights are given under: the user, its groups and Everyone.</summary>
        public IEnumerable<string> Names
        {
            get
            {
                return new[] { (string)this.User.Attribute("Name"), "Everyone" }.Concat(((string)this.User.Attribute("Groups") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }
    }
}
