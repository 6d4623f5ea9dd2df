namespace DormeTra.Objects
{
    using DormeTra.ArgTypes;
    using DormeTra.CAPI;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Security;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// A document classification project
    /// </summary>
    public class DCProject : IDisposable
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SettingCollection settings;

        private int trainingConfidence;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int sid { get => settings != null ? settings.settingID : 0; }

        /// <summary>
        /// create a new DC project
        /// </summary>
        /// <param name="projectFile">file path to project</param>
        [SecuritySafeCritical]
        internal DCProject(string projectFile, uint flags, SettingCollection settings = null)
            : base()
        {
            // Settings must be assigned first because sid reads it and is 0 while settings is
            // still null.
            this.Settings = settings;
            CSDKException.Check(RecAPI.kRecCreateDCProject(sid, projectFile, flags, ref hProject));
        }

        internal IntPtr hProject = IntPtr.Zero;

        [SecuritySafeCritical]
        internal DCProject(IntPtr handle, SettingCollection settings = null)
            : base()
        {
            // Takes the handle as is, and this object closes it on Dispose.
            hProject = handle;
            this.Settings = settings;
        }

        /// <summary>
        /// Get Display language for DC metadata/stopwords
        /// </summary>
        /// <param name="langID"></param>
        /// <returns></returns>
        [SecuritySafeCritical]
        public static string GetUILanguage(string langID)
        {
            string ret = langID;
            LANGUAGES str;
            // Enum.TryParse is case-sensitive here and also accepts numeric strings, so digits
            // reach LanguageInfo as a LANGUAGES value. Anything else is returned unchanged.
            if (Enum.TryParse<LANGUAGES>(langID, out str))
            {
                ret = DormeTra.CAPI.Settings.LanguageInfo(str).EnglishName;
            }
            return ret;
        }

        [SecuritySafeCritical]
        internal static void EvalDCMatchInfo(DCProjectType projectType, DCClass hDCPredictedClass, int confidenceLevel, DCClass hDCTargetClass, int confidenceThr, out DCMatchDecision DCMatchDecision, out DCClass DCSelectedClass)
        {
            DCMatchDecision = DCMatchDecision.DCMD_UNDEFINED;
            DCSelectedClass = null;
            IntPtr ptrDCSelectedClass;
            int intDCMatchDecision;
            // Null classes reach the engine as IntPtr.Zero.
            CSDKException.Check(RecAPI.kRecEvalDCMatchInfo((int)projectType, (hDCPredictedClass == null ? IntPtr.Zero : hDCPredictedClass.hClass), confidenceLevel, (hDCTargetClass == null ? IntPtr.Zero : hDCTargetClass.hClass), confidenceThr, out intDCMatchDecision, out ptrDCSelectedClass));
            try
            {
                DCMatchDecision = (DCMatchDecision)intDCMatchDecision;
            }
            catch { }
            // The selected class is wrapped even when the engine returns IntPtr.Zero, unlike the
            // classify methods, which give null in that case.
            DCSelectedClass = new DCClass(ptrDCSelectedClass);
        }

        [SecuritySafeCritical]
        public static DCProject Open(string projectFile, uint flags, SettingCollection settings = null)
        {
            IntPtr hProject = IntPtr.Zero;
            // With no settings the engine opens the project under setting ID 0, while the returned
            // object gets a fresh SettingCollection whose ID all later calls use.
            CSDKException.Check(RecAPI.kRecOpenDCProject(settings == null ? 0 : settings.settingID, projectFile, ref hProject));
            return new DCProject(hProject, settings);
        }

        #region Base methods

        [SecuritySafeCritical]
        internal static List<string> GetSupportedExtension(IMF_FORMAT format)
        {
            string temp;
            CSDKException.Check(RecAPI.kRecGetImgFileExtensions(format, out temp));
            List<string> ret = new List<string>();
            // Outer spaces and semicolons are stripped first so a trailing ';' does not add an
            // empty entry. Example: " TIF;tif ;JPG; " becomes ["jpg", "tif"] after lower-casing,
            // Distinct and Sort.
            temp = temp.Trim().Trim(';');
            // An empty string from the engine still yields one empty entry.
            string[] splitarr = temp.Split(';');
            foreach (string eachstr in splitarr)
            {
                // ToLower uses the current culture.
                ret.Add(eachstr.Trim().ToLower());
            }
            ret = ret.Distinct().ToList();
            ret.Sort();
            return ret;
        }

        /// <summary>
        /// Get file extensions for known image file formats
        /// </summary>
        [SecuritySafeCritical]
        internal static List<string> GetSupportedExtension()
        {
            return GetSupportedExtension(IMF_FORMAT.IMF_ANY);
        }

        /// <summary>
        /// Save the digital classifier project.
        /// </summary>
        [SecuritySafeCritical]
        internal void Save()
        {
            CSDKException.Check(RecAPI.kRecSaveDCProject(sid, hProject));
        }

        /// <summary>
        /// Export the digital classifier project as an Archive file.
        /// </summary>
        /// <param name="exportFile">Destination file path</param>
        [SecuritySafeCritical]
        internal void Export(string exportFile)
        {
            CSDKException.Check(RecAPI.kRecExportDCProject(sid, hProject, exportFile));
        }

        /// <summary>
        /// Check if the project have been changed since last save.
        /// </summary>
        [SecuritySafeCritical]
        internal bool IsChanged()
        {
            bool ischanged = false;
            CSDKException.Check(RecAPI.kRecIsDCProjectChanged(hProject, ref ischanged));
            return ischanged;
        }

        /// <summary>
        /// Check if the project is trained.
        /// </summary>
        [SecuritySafeCritical]
        internal bool IsTrained()
        {
            bool istrained = false;
            CSDKException.Check(RecAPI.kRecIsDCProjectTrained(hProject, ref istrained));
            return istrained;
        }

        /// <summary>
        /// Train the classifier by creating training signatures from all training images in the project's document hierarchy. When this method is called, the previous training signatures, if any, are deleted.
        /// It's the first step of creating training signatures. The second step would be to find the used confidence threshold in training.
        /// </summary>
        internal int TrainingConfidence
        {
            [SecuritySafeCritical]
            get { return trainingConfidence; }
            [SecuritySafeCritical]
            private set { trainingConfidence = value; }
        }

        /// <summary />
        [SecuritySafeCritical]
        internal void Train()
        {
            // Training replaces any earlier training signatures of the project.
            var err = RecAPI.kRecTrainDCProject(sid, hProject);
            CSDKException.Check(err);
            CSDKException.Check(err);
        }

        /// <summary>
        /// To calculate the overall confidence we follow a simple probabilistic approach. The outcome of a voter is modeled as a binomial experiment, which succeeds when the voter classifies a document correctly and fails, when it misclassifies a document.
        /// By applying a simple supervised learning algorithm, the probability distribution of a successful outcome is determined for each distance level. Each voter is contributed to to the overall classification decision accordingly.
        /// </summary>
        /// <remarks>
        /// More precisely, let c be a confidence threshold, Vc the set of all matches of the voter with distance lower than c and S(D,Vc) the different scores they voted for a single document D. F(D) is the voter's prediction, the one with the highest score.
        /// Two probabilities are estimated by applying the training set,
        /// pc, the a priori probability that the prediction F of voter V is correct, and pc(Q) the a priori probability that query Q, will be correctly classified based on classifications of other queries.
        /// pc is estimated by just the number of queries classified correctly, divided by all queries.
        /// pc(Q), is estimated based on the distribution of all queries Q' out of the learning set, with the distance of S(Q, F(Q)) to
        /// F(Q) being greater or equal to the distance of S(Q', F(Q')) to F(Q').
        /// </remarks>
        /// <param name="wMisClassified">weight for correct classification ( greater than or equal to zero)</param>
        /// <param name="wFalseNegative">weight for false-negative case( greater than or equal to zero)</param>
        /// <param name="wFalsePositive"> weight for false-positive case ( greater than or equal to zero)</param>
        /// <returns>return the system confidence</returns>
        [SecuritySafeCritical]
        internal int CalculateBestConfidence(double wMisClassified, double wFalseNegative, double wFalsePositive)
        {
            int bestConf = -1;
            // Fails early with InvalidOperationException instead of asking the engine to calibrate
            // an untrained project.
            if (!IsTrained()) { throw new InvalidOperationException("Project is not trained."); }
            // bestConf stays -1 only if the engine does not write it.
            CSDKException.Check(RecAPI.kRecCalculateBestDCConfidence(settings.settingID, hProject, wMisClassified, wFalseNegative, wFalsePositive, ref bestConf));
            return bestConf;
        }

        /// <summary>
        /// Confidence threshold: including queries with dissimilarities less than or equal to the threshold, from total set.
        /// </summary>
        public int ConfidenceThreshold
        {
            [SecuritySafeCritical]
            get
            {
                int confidenceThreshold = 0;
                // Read from the engine on each access, because nothing is cached here.
                CSDKException.Check(RecAPI.kRecGetDCConfidenceThreshold(hProject, ref confidenceThreshold));
                return confidenceThreshold;
            }
            [SecuritySafeCritical]
            set { CSDKException.Check(RecAPI.kRecSetDCConfidenceThreshold(hProject, value)); }
        }

        /// <summary>
        /// Get processed text from the project. For test and debugging purposes.
        /// </summary>
        /// <param name="fileName">image file name</param>
        /// <param name="page">page index</param>
        /// <param name="phase">processing phase</param>
        /// <returns>filtered text</returns>
        [SecuritySafeCritical]
        internal string ProcessedText(string fileName, int page, DCTextProcessorPhase phase)
        {
            string s = string.Empty;
            CSDKException.Check(RecAPI.kRecGetDCTextProcessorResult(hProject, fileName, page, (int)phase, ref s));
            return s;
        }

        #endregion Base methods

        /// <summary>
        /// Set the address of a progress monitoring callback function.
        /// </summary>
        /// <remarks>
        ///  If a progress monitoring callback function exists for this engine, <paramref name="cb"/> will override it. No such function is defined initially.
        ///  <note type="tip">
        ///  Use the <paramref name="cb"/> parameter to pass an address of your function. Application must set <paramref name="cb"/> to NULL, when the callback is not longer valid.
        ///  </note>
        /// </remarks>
        /// <param name="cb">Address of your callback function.</param>
        public void SetProgCB(PROGMON_CB cb)
        {
            // The callback is registered under the project's setting ID, not under its handle.
            CSDKException.Check(RecAPI.kRecSetCBProgMon(sid, cb));
        }

        /// <summary>
        /// Classifies the page with multiple matching statistics.
        /// All classes are tested by evaluating their training signature(base class and extended class) against the page.
        /// The class with the smallest distance (best match) or highest confidence is chosen.
        /// If the smallest distance calculated is still larger than the system confidence (the maximum distance for accepting any class), the alien-class is chosen.
        /// For match statistics, all confidences of all matched signatures against the page are taken into account,
        /// along with those between the base class signature and the extended class signature of the winner class.
        /// </summary>
        /// <param name="page">Specify a page that contains the document to be classified.</param>
        /// <param name="bestClass">Best matching class of document in page.</param>
        /// <param name="confidence">Classification confidence.</param>
        /// <param name="isConfident">If <see langword="true"/>, matching is confident. if <see langword="false"/>, class is no better than the highest match for alien class.</param>
        /// <returns>match probabiliy for all classes in project</returns>
        [SecuritySafeCritical]
        public List<DCMatch> ClassifyPage(Page page, out DCClass bestClass, out uint confidence, out bool isConfident)
        {
            CLASSIFY_INFO[] matches = default(CLASSIFY_INFO[]);
            IntPtr hClass = IntPtr.Zero;
            confidence = 0;
            isConfident = false;
            // Holds the Page's monitor during the engine call, so other threads that lock the same
            // Page wait until it returns.
            lock (page)
            {
                CSDKException.Check(RecAPI.kRecClassifyPage(sid, hProject, page.Handle, ref hClass, ref confidence, ref matches, ref isConfident));
            }
            // A zero handle means there is no best class, reported as null rather than as an empty
            // wrapper.
            if (hClass == IntPtr.Zero)
                bestClass = null;
            else
                bestClass = new DCClass(hClass);
            var ret = new List<DCMatch>();
            // One DCMatch per engine entry, in the engine's order. Iterating requires the engine
            // to return a non-null array even when nothing matches.
            foreach (var match in matches)
            {
                DCMatch tmp = new DCMatch()
                {
                    Class = new DCClass(match.classhandle),
                    Confidence = match.confidency
                };
                ret.Add(tmp);
            }
            return ret;
        }

        internal DOCCLASSIFIER Classifiers
        {
            [SecuritySafeCritical]
            get
            {
                int val;
                CSDKException.Check(RecAPI.kRecGetDCClassifier(hProject, out val));
                return (DOCCLASSIFIER)val;
            }
            [SecuritySafeCritical]
            set
            {
                CSDKException.Check(RecAPI.kRecSetDCClassifier(hProject, (int)value));
            }
        }

        private bool isCaching;

        /// <summary>
        /// Caching the classification results for images to avoid recomputation.
        /// Maximum 1000 results will be cached for this project.
        /// True to switch on classification-result caching
        /// </summary>
        internal bool IsCaching
        {
            [SecuritySafeCritical]
            get
            {
                return isCaching;
            }
            [SecuritySafeCritical]
            set
            {
                // The engine is called only on a change. The field starts false, so a first
                // assignment of false makes no call.
                if (isCaching != value)
                {
                    RecAPI.kRecSetDCCacheMode(hProject, value ? 1 : 0);
                    isCaching = value;
                }
            }
        }

        /// <summary>
        /// Classify a text.
        /// </summary>
        /// <param name="pText">Text to classify</param>
        /// <param name="bestClass">On output, best matching class ot the text</param>
        /// <param name="confidence">On output, the confidence</param>
        /// <param name="isClassified">On output, True when the class confidence is lower than then system confidence</param>
        /// <returns>Table of matching confidence for all classes in the project</returns>
        [SecuritySafeCritical]
        public List<DCMatch> ClassifyText(string pText, out DCClass bestClass, out uint confidence, out bool isClassified)
        {
            CLASSIFY_INFO[] matches = default(CLASSIFY_INFO[]);
            IntPtr hClass = IntPtr.Zero;
            confidence = 0;
            isClassified = false;
            // Same result mapping as ClassifyPage, but no lock is taken because no Page object is
            // shared.
            CSDKException.Check(RecAPI.kRecClassifyText(sid, hProject, pText, ref hClass, ref confidence, ref matches, ref isClassified));
            if (hClass == IntPtr.Zero)
                bestClass = null;
            else
                bestClass = new DCClass(hClass);
            var ret = new List<DCMatch>();
            foreach (var match in matches)
            {
                DCMatch tmp = new DCMatch()
                {
                    Class = new DCClass(match.classhandle),
                    Confidence = match.confidency
                };
                ret.Add(tmp);
            }
            return ret;
        }

        /// <summary>
        /// Classify a document
        /// </summary>
        /// <param name="fileName">Image file to classify from.</param>
        /// <param name="nPage">Index of the page to classify</param>
        /// <param name="bestClass">On output the best matching class</param>
        /// <param name="confidence">On output the confidence.</param>
        /// <param name="isConfident">On output true means confidence value of bestmatched class is above the "alien class" level.</param>
        /// <returns>Table of matching confidence for all classes in the project</returns>
        [SecuritySafeCritical]
        public List<DCMatch> ClassifyDocument(string fileName, int nPage, out DCClass bestClass, out uint confidence, out bool isConfident)
        {
            CLASSIFY_INFO[] matches = default(CLASSIFY_INFO[]);
            IntPtr hClass = IntPtr.Zero;
            confidence = 0;
            isConfident = false;
            // Same result mapping as ClassifyPage. The engine reads the file itself, so no lock is
            // taken.
            CSDKException.Check(RecAPI.kRecClassifyDocument(sid, hProject, fileName, nPage, ref hClass, ref confidence, ref matches, ref isConfident));
            if (hClass == IntPtr.Zero)
                bestClass = null;
            else
                bestClass = new DCClass(hClass);
            var ret = new List<DCMatch>();
            foreach (var match in matches)
            {
                DCMatch tmp = new DCMatch()
                {
                    Class = new DCClass(match.classhandle),
                    Confidence = match.confidency
                };
                ret.Add(tmp);
            }
            return ret;
        }

        /// <summary>
        /// Exports additional detailed data for test documents that are target of document classification (This data is written into the log file, if any).
        /// </summary>
        /// <param name="fileName">Name of the test image.</param>
        /// <param name="page">Page number in the test image to export data for.</param>
        /// <returns>Returns additional detailed data deposited for test documents in the current project.</returns>
        [SecuritySafeCritical]
        internal string GetLogForTestDoc(string fileName, int page)
        {
            string s = string.Empty;
            CSDKException.Check(RecAPI.kRecGetDCLogFileName(hProject, fileName, page, ref s));
            return s;
        }

        /// <summary />
        public SettingCollection Settings
        {
            [SecuritySafeCritical]
            get { return this.settings; }
            [SecuritySafeCritical]
            set
            {
                // Null is replaced with a new collection, so sid and settings.settingID never meet
                // null after construction.
                this.settings = value == null ? new SettingCollection() : value;
            }
        }

        #region Meta words

        /// <summary>
        /// Get meta-words
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        [SecuritySafeCritical]
        internal List<DCMetaWord> GetMetaWords(LANGUAGES lang)
        {
            string xml_s_data = string.Empty;
            CSDKException.Check(RecAPI.kRecGetDCMetaWords(hProject, lang, ref xml_s_data));
            try
            {
                XElement xElement = GetWordXElement(xml_s_data);
                List<DCMetaWord> ret = new List<DCMetaWord>();
                // Every child node is cast to XElement. A text or comment node, or a missing
                // attribute, throws and the catch returns an empty list, so one bad entry discards
                // the whole list.
                foreach (XElement eachMetaWord in xElement.Nodes())
                {
                    ret.Add(new DCMetaWord() { Value = eachMetaWord.Attribute("value").Value, Pattern = eachMetaWord.Attribute("pattern").Value });
                }
                return ret;
            }
            catch (Exception)
            {
                // Parse failures, including empty XML, yield an empty list instead of an
                // exception. Engine errors above still go through Check.
                return new List<DCMetaWord>();
            }
        }

        /// <summary>
        /// Clear all current meta-word list for corresponding LanguageType.
        /// </summary>
        /// <param name="lang"></param>
        [SecuritySafeCritical]
        internal void ClearMetaWords(LANGUAGES lang)
        {
            CSDKException.Check(RecAPI.kRecClearDCMetaWords(hProject, lang));
        }

        /// <summary>
        /// Set meta-words
        /// </summary>
        /// <param name="lang"></param>
        /// <param name="list"></param>
        [SecuritySafeCritical]
        internal void SetMetaWords(LANGUAGES lang, List<DCMetaWord> list)
        {
            // Each item becomes a MetaWord element with value and pattern attributes under a
            // MetaWords root. A null Value or Pattern makes the XAttribute constructor throw.
            XElement xMetaWords = new XElement("MetaWords", list.Select((i) => new XElement("MetaWord", new XAttribute("value", i.Value), new XAttribute("pattern", i.Pattern))));
            // Only the children are sent, without the MetaWords root. An empty list sends an empty
            // string.
            string xml_s_data = GetInnerXml(xMetaWords);
            CSDKException.Check(RecAPI.kRecSetDCMetaWords(hProject, lang, xml_s_data));
        }

        #endregion Meta words

        #region Stop words

        /// <summary>
        /// Get Stop-words
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        [SecuritySafeCritical]
        internal List<DCStopWord> GetStopWords(LANGUAGES lang)
        {
            string xml_s_data = string.Empty;
            CSDKException.Check(RecAPI.kRecGetDCStopWords(hProject, lang, ref xml_s_data));
            try
            {
                XElement xElement = GetWordXElement(xml_s_data);
                List<DCStopWord> ret = new List<DCStopWord>();
                // Same rule as for meta-words: any malformed child discards the whole list.
                foreach (XElement eachMetaWord in xElement.Nodes())
                {
                    ret.Add(new DCStopWord() { Word = eachMetaWord.Attribute("value").Value });
                }
                return ret;
            }
            catch (Exception)
            {
                return new List<DCStopWord>();
            }
        }

        /// <summary>
        /// Clear all current stop-words list for corresponding LanguageType.
        /// </summary>
        /// <param name="lang"></param>
        [SecuritySafeCritical]
        internal void ClearStopWords(LANGUAGES lang)
        {
            CSDKException.Check(RecAPI.kRecClearDCStopWords(hProject, lang));
        }

        /// <summary>
        /// Set Stop-words
        /// </summary>
        /// <param name="lang"></param>
        /// <param name="list"></param>
        [SecuritySafeCritical]
        internal void SetStopWords(LANGUAGES lang, List<DCStopWord> list)
        {
            // Each word becomes a StopWord element with a value attribute. Only the inner markup
            // reaches the engine, so the StopWords root is never sent.
            XElement xMetaWords = new XElement("StopWords", list.Select((i) => new XElement("StopWord", new XAttribute("value", i.Word))));
            string xml_s_data = GetInnerXml(xMetaWords);
            CSDKException.Check(RecAPI.kRecSetDCStopWords(hProject, lang, xml_s_data));
        }

        /// <summary>
        /// Return word element
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        internal static XElement GetWordXElement(string xml)
        {
            // Throws XmlException on malformed or empty text, and the callers catch it.
            return XElement.Parse(xml);
        }

        /// <summary>
        /// Gets Inner Xml
        /// </summary>
        /// <param name="xElement"></param>
        /// <returns></returns>
        internal static string GetInnerXml(XElement xElement)
        {
            XmlReader xmlReader = xElement.CreateReader();
            // MoveToContent puts the reader on the root element, so ReadInnerXml returns its
            // children without the root tag.
            xmlReader.MoveToContent();
            return xmlReader.ReadInnerXml();
        }

        #endregion Stop words

        #region Classes

        /// <summary />
        public List<DCClass> Classes
        {
            [SecuritySafeCritical]
            get
            {
                var ret = new List<DCClass>();
                var hClass = IntPtr.Zero;
                // Classes form an engine-side chain. The first handle is fetched, then each handle
                // is replaced by its successor until the engine returns IntPtr.Zero. An empty
                // project yields an empty list.
                CSDKException.Check(RecAPI.kRecGetFirstDCClass(hProject, ref hClass));
                while (hClass != IntPtr.Zero)
                {
                    ret.Add(new DCClass(hClass));
                    // hClass is both the input and, through ref, the output of this call.
                    CSDKException.Check(RecAPI.kRecGetNextDCClass(hClass, ref hClass));
                }
                return ret;
            }
        }

        internal DCClass AlienClass
        {
            [SecuritySafeCritical]
            get
            {
                IntPtr ptrclasshandle = IntPtr.Zero;
                CSDKException.Check(RecAPI.kRecGetDCAlienClassHandle(hProject, ref ptrclasshandle));
                // Wrapped without a zero-handle check.
                return new DCClass(ptrclasshandle);
            }
        }

        /// <summary>
        /// Add a new class to the project.
        /// </summary>
        /// <param name="className"></param>
        /// <returns>Return new or existing empty class</returns>
        [SecuritySafeCritical]
        internal DCClass AddClass(string className)
        {
            var hClass = IntPtr.Zero;
            // Per its summary, this may return an existing empty class of that name instead of a
            // new one.
            CSDKException.Check(RecAPI.kRecAddDCClass(hProject, className, ref hClass));
            return new DCClass(hClass);
        }

        /// <summary>
        /// Delete this class from the project.
        /// </summary>
        /// <param name="dcClass"></param>
        /// <returns></returns>
        [SecuritySafeCritical]
        internal void DeleteClass(DCClass dcClass)
        {
            CSDKException.Check(RecAPI.kRecDeleteDCClass(dcClass.hClass));
        }
        #endregion Classes

        #region Document

        /// <summary>
        /// Adds a class with the specified base class name to project.
        /// </summary>
        /// <param name="toClass">Class to add</param>
        /// <param name="fileName">Name of the image file the feature vectors are to be extracted from.</param>
        /// <param name="page">Index of the page within the image file to extract the feature vectors from.</param>
        /// <returns>New created DCDocument</returns>
        [SecuritySafeCritical]
        internal DCDocument AddDocument(DCClass toClass, string fileName, int page)
        {
            var hDocument = IntPtr.Zero;
            CSDKException.Check(RecAPI.kRecAddDCDocument(sid, toClass.hClass, fileName, page, ref hDocument));
            return new DCDocument(hDocument);
        }

        /// <summary>
        /// Move Document from one class to another in the poroject.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="toClass"></param>
        [SecuritySafeCritical]
        internal void MoveDocument(DCDocument document, DCClass toClass)
        {
            CSDKException.Check(RecAPI.kRecMoveDCDocument(document.hDocument, toClass.hClass));
        }

        #endregion Document

        #region Load Image

        /// <summary>
        /// Load the image from document's file/page and perform basic preprocessing to prepare it for later analysis.
        /// </summary>
        /// <param name="document">the document whose image will be loaded</param>
        /// <returns>Returns engine image handle</returns>
        [SecuritySafeCritical]
        internal Page CreatePage(DCDocument document)
        {
            var hImage = IntPtr.Zero;
            var err = RecAPI.kRecLoadDCImg(sid, document.hDocument, ref hImage);
            CSDKException.Check(err);
            // Page.CreatePage wraps the loaded image with this project's settings.
            var img = Page.CreatePage(hImage, settings);
            CSDKException.Check(err);
            return img;
        }
        #endregion Load Image

        /// <summary>
        /// Get digital classifier project warnings.
        /// </summary>
        internal string Warnings
        {
            [SecuritySafeCritical]
            get
            {
                string dcProjectWarnings = string.Empty;
                CSDKException.Check(RecAPI.kRecGetDCProjectWarnings(hProject, ref dcProjectWarnings));
                return dcProjectWarnings;
            }
        }

        #region IDisposeable Members

        /// <summary />
        [SecuritySafeCritical]
        public void Dispose()
        {
            Dispose(true);
            // The handle is already closed, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        /// <summary />
        [SecuritySafeCritical]
        protected virtual void Dispose(bool disposing)
        {
            // Zeroing the handle after close lets Dispose run again without closing it twice.
            // disposing is not consulted, so the finalizer closes the handle too.
            if (hProject != IntPtr.Zero)
                RecAPI.kRecCloseDCProject(hProject);
            hProject = IntPtr.Zero;
        }

        /// <summary />
        [SecuritySafeCritical]
        ~DCProject()
        {
            // Runs Dispose(false), which still closes the engine handle.
            Dispose(false);
        }

        #endregion IDisposeable Members
    }
}
