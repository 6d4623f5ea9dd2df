using System;
using System.Collections.Generic;
using System.Linq;

using LFSO = global::LFSO120Lib;

namespace Obnevio.BatchProcessor.ComponentModel.LFSO92
{
  using System.Runtime.InteropServices;
  using System.Security.Cryptography.X509Certificates;
  using BatchProcessor.Scanning.Logging;

  using LFSO120Lib;

  /// <summary>
  /// Caches repository objects.
  /// </summary>
  internal class LFSOCache
  {
    // The design of the Obnevio API requires lots of COM calls. Any performance enhancements we may make
    // on this side of the library boundary is dwarfed by the performance advantages of maintaining a persistent
    // object in unmanaged code that can keep repository state in memory. This class takes advantage of that 
    // by caching objects that are unlikely to change through the life of the single document store associated instance.
    #region Private Members
    private ILFConnection lfConnection;
    private Dictionary<string, ILFVolume> volumeCache = new Dictionary<string, ILFVolume>();
    private Dictionary<string, ILFTemplate> templateCache = new Dictionary<string, ILFTemplate>();
    private Dictionary<string, ILFTemplateField> fieldCache = new Dictionary<string, ILFTemplateField>();
    private Dictionary<string, ILFFolder> folderCache = new Dictionary<string, ILFFolder>();
    private Dictionary<string, ILFTag> tagCache = new Dictionary<string, ILFTag>();
    private Dictionary<string, LFSigningKeyPair> certCache = new Dictionary<string, LFSigningKeyPair>();
    #endregion
    #region Constructor/Destructor
    public LFSOCache(ILFConnection conn)
    {
      lfConnection = conn;
    }

    ~LFSOCache()
    {
      volumeCache.Clear();
      templateCache.Clear();
      fieldCache.Clear();
      folderCache.Clear();
      tagCache.Clear();
      certCache.Clear();
      lfConnection = null;
    }
    #endregion
    #region Public Methods
    public ILFConnection GetConnection()
    {
      return lfConnection;
    }

    /// <summary>
    /// Looks up a volume by name. Caches the result for later lookups.
    /// </summary>
    /// <param name="volumeName">A fully-qualified volume name.</param>
    /// <returns>An ILFVolume object.</returns>
    public ILFVolume LookupVolume(string volumeName)
    {
      // Lookups are cached for the life of this thread's cache, including any null the repository
      // returns. Changes made in the repository are not seen until ClearCache or a reconnect.
      if (!this.volumeCache.ContainsKey(volumeName))
      {
        var volume = this.GetConnection().Database.GetVolumeByName(volumeName);
        this.volumeCache[volumeName] = volume;
      }
      return this.volumeCache[volumeName];
    }

    /// <summary>
    /// Looks up a template by name. Caches the result for later lookups.
    /// </summary>
    /// <param name="templateName">A fully-qualified template name.</param>
    /// <returns>An ILFTemplate object.</returns>
    public ILFTemplate LookupTemplate(string templateName)
    {
      if (!this.templateCache.ContainsKey(templateName))
      {
        var template = this.GetConnection().Database.GetTemplateByName(templateName);
        this.templateCache[templateName] = template;
      }
      return templateCache[templateName];
    }

    /// <summary>
    /// Looks up a tag by name. Caches the result for later lookups.
    /// </summary>
    /// <param name="tagName">A tag's full name.</param>
    /// <returns>An ILFTag object.</returns>
    public LFSO120Lib.ILFTag LookupTag(string tagName)
    {
      if (!this.tagCache.ContainsKey(tagName))
      {
        var tag = this.GetConnection().Database.GetTagByName(tagName);
        this.tagCache[tagName] = tag;
      }
      return tagCache[tagName];
    }

    /// <summary>
    /// Looks up a field by name. Caches the result for later lookups.
    /// </summary>
    /// <param name="fieldName">A field's full name.</param>
    /// <returns>An ILFTemplateField object.</returns>
    public ILFTemplateField LookupField(string fieldName)
    {
      if (!this.fieldCache.ContainsKey(fieldName))
      {
        var field = this.GetConnection().Database.GetTemplateFieldByName(fieldName);
        this.fieldCache[fieldName] = field;
      }
      return this.fieldCache[fieldName];
    }

    /// <summary>
    /// Looks up a folder by name.
    /// </summary>
    /// <param name="folderName">A fully-qualified folder name.</param>
    /// <returns>An ILFFolder object or null if the folder could not be found.</returns>
    public ILFFolder LookupFolder(string folderName)
    {
      // When a folder is not found, the result is not cached, so a folder created later will be
      // found on the next lookup.
      if (!this.folderCache.ContainsKey(folderName))
      {
        var folder = this.GetConnection().Database.GetEntryByPath(folderName) as ILFFolder;
        if (folder == null)
        {
          return null;
        }
        this.folderCache[folderName] = folder;
      }
      return this.folderCache[folderName];
    }

    public LFSigningKeyPair GetKeyPair(string thumbprint)
    {
      LFSigningKeyPair keyPair;
      if (this.certCache.TryGetValue(thumbprint, out keyPair))
      {
        return keyPair;
      }

      // The signing key is loaded from the current user's personal store by thumbprint. It is
      // cached per thread cache, so each thumbprint is loaded once per connection.
      var certloadtype = "LFLoadKeyFromStore";

      var parameters = new object[] {
        "Thumbprint", thumbprint,
        "StoreName", "MY" };
      keyPair = new LFSigningKeyPairFactoryClass().GetSigningKeyPair(certloadtype, parameters);
      this.certCache[thumbprint] = keyPair;

      return keyPair;
    }

