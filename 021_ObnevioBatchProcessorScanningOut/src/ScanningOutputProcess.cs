using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Xml;
using BPIClientLib;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.Scanning;
using static Obnevio.BatchProcessor.BPManager;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.Collections;
using Obnevio;

namespace Obnevio.BatchProcessor.Scanning.Output
{
    public class ScanningOutputProcess : ScanningOutputEvents, IBPOutputProcessEx, IDocumentStoreEvents
    {
        #region Private Variables

        private string fieldsPattern = Resources.DynamicFieldsTokenPattern;
        private PropertyBag properties;
        private BPProcessMode mode;
        private FolderProperties parentFolder = null;
        private IDocumentStore documentStore = null;

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the properties for this process.
        /// </summary>
        public virtual PropertyBag Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = new PropertyBag();
                }

                return properties;
            }
        }

        /// <summary>
        /// Load settings for the object from its XML.
        /// </summary>
        public void LoadProperties(IBPXMLMarkup pXMLMarkup)
        {
        }
        /// <summary>
        /// Save settings for the object to its XML.
        /// </summary>
        public void SaveProperties(IBPXMLMarkup pXMLMarkup)
        {
        }
        /// <summary>
        /// Drops the store and cached folder so the next Store builds a fresh store from the
        /// document class current at that time. Any failure from the store's ClearCache is ignored,
        /// including when no store exists yet, and both fields are still reset.
        /// </summary>
        public void ClearCache()
        {
            try
            {
                documentStore.ClearCache();
            }
            catch (Exception) { }
            finally
            {
                parentFolder = null;
                documentStore = null;
            }
        }
        /// <summary>
        /// Does a document store operation for the specified document.
        /// </summary>
        /// <param name="document">the document to be stored.</param>
        public void Store(object document)
        {
            // The store is created on first use and reused for every later document until
            // ClearCache.
            if (documentStore == null)
            {
                IConnectionFactory connectionFactory = ScanningApplication.ConnectionFactory;
                documentStore = connectionFactory.CreateDocumentStore(ScanSession.CurrentDocumentClass.ConnectionInfo); 
            }

            CreateDocumentOptions createDocumentOptions = new CreateDocumentOptions();
            createDocumentOptions.AutoRename = true;
            createDocumentOptions.IndexDocument = true;

            // XmlTextReader(string) takes a URL or file path, so document names where the XML is,
            // not the XML text.
            using (XmlTextReader reader = new XmlTextReader(document as string))
            {
                // Every Document element is stored in turn; an error on one is rethrown and stops
                // the rest.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element
                        && reader.Name == "Document")
                    {
                        DocumentProperties docProperties = new DocumentProperties();
                        docProperties.ReadXml(reader, Application.AppInfo.Version, null);

                        // The default is applied before token resolution so it also passes through
                        // it.
                        if (docProperties.Name == null)
                            docProperties.Name = Resources.DefaultDocumentName;

                        docProperties.Name = ResolveDynamicFieldTokens(docProperties.Name, docProperties.FieldValues);

                        try
                        {
                            // Backslashes become underscores, so "A\B" is stored as "A_B".
                            if (docProperties.Name.Contains(@"\"))
                                docProperties.Name = docProperties.Name.Replace(@"\", "_");
                        }
                        catch { }


                        // The folder is rebuilt when the document names a parent and none is cached
                        // or the cached one differs. Otherwise the cached name, possibly seeded
                        // through the Folder property, is resolved against this document's fields
                        // into a folder of this document only, so the cached name keeps its tokens.
                        // With neither, no folder is passed and the store uses the root folder. The
                        // document's unresolved name is compared with the cached name, which may
                        // already be resolved.
                        FolderProperties targetFolder = null;
                        if (docProperties.ParentFolder != null &&
                            (parentFolder == null || docProperties.ParentFolder.Name != parentFolder.Name))
                        {
                            parentFolder = new FolderProperties();
                            parentFolder.Name = ResolveDynamicFieldTokens(docProperties.ParentFolder.Name, docProperties.FieldValues);
                            targetFolder = parentFolder;
                        }
                        else if (parentFolder != null)
                        {
                            targetFolder = new FolderProperties();
                            targetFolder.Name = ResolveDynamicFieldTokens(parentFolder.Name, docProperties.FieldValues);
                        }

                        //Correct a problem where the template properties were not being created on the document being created.
                        if (docProperties.Template != null && !docProperties.Template.IsEmptyTemplate && docProperties.FieldValues.TemplateProperties.Id == -1)
                        {
                            // An Id of -1 marks the template properties as unset, so the
                            // document's template Id is copied in and both sides are flagged
                            // initialized.
                            docProperties.FieldValues.TemplateProperties.Id = docProperties.Template.Id;
                            docProperties.FieldValues.TemplateProperties.IsInitialized = true;
                            docProperties.Template.IsInitialized = true;
                        }

                        try
                        {
                            // An EntryID property makes this an append to an existing entry. The
                            // name is cleared and the entry is addressed by Id, with an optional
                            // PageNumber. A non-numeric value makes int.Parse throw, which is
                            // reported and rethrown below.
                            if (Properties.ContainsKey("EntryID"))
                            {
                                object EntryID = Properties["EntryID"];
                                
                                if (EntryID != null)
                                {
                                    //Reset Name, as ID is being used
                                    docProperties.Name = "";
                                    docProperties.Id = int.Parse(EntryID.ToString());
                                    
                                    if(Properties.ContainsKey("PageNumber"))
                                    {
                                        docProperties.PageNumber = int.Parse(Properties["PageNumber"].ToString());
                                    }
                                }
                            }

                            // Fires before the store call, with the page count read from the page
                            // store.
                            Fire_OnDocumentStarted(docProperties.Name, docProperties.PageStore.Count);

                            // Only live mode is passed as true. This instance is passed as the
                            // event sink so page progress comes back through FireOnPageStored.
                            DocumentStoreResult<DocumentProperties> result = documentStore.CreateDocument(docProperties, targetFolder, createDocumentOptions, this.mode == BPProcessMode.BPPM_LIVE, this);

                            int invalidFieldCount = result.InvalidFields.Count;

                            // A failed result throws its first error. A successful result with
                            // errors reports only the first as non-fatal and still fires
                            // OnDocumentStored.
                            if (!result.Success && result.Errors.Count > 0)
                            {
                                throw result.Errors[0];
                            }
                            else if (result.Errors.Count > 0)
                            {
                                Fire_OnError(docProperties.Name, result.Errors[0].Message, 0);
                            }

                            Fire_OnDocumentStored(docProperties.Name);
                        }
                        catch (COMException ce)
                        {
                            // COM failures report their HRESULT, others report 0. Both are
                            // rethrown so the caller sees the failure after the error event.
                            Fire_OnError(docProperties.Name, ce.Message, ce.ErrorCode);

                            throw;
                        }
                        catch (Exception ex)
                        {
                            Fire_OnError(docProperties.Name, ex.Message, 0);

                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each token whose name starts with the prefix by the first value of the field
        /// named by the rest. With prefix DF, token DFCustomer takes the first value of field
        /// Customer, or is removed when that field has no values. Null or empty input, or null
        /// field values, return the input unchanged.
        /// </summary>
        private string ResolveDynamicFieldTokens(string input, FieldValueStore fieldValues)
        {
            string output = input;

            if (!string.IsNullOrEmpty(input) && fieldValues != null)
            {
                foreach (TokenParserMatch tokenMatch in TokenParser.RetrieveTokens(input))
                {
                    // Replace removes every occurrence, so a repeated token is skipped once it has
                    // been replaced.
                    if (tokenMatch.TokenName.StartsWith(Resources.DynamicFieldsTokenPrefix) && output.Contains(tokenMatch.DelimitedFullTokenName))
                    {
                        string fieldName = tokenMatch.TokenName.Remove(0, Resources.DynamicFieldsTokenPrefix.Length);
                        if (fieldValues[fieldName] != null && fieldValues[fieldName].Length > 0)
                            output = output.Replace(tokenMatch.DelimitedFullTokenName, fieldValues[fieldName][0].ToString());
                        else
                            output = output.Replace(tokenMatch.DelimitedFullTokenName, string.Empty);
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Gets the value of the specified process property.
        /// </summary>
        /// <param name="Name">the process property</param>
        /// <returns>the property value</returns>
        public object get_Properties(string Name)
        {
            return Properties[Name];
        }
        /// <summary>
        /// Sets the value of the specified process property.
        /// </summary>
        /// <param name="Name">the process property</param>
        /// <param name="pVal">the property value</param>
        public void set_Properties(string Name, object pVal)
        {
            Properties[Name] = pVal;

            // The name check ignores case. A Folder value seeds the cached parent folder, so pVal
            // must not be null here.
            if (string.Compare("Folder", Name, true) == 0)
            {
                if (parentFolder == null)
                {
                    parentFolder = new FolderProperties();
                }
                parentFolder.Name = pVal.ToString();
            }

        }
        /// <summary>
        /// Retrieves the collection of property names available for the process component.
        /// </summary>
        /// <returns>collection of property names</returns>
        public object GetPropertyNames()
        {
            return Properties.Keys;
        }
        /// <summary>
        /// N/A.
        /// </summary>
        public string GetDocumentProperty(string bstrPropertyName)
        {
            return String.Empty;
        }

        /// <summary>
        /// N/A.
        /// </summary>
        public object GetDocumentPropertyNames()
        {
            return null;
        }
        /// <summary>
        /// Gets the token manager providing access to the token expressions declared in the component.
        /// </summary>
        /// <returns>token manager</returns>
        public IBPTokenManager GetTokenManager()
        {
            return null;
        }
        /// <summary>
        /// Gets or sets the process mode.
        /// </summary>
        public int Mode { set { mode = (BPProcessMode)value; } get { return (int)mode; } }
        /// <summary>
        /// Gets empty field.
        /// </summary>
        public string XML { get { return String.Empty; } }
        /// <summary>
        /// Returns the current type name.
        /// </summary>
        public string Name { get { return this.GetType().Name; } set { } }
        #endregion
        #region IBPOutputProcessEx IMPLEMENTATION 

        //*********************************************************
        //
        // START OF IBPOutputProcessEx IMPLEMENTATION 
        //
        //*********************************************************

        BPProcessMode IBPOutputProcessEx.Mode
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion

        //*********************************************************
        //
        // END OF IBPOutputProcessEx IMPLEMENTATION 
        //
        //*********************************************************

        #region IBPOutputProcessEx IMPLEMENTATION 

        //*********************************************************
        //
        // START OF IBPOutputProcessEx IMPLEMENTATION 
        //
        //*********************************************************

        /// <summary>   
        /// N/A.
        /// </summary>
        public void SetDocumentProperties(IBPDocumentEx pBPDocumentEx)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        /// <summary>
        /// Forwards page progress reported during CreateDocument as the OnPageStored event.
        /// </summary>
        public void FireOnPageStored(string documentName, int pageNumber)
        {
            Fire_OnPageStored(documentName, pageNumber);
        }
        //*********************************************************
        //
        // END OF IBPOutputProcessEx IMPLEMENTATION 
        //
        //*********************************************************

    }
}