    public void AddFolderMapping(string folderName, ILFFolder folder)
    {
      // Paths with tokens can resolve to different folders, so they are never cached.
      if (TokenParser.RetrieveTokens(folderName).Count == 0)
      {
        this.folderCache[folderName] = folder;
      }
    }
    #endregion

    private static byte[] GetCertificateData(string thumbprint)
    {
      var store = new X509Store(StoreLocation.CurrentUser);
      try
      {
        store.Open(OpenFlags.ReadOnly);
        // Only valid certificates are matched. Of these, the first one with a private key is
        // exported.
        var certs = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, true);
        if (certs != null && certs.Count > 0)
        {
          // We need the certificate with a private key
          X509Certificate2 cert = null;
          foreach (var thisCert in certs)
          {
            if (thisCert.HasPrivateKey)
            {
              cert = thisCert;
              break;
            }
          }
          if (cert != null)
          {
            return cert.Export(X509ContentType.SerializedCert);
          }
        }
      }
      finally
      {
        store.Close();
      }
      return null;
    }
  }

  /// <summary>
  /// The main interface for the LFSO 9.2 store.
  /// </summary>
  /// <remarks>
  /// The LFSO DocumentStore object overrides the base DocumentStore class to provide an implementation
  /// for Obnevio using native Plugins via their COM interfaces.
  /// The goal here is transfer of documents from a foreign store to a Obnevio store.
  /// </remarks>
  internal class DocumentStore : IDocumentStore, IDisposable
  {
    // The design of the Obnevio API requires lots of COM calls. Any performance enhancements we may make
    // on this side of the library boundary is dwarfed by the performance advantages of maintaining a persistent
    // object in unmanaged code that can keep repository state in memory. This class takes advantage of that 
    // by caching objects that are unlikely to change through the life of the single document store associated instance.
    #region Private Members
    private const string LFConnectionClsid = "2d75c0f5-52fa-49b6-9171-e30b9cdff584";
    private const string LFDocumentClsid = "e895ddd7-eb61-458e-a934-88dc59a30692";
    /// <summary>
    /// These casts fix the numeric enum values expected by the library. Editing one changes which
    /// lock, right or field type is used.
    /// </summary>
    private const LFSO.Lock_Type DocumentLockType = (LFSO.Lock_Type)1;
    private const LFSO.Access_Right AddFieldRight = (LFSO.Access_Right)4;
    private const LFSO.Access_Right EditFieldRight = (LFSO.Access_Right)2;
    private const LFSO.Field_Type DateFieldType = (LFSO.Field_Type)6;
    private const LFSO.Field_Type TimeFieldType = (LFSO.Field_Type)7;
    private const LFSO.Field_Type TimeStampFieldType = (LFSO.Field_Type)8;
    private const LFSO.Document_Signature_Property AllSignatureProperties = (LFSO.Document_Signature_Property)8191;

    private Lfso92Connection internalConnection;
    private ConnectionInfo connectionInfo;
    private object serializedConnectionStream;
    private string repositoryName;

    private Type lfsoDocType;
    private Dictionary<int, LFSOCache> lfsoCache = new Dictionary<int, LFSOCache>();
    #endregion

    /// <summary>
    /// Initializes an instance of the LFSO Document Store class with the patsh necessary to programmatically gain access to the Obnevio Repository.
    /// </summary>
    public DocumentStore(Lfso92Connection connection)
    {
      try
      {
        this.internalConnection = connection;
        this.connectionInfo = connection.ConnectionInfo;
        this.repositoryName = connection.DatabaseName;
        serializedConnectionStream = internalConnection.SerializedConnection;
      }
      catch (System.Exception exc)
      {
        TryReconnect(exc);
      }
    }

    /// <summary>
    /// Initializes an instance of the LFSO Document Store class with the patsh necessary to programmatically gain access to the Obnevio Repository.
    /// </summary>
    /// <param name="connection">The connection to the repository.</param>
    /// <param name="repository">The repository name used if the connection cannot be read.</param>
    public DocumentStore(Lfso92Connection connection, string repository)
    {
      try
      {
        this.internalConnection = connection;
        this.connectionInfo = connection.ConnectionInfo;
        this.repositoryName = connection.DatabaseName;
        serializedConnectionStream = internalConnection.SerializedConnection;
      }
      catch (System.Exception exc)
      {
        // Used only when reading the connection fails, so a reconnect can still name the
        // repository.
        this.repositoryName = repository;
        TryReconnect(exc);
      }
    }

    /// <summary>
    /// Disposes of DocumentStore objects (including its connection).
    /// </summary>
    public void Dispose()
    {
      if (this.internalConnection != null)
      {
        this.internalConnection = null;
      }
    }

    /// <summary>
    /// Throws KeyNotFoundException unless GetConnection has already run on this thread, because
    /// only GetConnection creates the cache.
    /// </summary>
    private LFSOCache GetCache()
    {
      // Cache for this thread
      var threadid = System.Threading.Thread.CurrentThread.ManagedThreadId;
      lock (this.lfsoCache)
      {
        return this.lfsoCache[threadid];
      }
    }

    /// <summary>
    /// Gets a connection to be used by the current thread.
    /// </summary>
    /// <returns></returns>
    private LFSO.ILFConnection GetConnection()
    {
      // The connection can only operate on a single thread. This is wasteful if the app wants to threadpool many tasks
      // To allow for the maximum amount of speed, each thread will have its own connection.
      var threadid = System.Threading.Thread.CurrentThread.ManagedThreadId;
      lock (this.lfsoCache)
      {
        if (!this.lfsoCache.ContainsKey(threadid))
        {
          // Without a serialized connection, which is the case after a failed reconnect, a new
          // connection is opened from a copy of the connection info with a fresh instance id.
          if (this.serializedConnectionStream == null)
          {
            // clone the connection info
            var cloneConn = (ConnectionInfo)this.connectionInfo.Clone();
            cloneConn.SetInstanceId(Guid.NewGuid());
            var newConn = new Lfso92Connection(cloneConn);
            this.lfsoCache[threadid] = new LFSOCache(newConn);
          }
          else
          {
            Guid nativeObjectID;
            Guid.TryParse(LFConnectionClsid, out nativeObjectID);
            var val = System.Activator.CreateInstance(System.Type.GetTypeFromCLSID(nativeObjectID));

            LFSO.ILFConnection conn = val as LFSO.ILFConnection;
            // With a serialized connection, this thread's connection is cloned from the session that
            // is already open, and no second login is needed.
            conn.CloneFromSerializedConnection(this.serializedConnectionStream);
            this.lfsoCache[threadid] = new LFSOCache(conn);
          }
        }
        return this.lfsoCache[threadid].GetConnection();
      }
    }

    /// <summary>
    /// Creates a Obnevio Folder[s] from the specified path.
    /// </summary>
    /// <param name="db">A reference to the database that will house the folder path.</param>
    /// <param name="root">The folder to create the path under, or null for the root folder.</param>
    /// <param name="strPath">The path of the new folder.</param>
    /// <returns>The newly created Obnevio Folder.</returns>
    private LFSO.ILFFolder CreateParentFolder(LFSO.ILFDatabase db, LFSO.ILFFolder root, string strPath)
    {
      try
      {
        // A cached folder is fetched again by id through the given database, so the handle used
        // belongs to the current connection. If the folder was deleted, not found (9001) falls
        // through and it is created again.
        var cachedFolder = GetCache().LookupFolder(strPath);
        if (cachedFolder != null)
        {
          cachedFolder = (LFSO.ILFFolder)db.GetEntryByID(cachedFolder.ID);
          return cachedFolder;
        }
      }
      catch (COMException exc)
      {
        if (LFSOException.IsLFSOException(exc))
        {
          LFSOException lfsoExc = new LFSOException(exc);
          // 9001 / FND_E_ENTRY_NOT_FOUND: Specified entry doesn't exist in the repository.
          if (lfsoExc.ErrorCode != 9001 /* FND_E_ENTRY_NOT_FOUND: */)
          {
            throw exc;
          }
        }
        else
        {
          throw exc;
        }
      }


      LFSO.ILFFolder rootFolder = null;

      if (root == null)
      {
        rootFolder = db.RootFolder;
      }
      else
      {
        rootFolder = root;
      }

      LFSO.ILFFolder folder = null;

      // Remove leading slash if necessary
      if (strPath[0] == '\\')
      {
        strPath = strPath.Substring(1);
      }

      string[] folderNames = strPath.Split('\\');

      folder = rootFolder;
      bool createFolderTemplate = true;
      LFSO.ILFFolder tempFolder = null;
      foreach (string folderName in folderNames)
      {
        // Empty segments, for example from doubled backslashes, are skipped. A path of only
        // backslashes returns the root folder.
        if (folderName.Length > 0)
        {
          try
          {
            tempFolder = db.GetEntryByNameAndParent(folderName, folder as LFSO.LFFolder) as LFSO.ILFFolder;
            if (tempFolder == null)
            {
              tempFolder = new LFSO.LFFolderClass();
              // Folders created while walking the path get the template of their parent folder.
              // The fallback below creates them without it.
              tempFolder.Create(folderName, folder as LFSO.LFFolder, createFolderTemplate);
              // Create leaves the new folder locked, so it is unlocked right away.
              tempFolder.UnlockObject();
            }
          }
          catch (COMException exc)
          {
            if (LFSOException.IsLFSOException(exc))
            {
              LFSOException lfsoExc = new LFSOException(exc);
              // 9001 / FND_E_ENTRY_NOT_FOUND: Specified entry doesn't exist in the repository.
              if (lfsoExc.ErrorCode == 9001 /* FND_E_ENTRY_NOT_FOUND: */)
              {
                tempFolder = new LFSO.LFFolderClass();
                tempFolder.Create(folderName, folder as LFSO.LFFolder, false);
                tempFolder.UnlockObject();
              }
              else
              {
                throw exc;
              }
            }
            else
            {
              throw exc;
            }
          }
          folder = tempFolder;
        }
      }
      return folder;
    }

    /// <summary>
    /// Clears any cached data.
    /// </summary>
    public void ClearCache()
    {
      lock (this.lfsoCache)
      {
        foreach (var cacheItem in this.lfsoCache.Values)
        {
          var disposable = cacheItem.GetConnection() as IDisposable;
          if (disposable != null)
          {
            disposable.Dispose();
          }
        }
        this.lfsoCache.Clear();
      }
    }

    /// <summary>
    /// Creates the folder.
    /// </summary>
    /// <param name="folder">The new folder.</param>
    /// <param name="options">The options.</param>
    /// <returns></returns>
    public DocumentStoreResult<FolderProperties> CreateFolder(FolderProperties folder, CreateFolderOptions options)
    {
      return null;
    }

    /// <summary>
    /// Creates a document in the Obnevio Repository.
    /// </summary>
    /// <param name="document">The document class containing all the information to be submitted to Obnevio.</param>
    /// <param name="parentFolder">The Import Folder path or the ID of the folder
    /// The volume of the document will be the volume of its folder and the volume specified for the document will be ignored.</param> 
    /// <param name="options">The create document options.</param>
    /// <param name="silent">if set to <c>true</c> [silent].</param>
    /// <param name="storeEvents">The store events.</param>
    /// <returns></returns>
    public DocumentStoreResult<DocumentProperties> CreateDocument(DocumentProperties document, FolderProperties parentFolder, CreateDocumentOptions options, bool silent, IDocumentStoreEvents storeEvents)
    {
      DocumentStoreResult<DocumentProperties> retval = new DocumentStoreResult<DocumentProperties>();
      ILFConnection conn = GetConnection();

      LFSO.ILFDatabase lfsoDatabase = null;

      LFSOCache cache = GetCache();

      LFSO.ILFVolume lfsoVolume = null;
      LFSO.ILFFolder lfsoFolder = null;
      LFSO.ILFDocument lfsoDocument = null;
      bool isNewEntity = true;

      // LFSO implementation
      Guid nativeObjectID;
      if (lfsoDocType == null && Guid.TryParse(LFDocumentClsid, out nativeObjectID))
      {
        lfsoDocType = System.Type.GetTypeFromCLSID(nativeObjectID);
      }

      // Each step below uses the same pattern: on a failure the user may log in again once, and
      // the step is retried one time on a new connection. A second failure, or a declined login,
      // is rethrown.
      bool reconnected = false;
      do
      {
        try
        {
          lfsoDatabase = conn.Database;

          // Get the document properties before creating the document.
          if (document.Id <= 0)
          {
            // Check the create settings
            if (document.Volume != null && document.Volume.Name != null && document.Volume.Id != -2 && document.Volume.Name != Properties.Resources.DefaultFolderVolume)
            {
              lfsoVolume = cache.LookupVolume(document.Volume.Name);
            }

            if (parentFolder != null)
            {
              lfsoFolder = CreateParentFolder(lfsoDatabase, (LFSO.ILFFolder)null, parentFolder.Name);
            }
            else if (document.ParentFolder != null && document.ParentFolder.Name != "\\") 
            {
              lfsoFolder = this.CreateParentFolder(lfsoDatabase, (LFSO.ILFFolder)null, document.ParentFolder.Name);
            }
            else
            {
              lfsoFolder = lfsoDatabase.RootFolder;
            }
          }
          else
          {
            lfsoDocument = lfsoDatabase.GetEntryByID(document.Id) as LFSO.ILFDocument;
            lfsoDocument.LockObject(DocumentLockType);
            isNewEntity = false;
          }

          reconnected = false;
          break; // break out of the loop
        }
        catch (Exception exc)
        {
          if (!reconnected)
          {
            // TryReconnect throws the exception itself when it is not a connection or login error,
            // so only session errors get here and are retried.
            if (!TryReconnect(exc))
            {
              throw; // user has failed re-login. So throw error.
            }
            // we have reconnected and must retry the call
            reconnected = true;
            // Objects fetched through the old connection belong to the lost session, so the
            // connection and its cache, and in later steps the database and document, are fetched
            // again before the retry.
            conn = GetConnection(); // need to refetch connection since we have reconnected
            cache = GetCache();
          }
          else
          {
            throw;
          }
        }
      } while (reconnected);

      // The flag is cleared between steps so that every step gets its own single retry.
      reconnected = false;
      int documentID = -1;
      try
      {         // if true, this is a new doc. doesnt exist in the repo yet. So we need to create it.

        do
        {
          try
          {
            // After a retry the document may already be set, and then it is not created again.
            if (lfsoDocument == null)
            {
              lfsoDocument = System.Activator.CreateInstance(lfsoDocType) as LFSO.ILFDocument;
              // The folder is cached before the document is created, so the next document for the
              // same path skips walking and creating the folders.
              CacheParentFolder(parentFolder, lfsoFolder, cache);
              lfsoDocument.Create(document.Name, lfsoFolder as LFSO.LFFolder, lfsoVolume as LFSO.LFVolume, options.AutoRename);
              documentID = lfsoDocument.ID;
            }
            reconnected = false;
            break;                        // break out of the loop
          }
          catch (Exception exc)
          {
            if (!reconnected)
            {
              if (!TryReconnect(exc))
              {
                throw; // user has failed re-login. So throw error.
              }
              // we have reconnected and must retry the call
              reconnected = true;
              conn = GetConnection(); // need to refetch connection since we have reconnected
              cache = GetCache();
              lfsoDatabase = conn.Database;
            }
            else
            {
              throw;
            }
          }
        } while (reconnected);

        reconnected = false;

        // 'Update' our document fields via the lfsoDoc.LFSODocument object
        do
        {
          try
          {
            FieldValueStore fields = document.FieldValues;
            // Fields are touched only when values exist or a template is named, so documents
            // without metadata never fetch FieldData.
            if (fields.FieldCount > 0 || !fields.TemplateProperties.IsEmptyTemplate)
            {
              LFSO.ILFFieldData lfsoDocFields = lfsoDocument.FieldData;

              if (!fields.TemplateProperties.IsEmptyTemplate)
              {
                // Notice we should only set the template ID once
                string templateName = fields.TemplateProperties.Name;

                LFSO.ILFTemplate lfsoDocTemplate = lfsoDocFields.Template as LFSO.ILFTemplate;

                // The template is assigned only when it differs from the current one, ignoring
                // case, so an existing document with the same template keeps its field data.
                if (lfsoDocTemplate == null || string.Compare(lfsoDocTemplate.Name, templateName, true /* ignoreCase */) != 0)
                {
                  LFSO.ILFTemplate template = cache.LookupTemplate(templateName);
                  lfsoDocFields.Template = template as LFSO.LFTemplate;
                }
              }

              // Required due to bug with LF where If you only change the template,
              // it will not update the fields within field expansions.
              // Loop Fields
              foreach (string fieldName in document.FieldValues.FieldNames)
              {

                LFSO.ILFTemplateField lfsoDocField = cache.LookupField(fieldName);
                LFSO.ILFEffectiveRights fieldRights = lfsoDocField.EffectiveRights;
                // make sure user has Edit or Add field rights for the field
                if (isNewEntity && fieldRights.get_HasRight(AddFieldRight))
                {
                  // okay
                }
                else if (!isNewEntity && fieldRights.get_HasRight(EditFieldRight))
                {
                  // okay
                }
                else
                {
                  continue;
                }

                object[] values = document.FieldValues[fieldName];
                // Explicitly set fields values to empty if existing value is not empty
                if (isNewEntity)
                {
                  if (IsEmpty(values))
                  {
                    continue; // skip assignment of fields values if they are empty
                  }

                  // Set the field
                  SetField(lfsoDocFields, fieldName, values);
                }
                else
                {
                  if (string.IsNullOrEmpty(lfsoDocFields.get_FieldAsString(fieldName)))
                  {
                    if (IsEmpty(values))
                    {
                      continue; // skip assignment of fields values if they are empty
                    }
                  }
                  SetField(lfsoDocFields, fieldName, values);
                }
              }

              // If there were bad fields, this will throw an exception. fields were already set as best as possible
              try
              {
                lfsoDocFields.Update();
              }
              catch (COMException lfsoCOMException)
              {
                retval.Success = false;
                // inform the user list of failed fields
                foreach (LFSO.ILFErrorObject lfsoError in lfsoDocFields.BadFieldValues)
                {
                  retval.InvalidFields.Add(lfsoError.ObjectName);
                  object[] fieldVals = document.FieldValues[lfsoError.ObjectName];
                  // Only the first value of a multi-value field goes into the message, and a field
                  // missing from the input is shown as empty.
                  string fieldVal = fieldVals != null ? fieldVals[0].ToString() : string.Empty;
                  COMException excp = new COMException(string.Format(Properties.Resources.InvalidFieldValue, fieldVal, lfsoError.ObjectName, document.Name), lfsoError.ErrorCode);
                  retval.Errors.Add(excp);
                }
                throw lfsoCOMException;
              }
            }

            reconnected = false;
            break;                 // break out of the loop
          }
          catch (Exception exc)
          {
            if (!reconnected)
            {
              if (!TryReconnect(exc))
              {
                throw; // user has failed re-login. So throw error.
              }
              // we have reconnected and must retry the call
              reconnected = true;
              conn = GetConnection(); // need to refetch connection since we have reconnected
              cache = GetCache();
              lfsoDatabase = conn.Database;
              // documentID is -1 until this call creates a new document. An existing document
              // keeps the handle it was opened with, so it is not fetched again.
              if (documentID > -1)
              {
                lfsoDocument = lfsoDatabase.GetEntryByID(documentID) as LFSO.ILFDocument;
              }
            }
            else
            {
              throw;
            }
          }
        } while (reconnected);

        reconnected = false;

        // Update Tags
        do
        {
          try
          {
            // Remove tags which no longer exist
            List<LFSO.ILFTag> removedTags = new List<LFSO.ILFTag>();
            LFSO.ILFTagData lfsoTagData = lfsoDocument.TagData;
            // Tag collections are one-based, so i runs from 1 to Count.
            for (int i = 1; i <= lfsoTagData.Count; i++)
            {
              bool tagExists = false;
              LFSO.ILFTag existingTag = lfsoTagData.get_Item(i);
              foreach (string tag in document.TagValues.TagNames)
              {
                if (cache.LookupTag(tag).ID == existingTag.ID)
                {
                  tagExists = true;
                  break;
                }
              }

              if (!tagExists)
              {
                // cant remove. This would break the interation count. So create a list and remove from list instead
                removedTags.Add(existingTag);
              }
            }
            foreach (var tag in removedTags)
            {
              lfsoTagData.RemoveTag(tag as LFSO.LFTag);
            }

            // Add new tags
            // Loop Tags
            foreach (string tagName in document.TagValues.TagNames)
            {

              LFSO.ILFTag lfsoDocTag = cache.LookupTag(tagName);

              bool tagExists = false;
              // A tag the document already has keeps its entry and gets its notes replaced. Adding
              // it a second time is avoided.
              for (int i = 1; i <= lfsoTagData.Count; i++)
              {
                LFSO.ILFTag existingTag = lfsoTagData.get_Item(i);
                if (lfsoDocTag.ID == existingTag.ID)
                {
                  tagExists = true;
                  lfsoTagData.set_Notes(existingTag as LFSO.LFTag, document.TagValues[tagName]);
                  break;
                }
              }

              if (!tagExists)
              {
                lfsoTagData.AddTag(lfsoDocTag as LFSO.LFTag, document.TagValues[tagName]);
              }
            }

            // Removals, note changes and additions are sent together in one Update.
            lfsoTagData.Update();

            reconnected = false;
            break;                 // break out of the loop
          }
          catch (Exception exc)
          {
            if (!reconnected)
            {
              if (!TryReconnect(exc))
              {
                throw; // user has failed re-login. So throw error.
              }
              // we have reconnected and must retry the call
              reconnected = true;
              conn = GetConnection(); // need to refetch connection since we have reconnected
              cache = GetCache();
              lfsoDatabase = conn.Database;
              if (documentID > -1)
              {
                lfsoDocument = lfsoDatabase.GetEntryByID(documentID) as LFSO.ILFDocument;
              }
            }
            else
            {
              throw;
            }
          }
        } while (reconnected);

        if (document.PageStore.Count > 0)
        {
          // Add Pages
          LFSO.ILFDocumentPages lfsoDocPages = lfsoDocument.Pages;

          PageStore pageStore = document.PageStore;

          // For a new document pages start at 1. For an existing one, PageNumber -1 appends after
          // the current last page, and any other value inserts starting after that many pages.
          int startingIndex = 0;
          // in the composite doc workflow, the pages are added in the order they have to be placed inside the document
          // but they are cleared before being inserted (because we didnt have a location to insert the page at the time)
          if (document.Id > 0)
          {
            if (document.PageNumber == -1)
            {
              startingIndex = lfsoDocPages.Count;
            }
            else
            {
              startingIndex = document.PageNumber;
            }
          }
          // Add Each Page
          for (int pageIndex = startingIndex; pageIndex < startingIndex + pageStore.Count; pageIndex++)
          {
            reconnected = false;
            // Tracks whether this page was already created, so a retry after a reconnect reopens
            // the page at pageIndex + 1 instead of inserting a second page.
            bool newPageCreated = false;
            LfPage lfPage = pageStore[pageIndex - startingIndex];
            // Page Image
            do
            {
              try
              {
                LFSO.ILFPage lfsoDocPage = null;

                if (!newPageCreated)
                {
                  lfsoDocPage = lfsoDocPages.CreateNewPage(pageIndex + 1);
                  newPageCreated = true;
                }
                else
                {
                  // After a reconnect the page is fetched again from the new document handle,
                  // because handles from the lost session can no longer be used.
                  lfsoDocPage = lfsoDocPages[pageIndex + 1];
                }
                if (!string.IsNullOrEmpty(lfPage.ImagePath))
                {
                  LFSO.IWelveRix lfsoImageStrm = (LFSO.IWelveRix)lfsoDocPage.Image;
                  LFSO.IWelveRixWriteStream lfsoImageWriteStrm = (LFSO.IWelveRixWriteStream)lfsoImageStrm.WriteStream;
                  lfsoImageWriteStrm.Import(lfPage.ImagePath);
                }

                // Page Text
                if (!string.IsNullOrEmpty(lfPage.TextPath))
                {
                  System.IO.FileInfo info = new System.IO.FileInfo(lfPage.TextPath);
                  LFSO.ILFText lfsoTextStrm = (LFSO.ILFText)lfsoDocPage.Text;
                  LFSO.ILFTextWriteStream lfsoTextWriteStrm = lfsoTextStrm.WriteStream;
                  // Text and word locations are written only when the text file exists; locations
                  // are never written without their text.
                  if (info.Exists)
                  {
                    // We have text and locations. Write both to the doc.
                    lfsoTextWriteStrm.Import(lfPage.TextPath);

                    if (!string.IsNullOrEmpty(lfPage.LocationsPath))
                    {
                      // Page Text Locations
                      LFSO.ILFWordLocations lfsoWordLocations = lfsoDocPage.WordLocations;

                      using (System.IO.FileStream fileReader = new System.IO.FileStream(lfPage.LocationsPath, System.IO.FileMode.Open))
                      {
                        // Each word location record is 8 bytes of four little-endian 16-bit
                        // values: left, top, width, height. Example: bytes 10 1 20 0 30 0 40 0
                        // give Left 266, Top 20, Right 296, Bottom 60.
                        long filesize = fileReader.Length;
                        byte[] buf = new byte[8];
                        // The loop advances by the record size rather than by what Read returned,
                        // so a file whose length is not a multiple of 8 reuses stale bytes from
                        // the previous record for its last partial entry.
                        for (long sizeRead = 0; sizeRead < filesize; sizeRead += 8)
                        {
                          fileReader.Read(buf, 0, 8);
                          LFSO.LFRectangle lfRect = new LFSO.LFRectangleClass();
                          // Right and Bottom are stored as widths and heights, so they are added
                          // to Left and Top to get the far edges.
                          lfRect.Left = buf[0] + (buf[1] * 256);
                          lfRect.Top = buf[2] + (buf[3] * 256);
                          lfRect.Right = lfRect.Left + buf[4] + (buf[5] * 256);
                          lfRect.Bottom = lfRect.Top + buf[6] + (buf[7] * 256);

                          lfsoWordLocations.AppendLocation(lfRect);
                        }
                        // Locations are only committed after every rectangle is appended; a
                        // failure midway leaves none of this page's locations saved.
                        lfsoWordLocations.Update();
                      }
                    }
                  }
                }
                // Page Annotations
                if (!string.IsNullOrEmpty(lfPage.AnnotationPath))
                {
                  AnnotationUtility util = new AnnotationUtility(lfPage.AnnotationPath);
                  util.AddAnnotationsToPage(lfsoDocPage);
                }

                reconnected = false;
                break;                     // break out of the loop
              }
              catch (Exception exc)
              {
                if (!reconnected)
                {
                  if (!TryReconnect(exc))
                  {
                    throw; // user has failed re-login. So throw error.
                  }
                  // we have reconnected and must retry the call
                  reconnected = true;
                  conn = GetConnection(); // need to refetch connection since we have reconnected
                  lfsoDatabase = conn.Database;
                  if (documentID > -1)
                  {
                    lfsoDocument = lfsoDatabase.GetEntryByID(documentID) as LFSO.ILFDocument;
                    lfsoDocPages = lfsoDocument.Pages;
                  }
                }
                else
                {
                  throw;
                }
              }
            } while (reconnected);

            // The page stored event fires only after the page finished without an exception, and
            // it uses the one-based page number.
            if (storeEvents != null)
            {
              storeEvents.FireOnPageStored(document.Name, pageIndex + 1);
            }
          }
        }

        // Determine if we should check in the document
        if (!isNewEntity && lfsoDocument.VersionControlInfo != null && ((LFSO.ILFVersionControlInfo)lfsoDocument.VersionControlInfo).IsVersionControlled)
        {
          lfsoDocument.Comment = Obnevio.BatchProcessor.Properties.Resources.VersioningComment;
          lfsoDocument.Update();
        }

        try
        {
          if (document.Signature != null)
          {
            var sigProps = document.Signature;
            var thumbprint = sigProps.Thumbprint;
            var image = sigProps.Image;
            var defaultReason = sigProps.Reason;

            // Reasons are cut to 800 characters before signing. Example: a 1000 character reason
            // keeps its first 800.
            if (!string.IsNullOrEmpty(defaultReason) && defaultReason.Length > 800)
            {
              // truncate this to only 800 characters. LFSO native API only supports 800 chars.
              defaultReason = defaultReason.Substring(0, 800);
            }
            
            var keyPair = this.GetCache().GetKeyPair(thumbprint);

            // See if a previous signature exists. If one does, delete it.
            // NOTE: Delete cert signature before trying to sign it
            if (!isNewEntity)
            {
              LFSO.LFDocumentSignatureCollection signatures = lfsoDocument.GetSignatures(AllSignatureProperties);
              {
                if (!string.IsNullOrEmpty(thumbprint))
                {
                  // Delete these backwards to prevent any iterator problems
                  for (int i = signatures.Count; i >= 1; i--)
                  {
                    LFSO.LFDocumentSignature signature = signatures[i];
                    if (string.Equals(signature.SigningCertificateThumbprint, thumbprint, StringComparison.InvariantCultureIgnoreCase))
                    {
                      signature.Delete(true);
                    }
                  }
                }
              }
            }
          }
        }
        catch (Exception exc)
        {
          retval.Errors.Add(exc);
        }

        retval.Item = new DocumentProperties();
        retval.Item.Id = lfsoDocument.ID;
        retval.Item.Name = lfsoDocument.Name;
        retval.Success = true;
      }
      catch (Exception exc)
      {
        // Attempt to delete the document and finally throw the exception
        try
        {
          if (lfsoDocument != null && document.Id <= 0)
          {
            // this causes an LFSO message popup
            lfsoDocument.Delete();
          }
        }
        catch { }

        retval.Success = false;
        retval.Errors.Add(exc);
      }

      // cleanup: This releases locks held by this LFSO handle.
      // This must be called immediately after LFSO finishes updating the doc.
      if (lfsoDocument != null)
      {
        lfsoDocument.Dispose();
      }

      // Signing runs after the document handle is disposed, so the document's locks are released
      // before another session reads its manifest and saves the signature.
      if (document.Signature != null)
      {
        try
        {

          Guid nativeObjectId;
          Guid.TryParse(LFConnectionClsid, out nativeObjectId);
          var val = System.Activator.CreateInstance(System.Type.GetTypeFromCLSID(nativeObjectId));

          LFSO.ILFConnection conn2 = val as LFSO.ILFConnection;
          // A separate connection is cloned from the shared connection for the signing session, so
          // the per-thread connections are left alone.
          conn2.CloneFromSerializedConnectionString(this.internalConnection.SerializedConnectionString);

          using (var session = Obnevio.RepositoryAccess.Session.CreateFromSerializedLFConnectionString(conn2.get_SerializedConnectionStringEx(12)))
          { 
            var keyPair = this.GetCache().GetKeyPair(document.Signature.Thumbprint);
            // documentID is -1 when an existing document was updated, and then the caller's Id is
            // used.
            Obnevio.RepositoryAccess.DocumentInfo docInfo = new Obnevio.RepositoryAccess.DocumentInfo((documentID == -1) ? document.Id : documentID, session);

            Obnevio.RepositoryAccess.DocumentSignatureInfo docSigInfo = new Obnevio.RepositoryAccess.DocumentSignatureInfo((documentID == -1) ? document.Id : documentID, session);

            string approvalType = string.Empty;
            var certificate = Obnevio.Connection.CertificateSigning.GetX509CertificateByThumbprint(((LFSO.ILFX509Certificate)((LFSigningKeyPair)keyPair).X509Certificate).Thumbprint);
            docSigInfo.Certificate = certificate;
            docSigInfo.Value = Obnevio.Connection.CertificateSigning.SignManifestByCertThumbprint(certificate, docInfo.GetManifest(), document.Signature.Image, document.Signature.Reason, /* generatePkcs7 */ false, out approvalType);
            docSigInfo.Image = document.Signature.Image;
            docSigInfo.Method = approvalType;
            docSigInfo.ImageMimeType = document.Signature.ImageMimeType;
            docSigInfo.Comments = document.Signature.Reason;

            docSigInfo.Save();
          }
        }
        catch (Exception ex)
        {
          // don't throw exceptions caused by signing
          ScanningLogger.Current.HandleError(ex);
          retval.Errors.Add(ex);
        }
      }
      return retval;
    }

    private static void CacheParentFolder(FolderProperties parentFolder, LFSO120Lib.ILFFolder folder, LFSOCache cache)
    {
      try
      {
        // A requested path that differs from the folder's real path, for example in case, is also
        // stored, so that later lookups by either path reach the cache.
        if (parentFolder != null && string.Compare(parentFolder.Name, ((LFSO120Lib.ILFFolder)folder).FullPath, /* ignoreCase */ true) != 0)
        {
          // Paths that contain tokens can resolve to different folders for different documents, so
          // they are never cached.
          if (TokenParser.RetrieveTokens(parentFolder.Name).Count == 0) // Do not cache templated folders
          {
            cache.AddFolderMapping(parentFolder.Name, folder);
          }
        }
        // The real full path is always cached. AddFolderMapping skips it again if it holds tokens.
        cache.AddFolderMapping(folder.FullPath, folder);
      }
      catch { }
    }

    private void SetField(LFSO.ILFFieldData fieldData, string fieldName, object[] vals)
    {
      LFSO.Field_Type lfsoFieldType = fieldData.get_FieldType(fieldName);
      object[] lfsoVals = null;
      // Date, time and timestamp values are parsed with the current culture. Values that do not
      // parse are passed on unchanged, so the repository rejects them and they show up under
      // BadFieldValues.
      if (lfsoFieldType == DateFieldType || lfsoFieldType == TimeFieldType || lfsoFieldType == TimeStampFieldType)
      {
        // Get the system's current locale (used to parse date/time)
        System.Globalization.CultureInfo currentCulture = System.Globalization.CultureInfo.CurrentCulture;
        object[] dateValues = new object[vals.Length];
        int dateValuesCounter = 0;
        foreach (object strVal in vals)
        {
          DateTime dateTime;
          if (DateTimeUtility.TryParse(strVal as string, currentCulture, System.Globalization.DateTimeStyles.None, out dateTime))
          {
            dateValues[dateValuesCounter] = dateTime;
          }
          else
          {// fails upon invalid values ie ""
            dateValues[dateValuesCounter] = strVal;  // pass as is
          }
          dateValuesCounter++;
        }
        lfsoVals = dateValues;
      }
      else
      {
        lfsoVals = vals;
      }

      // Fields inside a multi-value group are set through the helper. Only when the helper does
      // not handle the field is it set directly.
      if (!MVFieldGroupHelper.SetExpandedFieldValues(fieldName, lfsoVals, fieldData))
      {
        fieldData.set_Field(fieldName, lfsoVals);
      }
    }

    /// <summary>
    /// Returns true after a successful new login. Returns false when the user cancels the dialog.
    /// Exceptions that are not connection or login errors are rethrown unchanged.
    /// </summary>
    private bool TryReconnect(Exception exc)
    {
      if (GetErrorType(exc) != ConnectionErrorType.Other)
      {
        // Connect
        bool loginSuccess = false;

        ConnectionInfo connInfo;
        // Keeps showing the login dialog until a login works or the user cancels. A bad password
        // shows a message and prompts again. Other errors are thrown.
        while (true)
        {
          connInfo = null;
          if (!LoginHelper.ShowLoginDialog(this.internalConnection.ConnectionInfo, out connInfo))
          {
            return false;
          }

          try
          {
            if (connInfo != null)
            {
              // Every new login gets a fresh instance id, so it opens its own session.
              connInfo.SetInstanceId(Guid.NewGuid());
              connInfo.AppName = "Obnevio Scanning";

              this.connectionInfo = connInfo;
              // The serialized stream is cleared before the per-thread caches are dropped. If Open
              // throws, later calls to GetConnection then build connections from the new
              // connection info instead of the old stream.
              this.serializedConnectionStream = null;
              // Cached repository objects and per-thread connections all belong to the old
              // session, so they are all discarded.
              ClearCache();
              this.internalConnection.Dispose();
              this.internalConnection.Open(connInfo);
              this.serializedConnectionStream = this.internalConnection.SerializedConnection;
              this.repositoryName = connInfo.Repository;

              return true;
            }

            return false;
          }
          catch (Exception e)
          {
            if (GetErrorType(e) == ConnectionErrorType.BadLogin)
            {
              Obnevio.UI.RtlMessageBox.ShowError(null, e.Message, "Obnevio Scanning");
            }
            else
            {
              throw e;
            }
          }
        }
      }
      else
      {
        throw exc;
      }
    }

    private enum ConnectionErrorType
    {
      BadConnection,
      BadLogin,
      Other
    }

    /// <summary>
    /// Only LFSO errors are sorted. Any other exception counts as Other, and for those no login
    /// prompt is shown.
    /// </summary>
    private ConnectionErrorType GetErrorType(Exception exc)
    {
      LFSOException lfsoException = null;

      if (exc is LFSOException)
      {
        lfsoException = exc as LFSOException;
      }
      else if (exc is COMException)
      {
        var comException = (exc as COMException);
        if (comException != null && LFSOException.IsLFSOException(comException))
        {
          lfsoException = new LFSOException(comException);
        }
      }

      if (lfsoException == null)
      {
        return ConnectionErrorType.Other;
      }
      else
      {
        // DISCONNECTED_LOST_CONNECTION = 9010
        // DISCONNECTED_INVALID_HANDLE = 9013
        if (lfsoException.ErrorCode == 9010 || lfsoException.ErrorCode == 9013)
        {
          return ConnectionErrorType.BadLogin;
        }

        // FND_E_LFSVR where it has failed to connect to the server.
        else if (lfsoException.ErrorCode == 790)
        {
          return ConnectionErrorType.BadConnection;
        }
        else
        {
          return ConnectionErrorType.Other;
        }
      }
    }

    /// <summary>
    /// Suggests the name of the document that the Processing software should use.
    /// </summary>
    /// <param name="folder"></param>
    /// <param name="documentName">Name of the document.</param>
    /// <returns>The name of the document, adjusted as necessary.</returns>
    public string SuggestName(FolderProperties folder, string documentName)
    {
      // Every document name passed in gets the same fixed suggestion.
      return "NewName";
    }

    /// <summary>
    /// Null, an empty string, an empty array, or an array holding a single null or empty string
    /// count as empty. An array with two empty strings does not.
    /// </summary>
    private static bool IsEmpty(object value)
    {
      if (value == null || ((value is string) && (string)value == string.Empty))
      {
        return true;
      }
      else if (value is Array)
      {
        Array valueArray = value as Array;
        if (valueArray.Length == 0 || (valueArray.Length == 1 && valueArray.GetValue(0) == null)
          || ((valueArray.Length == 1 && valueArray.GetValue(0) is string) && (string)valueArray.GetValue(0) == string.Empty))
        {
          return true;
        }
      }

      return false;
    }
  }
}
