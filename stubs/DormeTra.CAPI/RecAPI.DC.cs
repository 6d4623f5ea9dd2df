// Stand-in for the document classification part of the OCR engine's flat C API
// (DormeTra.CAPI.RecAPI), which DormeTra.Objects (022) calls; see RecAPI.cs.
// A project keeps its classes, their training documents (a page of a file each) and the alien
// class, and saves them as XML to its project file. Training reads every document page into a
// signature: the page's words after the project's text processing (stop-words dropped,
// meta-word patterns replaced) and a 16x16 grey-level layout of the page. A text page is a page
// of a .txt file (pages separated by form feeds); any other file is loaded as an image, which has
// a layout but no words, as the stand-in recognises no characters. A page is classified by its
// similarity (0-100) to the nearest training signature of each class.
namespace DormeTra.CAPI
{
    using DormeTra.ArgTypes;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;

    public static partial class RecAPI
    {
        private const int GridSize = 16;

        private class DCProj
        {
            public string File;
            public uint Flags;
            public List<DCCls> Classes = new List<DCCls>();
            public DCCls Alien;
            public bool Changed, Trained;
            public int Threshold = 50;
            public int Classifier = (int)DOCCLASSIFIER.DCCLFR_COMBINED;
            /// <summary>MetaWords and StopWords elements, one per list and language (lang attribute).</summary>
            public List<XElement> WordLists = new List<XElement>();
            public Dictionary<string, DCResult> Cache;
        }

        private class DCCls
        {
            public IntPtr Handle;
            public DCProj Project;
            public string Name;
            public List<DCDoc> Documents = new List<DCDoc>();
        }

        private class DCDoc
        {
            public IntPtr Handle;
            public DCCls Class;
            public string File;
            public int Page;
            public DCSignature Signature;
        }

        /// <summary>A loaded page: its text (null for an image) and its layout.</summary>
        private class DCImage
        {
            public string Text;
            public float[] Grid;
        }

        private class DCSignature
        {
            public Dictionary<string, int> Words;
            public float[] Grid;
        }

        private class DCResult
        {
            public IntPtr Class;
            public uint Confidence;
            public CLASSIFY_INFO[] Matches;
            public bool Confident;
        }

        #region Pages and signatures

        private static RECERR LoadPage(string file, int page, out DCImage image)
        {
            image = null;
            if (string.IsNullOrEmpty(file) || page < 0)
                return RECERR.FREC_INVALID_PARAMETER;
            if (!File.Exists(file))
                return RECERR.FREC_FILE_NOT_FOUND;
            if (string.Equals(Path.GetExtension(file), ".txt", StringComparison.OrdinalIgnoreCase))
            {
                var pages = File.ReadAllText(file).Split('\f');
                if (page >= pages.Length)
                    return RECERR.FREC_INVALID_PARAMETER;
                image = new DCImage() { Text = pages[page] };
                return RECERR.FREC_OK;
            }
            try
            {
                using (var img = Image.FromFile(file))
                {
                    var dimension = new FrameDimension(img.FrameDimensionsList[0]);
                    if (page >= img.GetFrameCount(dimension))
                        return RECERR.FREC_INVALID_PARAMETER;
                    img.SelectActiveFrame(dimension, page);
                    using (var small = new Bitmap(img, GridSize, GridSize))
                    {
                        var grid = new float[GridSize * GridSize];
                        for (int i = 0; i < grid.Length; i++)
                        {
                            var c = small.GetPixel(i % GridSize, i / GridSize);
                            grid[i] = (c.R + c.G + c.B) / 765f;
                        }
                        image = new DCImage() { Grid = grid };
                    }
                }
                return RECERR.FREC_OK;
            }
            catch (Exception e) when (e is OutOfMemoryException || e is ArgumentException || e is ExternalException)
            {
                return RECERR.FREC_FILE_ERROR;
            }
        }

        /// <summary>The project's text processing of a text up to the given phase.</summary>
        private static List<string> ProcessText(DCProj p, string text, DCTextProcessorPhase phase)
        {
            var words = Regex.Matches(text, @"\S+").Cast<Match>().Select(m => Regex.Replace(m.Value, @"^[\p{P}\p{S}]+|[\p{P}\p{S}]+$", "").ToLowerInvariant()).Where(w => w.Length > 0).ToList();
            if (phase >= DCTextProcessorPhase.DCTP_STOPWORDS)
            {
                var stop = new HashSet<string>(p.WordLists.Where(l => l.Name == "StopWords").Elements().Select(e => ((string)e.Attribute("value")).ToLowerInvariant()));
                words.RemoveAll(stop.Contains);
            }
            if (phase >= DCTextProcessorPhase.DCTP_METAWORDS)
            {
                var meta = p.WordLists.Where(l => l.Name == "MetaWords").Elements().ToList();
                words = words.Select(w => (string)meta.Where(m => Regex.IsMatch(w, "^(?:" + (string)m.Attribute("pattern") + ")$", RegexOptions.IgnoreCase)).Select(m => m.Attribute("value")).FirstOrDefault() ?? w).ToList();
            }
            return words;
        }

        private static DCSignature Signature(DCProj p, DCImage image)
        {
            return new DCSignature()
            {
                Words = image.Text == null ? null : ProcessText(p, image.Text, DCTextProcessorPhase.DCTP_METAWORDS).GroupBy(w => w).ToDictionary(g => g.Key, g => g.Count()),
                Grid = image.Grid,
            };
        }

        /// <summary>Similarity 0-100 of two signatures by the classifier's features (words: cosine; layout: 1 - mean grey difference).</summary>
        private static uint Similarity(DCProj p, DCSignature a, DCSignature b)
        {
            double sum = 0;
            int n = 0;
            if (p.Classifier != (int)DOCCLASSIFIER.DCCLFR_LAYOUT && a.Words != null && b.Words != null)
            {
                double dot = a.Words.Where(w => b.Words.ContainsKey(w.Key)).Sum(w => (double)w.Value * b.Words[w.Key]);
                double norm = Math.Sqrt(a.Words.Values.Sum(v => (double)v * v) * b.Words.Values.Sum(v => (double)v * v));
                sum += norm == 0 ? 0 : dot / norm;
                n++;
            }
            if (p.Classifier != (int)DOCCLASSIFIER.DCCLFR_TEXT && a.Grid != null && b.Grid != null)
            {
                sum += 1 - a.Grid.Zip(b.Grid, (x, y) => Math.Abs(x - y)).Average();
                n++;
            }
            return n == 0 ? 0 : (uint)Math.Round(100 * sum / n);
        }

        #endregion Pages and signatures

        #region Classification

        private static uint BestMatch(DCProj p, DCCls c, DCSignature query, DCDoc except)
        {
            return c.Documents.Where(d => d != except && d.Signature != null).Select(d => Similarity(p, d.Signature, query)).DefaultIfEmpty(0u).Max();
        }

        /// <summary>
        /// Matches the signature against every class; the best class is accepted (confident) when
        /// it reaches the confidence threshold and beats the alien class, else the alien class is
        /// the answer. except leaves one training document out.
        /// </summary>
        private static DCResult Classify(DCProj p, DCSignature query, DCDoc except = null)
        {
            var r = new DCResult() { Matches = p.Classes.Select(c => new CLASSIFY_INFO() { classhandle = c.Handle, confidency = BestMatch(p, c, query, except) }).ToArray() };
            var best = r.Matches.OrderByDescending(m => m.confidency).FirstOrDefault();
            r.Confidence = best.confidency;
            r.Confident = best.classhandle != IntPtr.Zero && best.confidency >= p.Threshold && best.confidency > BestMatch(p, p.Alien, query, except);
            r.Class = r.Confident ? best.classhandle : p.Alien.Handle;
            return r;
        }

        private delegate RECERR PageSource(out DCImage image);

        private static RECERR Classify(int sid, IntPtr hProject, PageSource page, ref IntPtr hClass, ref uint confidence, ref CLASSIFY_INFO[] matches, ref bool isConfident, string cacheKey = null)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            if (!p.Trained)
                return RECERR.FREC_NOT_TRAINED;
            DCResult r;
            if (cacheKey == null || p.Cache == null || !p.Cache.TryGetValue(cacheKey, out r))
            {
                DCImage image;
                var err = page(out image);
                if (err != RECERR.FREC_OK)
                    return err;
                Setting(sid).Text = image.Text ?? string.Empty;
                r = Classify(p, Signature(p, image));
                if (cacheKey != null && p.Cache != null && p.Cache.Count < 1000)
                    p.Cache[cacheKey] = r;
            }
            hClass = r.Class;
            confidence = r.Confidence;
            matches = (CLASSIFY_INFO[])r.Matches.Clone();
            isConfident = r.Confident;
            return RECERR.FREC_OK;
        }

        public static RECERR kRecClassifyPage(int sid, IntPtr hProject, IntPtr hImage, ref IntPtr hClass, ref uint confidence, ref CLASSIFY_INFO[] matches, ref bool isConfident)
        {
            return Classify(sid, hProject, (out DCImage image) => (image = Get<DCImage>(hImage)) == null ? RECERR.FREC_INVALID_HANDLE : RECERR.FREC_OK, ref hClass, ref confidence, ref matches, ref isConfident);
        }

        public static RECERR kRecClassifyText(int sid, IntPtr hProject, string text, ref IntPtr hClass, ref uint confidence, ref CLASSIFY_INFO[] matches, ref bool isClassified)
        {
            return Classify(sid, hProject, (out DCImage image) => (image = text == null ? null : new DCImage() { Text = text }) == null ? RECERR.FREC_INVALID_PARAMETER : RECERR.FREC_OK, ref hClass, ref confidence, ref matches, ref isClassified);
        }

        public static RECERR kRecClassifyDocument(int sid, IntPtr hProject, string fileName, int page, ref IntPtr hClass, ref uint confidence, ref CLASSIFY_INFO[] matches, ref bool isConfident)
        {
            return Classify(sid, hProject, (out DCImage image) => LoadPage(fileName, page, out image), ref hClass, ref confidence, ref matches, ref isConfident, fileName + "|" + page);
        }

        private static bool IsAlien(DCCls c)
        {
            return c == null || c == c.Project.Alien;
        }

        /// <summary>
        /// Decides how a classification compares with the target (true) class. An open project
        /// accepts the predicted class only from the confidence threshold on; a closed one always.
        /// </summary>
        private static DCMatchDecision Decide(DCProjectType type, DCCls predicted, int confidence, DCCls target, int threshold, out DCCls selected)
        {
            bool accepted = !IsAlien(predicted) && (type == DCProjectType.DCPT_CLOSED || confidence >= threshold);
            selected = accepted ? predicted : null;
            if (accepted)
                return predicted == target ? DCMatchDecision.DCMD_CORRECT : IsAlien(target) ? DCMatchDecision.DCMD_FALSE_POSITIVE : DCMatchDecision.DCMD_MISCLASSIFIED;
            return IsAlien(target) ? DCMatchDecision.DCMD_REJECTED : DCMatchDecision.DCMD_FALSE_NEGATIVE;
        }

        public static RECERR kRecEvalDCMatchInfo(int projectType, IntPtr hPredictedClass, int confidenceLevel, IntPtr hTargetClass, int confidenceThr, out int matchDecision, out IntPtr hSelectedClass)
        {
            DCCls predicted = Get<DCCls>(hPredictedClass), target = Get<DCCls>(hTargetClass), selected;
            matchDecision = 0;
            hSelectedClass = IntPtr.Zero;
            if ((predicted == null && hPredictedClass != IntPtr.Zero) || (target == null && hTargetClass != IntPtr.Zero))
                return RECERR.FREC_INVALID_HANDLE;
            matchDecision = (int)Decide((DCProjectType)projectType, predicted, confidenceLevel, target, confidenceThr, out selected);
            hSelectedClass = selected == null ? IntPtr.Zero : selected.Handle;
            return RECERR.FREC_OK;
        }

        /// <summary>
        /// Classifies every training document against the others and gives the threshold (0-100)
        /// with the lowest weighted count of misclassified, false-negative and false-positive
        /// decisions.
        /// </summary>
        public static RECERR kRecCalculateBestDCConfidence(int sid, IntPtr hProject, double wMisClassified, double wFalseNegative, double wFalsePositive, ref int bestConf)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            if (wMisClassified < 0 || wFalseNegative < 0 || wFalsePositive < 0)
                return RECERR.FREC_INVALID_PARAMETER;
            if (!p.Trained)
                return RECERR.FREC_NOT_TRAINED;
            var tests = p.Classes.Concat(new[] { p.Alien }).SelectMany(c => c.Documents).Select(d => new { Doc = d, Result = Classify(p, d.Signature, d) }).ToList();
            double bestCost = double.MaxValue;
            for (int t = 0; t <= 100; t++)
            {
                double cost = 0;
                foreach (var test in tests)
                {
                    var best = test.Result.Matches.OrderByDescending(m => m.confidency).FirstOrDefault();
                    DCCls selected;
                    var decision = Decide(DCProjectType.DCPT_OPEN, Get<DCCls>(best.classhandle), (int)best.confidency, test.Doc.Class, t, out selected);
                    cost += decision == DCMatchDecision.DCMD_MISCLASSIFIED ? wMisClassified : decision == DCMatchDecision.DCMD_FALSE_NEGATIVE ? wFalseNegative : decision == DCMatchDecision.DCMD_FALSE_POSITIVE ? wFalsePositive : 0;
                }
                if (cost < bestCost)
                {
                    bestCost = cost;
                    bestConf = t;
                }
            }
            return RECERR.FREC_OK;
        }

        public static RECERR kRecSetDCCacheMode(IntPtr hProject, int mode)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            p.Cache = mode != 0 ? new Dictionary<string, DCResult>() : null;
            return RECERR.FREC_OK;
        }

        /// <summary>Classifies the page and appends each class's confidence to the project's log file, whose name it gives.</summary>
        public static RECERR kRecGetDCLogFileName(IntPtr hProject, string fileName, int page, ref string logFile)
        {
            IntPtr hClass = IntPtr.Zero;
            uint confidence = 0;
            CLASSIFY_INFO[] matches = null;
            bool confident = false;
            var err = kRecClassifyDocument(0, hProject, fileName, page, ref hClass, ref confidence, ref matches, ref confident);
            if (err != RECERR.FREC_OK)
                return err;
            var log = Path.ChangeExtension(Get<DCProj>(hProject).File, ".log");
            try
            {
                File.AppendAllLines(log, new[] { fileName + " page " + page + ": " + (confident ? Get<DCCls>(hClass).Name : "alien") }
                    .Concat(matches.Select(m => "  " + Get<DCCls>(m.classhandle).Name + " " + m.confidency)));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return RECERR.FREC_FILE_ERROR;
            }
            logFile = log;
            return RECERR.FREC_OK;
        }

        public static RECERR kRecGetDCClassifier(IntPtr hProject, out int classifier)
        {
            var p = Get<DCProj>(hProject);
            classifier = p == null ? 0 : p.Classifier;
            return p == null ? RECERR.FREC_INVALID_HANDLE : RECERR.FREC_OK;
        }

        public static RECERR kRecSetDCClassifier(IntPtr hProject, int classifier)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            if (!Enum.IsDefined(typeof(DOCCLASSIFIER), classifier))
                return RECERR.FREC_INVALID_PARAMETER;
            p.Classifier = classifier;
            Modified(p, false);
            return RECERR.FREC_OK;
        }

        public static RECERR kRecGetDCConfidenceThreshold(IntPtr hProject, ref int threshold)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            threshold = p.Threshold;
            return RECERR.FREC_OK;
        }

        public static RECERR kRecSetDCConfidenceThreshold(IntPtr hProject, int threshold)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            if (threshold < 0 || threshold > 100)
                return RECERR.FREC_INVALID_PARAMETER;
            p.Threshold = threshold;
            Modified(p, false);
            return RECERR.FREC_OK;
        }

        #endregion Classification

        #region Projects

        private static void Modified(DCProj p, bool retrain)
        {
            p.Changed = true;
            if (retrain)
            {
                p.Trained = false;
                if (p.Cache != null)
                    p.Cache.Clear();
            }
        }

        private static DCCls NewClass(DCProj p, string name)
        {
            var c = new DCCls() { Project = p, Name = name };
            c.Handle = NewHandle(c);
            return c;
        }

        private static DCDoc NewDocument(DCCls c, string file, int page)
        {
            var d = new DCDoc() { Class = c, File = file, Page = page };
            d.Handle = NewHandle(d);
            c.Documents.Add(d);
            return d;
        }

        public static RECERR kRecCreateDCProject(int sid, string projectFile, uint flags, ref IntPtr hProject)
        {
            if (string.IsNullOrEmpty(projectFile))
                return RECERR.FREC_INVALID_PARAMETER;
            var p = new DCProj() { File = Path.GetFullPath(projectFile), Flags = flags, Changed = true };
            p.Alien = NewClass(p, null);
            hProject = NewHandle(p);
            return RECERR.FREC_OK;
        }

        public static RECERR kRecOpenDCProject(int sid, string projectFile, ref IntPtr hProject)
        {
            if (string.IsNullOrEmpty(projectFile))
                return RECERR.FREC_INVALID_PARAMETER;
            if (!File.Exists(projectFile))
                return RECERR.FREC_FILE_NOT_FOUND;
            DCProj p;
            try
            {
                p = ProjectFromXml(XElement.Load(projectFile), Path.GetFullPath(projectFile));
            }
            catch (Exception e) when (e is System.Xml.XmlException || e is ArgumentNullException || e is FormatException)
            {
                return RECERR.FREC_FILE_ERROR;
            }
            if (p.Alien == null)
                return RECERR.FREC_FILE_ERROR;
            hProject = NewHandle(p);
            return RECERR.FREC_OK;
        }

        private static DCProj ProjectFromXml(XElement x, string file)
        {
            var p = new DCProj()
            {
                File = file,
                Flags = (uint)x.Attribute("flags"),
                Trained = (bool)x.Attribute("trained"),
                Threshold = (int)x.Attribute("threshold"),
                Classifier = (int)x.Attribute("classifier"),
                WordLists = x.Elements().Where(e => e.Name == "MetaWords" || e.Name == "StopWords").ToList(),
            };
            foreach (var xc in x.Elements().Where(e => e.Name == "Class" || e.Name == "AlienClass"))
            {
                var c = NewClass(p, (string)xc.Attribute("name"));
                if (xc.Name == "AlienClass")
                    p.Alien = c;
                else
                    p.Classes.Add(c);
                foreach (var xd in xc.Elements("Document"))
                {
                    var s = xd.Element("Signature");
                    NewDocument(c, (string)xd.Attribute("file"), (int)xd.Attribute("page")).Signature = s == null ? null : new DCSignature()
                    {
                        Words = s.Attribute("text") == null ? null : s.Elements("Word").ToDictionary(w => (string)w.Attribute("value"), w => (int)w.Attribute("count")),
                        Grid = s.Attribute("grid") == null ? null : ((string)s.Attribute("grid")).Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray(),
                    };
                }
            }
            return p;
        }

        private static XElement ProjectXml(DCProj p, Func<DCDoc, string> file)
        {
            Func<DCCls, XName, XElement> cls = (c, name) => new XElement(name, c.Name == null ? null : new XAttribute("name", c.Name),
                c.Documents.Select(d => new XElement("Document", new XAttribute("file", file(d)), new XAttribute("page", d.Page),
                    d.Signature == null ? null : new XElement("Signature",
                        d.Signature.Words == null ? null : new XAttribute("text", true),
                        d.Signature.Grid == null ? null : new XAttribute("grid", string.Join(" ", d.Signature.Grid.Select(v => v.ToString("R", CultureInfo.InvariantCulture)))),
                        d.Signature.Words == null ? null : d.Signature.Words.Select(w => new XElement("Word", new XAttribute("value", w.Key), new XAttribute("count", w.Value)))))));
            return new XElement("DCProject", new XAttribute("flags", p.Flags), new XAttribute("trained", p.Trained), new XAttribute("threshold", p.Threshold), new XAttribute("classifier", p.Classifier),
                p.Classes.Select(c => cls(c, "Class")), cls(p.Alien, "AlienClass"), p.WordLists);
        }

        public static RECERR kRecSaveDCProject(int sid, IntPtr hProject)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            try
            {
                ProjectXml(p, d => d.File).Save(p.File);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return RECERR.FREC_FILE_ERROR;
            }
            p.Changed = false;
            return RECERR.FREC_OK;
        }

        /// <summary>Writes a zip archive holding the project (project.xml) and its documents' files (documents/).</summary>
        public static RECERR kRecExportDCProject(int sid, IntPtr hProject, string exportFile)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            if (string.IsNullOrEmpty(exportFile))
                return RECERR.FREC_INVALID_PARAMETER;
            var docs = p.Classes.Concat(new[] { p.Alien }).SelectMany(c => c.Documents).ToList();
            Func<DCDoc, string> entry = d => "documents/" + docs.IndexOf(d) + "_" + Path.GetFileName(d.File);
            try
            {
                using (var zip = ZipFile.Open(exportFile, ZipArchiveMode.Create))
                {
                    using (var w = new StreamWriter(zip.CreateEntry("project.xml").Open()))
                        ProjectXml(p, entry).Save(w);
                    foreach (var d in docs)
                        zip.CreateEntryFromFile(d.File, entry(d));
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return e is FileNotFoundException ? RECERR.FREC_FILE_NOT_FOUND : RECERR.FREC_FILE_ERROR;
            }
            return RECERR.FREC_OK;
        }

        public static RECERR kRecCloseDCProject(IntPtr hProject)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            foreach (var c in p.Classes.Concat(new[] { p.Alien }))
            {
                c.Documents.ForEach(d => Free(d.Handle));
                Free(c.Handle);
            }
            Free(hProject);
            return RECERR.FREC_OK;
        }

        public static RECERR kRecIsDCProjectChanged(IntPtr hProject, ref bool changed)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            changed = p.Changed;
            return RECERR.FREC_OK;
        }

        public static RECERR kRecIsDCProjectTrained(IntPtr hProject, ref bool trained)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            trained = p.Trained;
            return RECERR.FREC_OK;
        }

        /// <summary>
        /// Reads every training document into its signature, calling the settings' progress
        /// callback after each; the callback stops training by returning an error.
        /// </summary>
        public static RECERR kRecTrainDCProject(int sid, IntPtr hProject)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            var docs = p.Classes.Concat(new[] { p.Alien }).SelectMany(c => c.Documents).ToList();
            if (!p.Classes.Any(c => c.Documents.Count > 0))
                return RECERR.FREC_NO_TRAINING_DATA;
            Modified(p, true);
            var cb = Setting(sid).Progress;
            for (int i = 0; i < docs.Count; i++)
            {
                DCImage image;
                var err = LoadPage(docs[i].File, docs[i].Page, out image);
                if (err != RECERR.FREC_OK)
                    return err;
                docs[i].Signature = Signature(p, image);
                var monitor = new PROGRESSMONITOR() { Percent = (i + 1) * 100 / docs.Count };
                err = cb == null ? RECERR.FREC_OK : cb(ref monitor);
                if (err != RECERR.FREC_OK)
                    return err;
            }
            p.Trained = true;
            return RECERR.FREC_OK;
        }

        public static RECERR kRecSetCBProgMon(int sid, PROGMON_CB cb)
        {
            Setting(sid).Progress = cb;
            return RECERR.FREC_OK;
        }

        /// <summary>The text of a page after the given phase of the project's text processing, words separated by spaces.</summary>
        public static RECERR kRecGetDCTextProcessorResult(IntPtr hProject, string fileName, int page, int phase, ref string text)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            if (!Enum.IsDefined(typeof(DCTextProcessorPhase), phase))
                return RECERR.FREC_INVALID_PARAMETER;
            DCImage image;
            var err = LoadPage(fileName, page, out image);
            if (err != RECERR.FREC_OK)
                return err;
            var s = image.Text ?? string.Empty;
            text = phase == (int)DCTextProcessorPhase.DCTP_ORIGINAL ? s : string.Join(" ", ProcessText(p, s, (DCTextProcessorPhase)phase));
            return RECERR.FREC_OK;
        }

        /// <summary>Warnings: classes without training documents, and an untrained project.</summary>
        public static RECERR kRecGetDCProjectWarnings(IntPtr hProject, ref string warnings)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            warnings = string.Join(Environment.NewLine, p.Classes.Where(c => c.Documents.Count == 0).Select(c => "Class '" + c.Name + "' has no documents.")
                .Concat(p.Trained ? new string[0] : new[] { "The project is not trained." }));
            return RECERR.FREC_OK;
        }

        public static RECERR kRecGetImgFileExtensions(IMF_FORMAT format, out string extensions)
        {
            extensions = format == IMF_FORMAT.IMF_ANY ? "bmp;gif;jpg;jpeg;png;tif;tiff;txt" : string.Empty;
            return format == IMF_FORMAT.IMF_ANY ? RECERR.FREC_OK : RECERR.FREC_INVALID_PARAMETER;
        }

        #endregion Projects

        #region Meta and stop words

        private static RECERR GetWords(IntPtr hProject, string list, LANGUAGES lang, ref string xml)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            var l = p.WordLists.FirstOrDefault(e => e.Name == list && (string)e.Attribute("lang") == lang.ToString());
            xml = new XElement(list, l == null ? null : l.Elements()).ToString();
            return RECERR.FREC_OK;
        }

        /// <summary>Replaces the list of the language with the given elements (MetaWord value/pattern, StopWord value).</summary>
        private static RECERR SetWords(IntPtr hProject, string list, LANGUAGES lang, string xml)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            XElement l = null;
            if (xml != null)
            {
                try
                {
                    l = XElement.Parse("<" + list + ">" + xml + "</" + list + ">");
                    foreach (var e in l.Elements())
                        if (e.Name != list.TrimEnd('s') || e.Attribute("value") == null || (list == "MetaWords" && !IsPattern((string)e.Attribute("pattern"))))
                            return RECERR.FREC_INVALID_PARAMETER;
                }
                catch (System.Xml.XmlException)
                {
                    return RECERR.FREC_INVALID_PARAMETER;
                }
                l.SetAttributeValue("lang", lang.ToString());
            }
            p.WordLists.RemoveAll(e => e.Name == list && (string)e.Attribute("lang") == lang.ToString());
            if (l != null && l.HasElements)
                p.WordLists.Add(l);
            Modified(p, true);
            return RECERR.FREC_OK;
        }

        private static bool IsPattern(string pattern)
        {
            try
            {
                return pattern != null && Regex.Match("", pattern) != null;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public static RECERR kRecGetDCMetaWords(IntPtr hProject, LANGUAGES lang, ref string xml)
        {
            return GetWords(hProject, "MetaWords", lang, ref xml);
        }

        public static RECERR kRecSetDCMetaWords(IntPtr hProject, LANGUAGES lang, string xml)
        {
            return SetWords(hProject, "MetaWords", lang, xml);
        }

        public static RECERR kRecClearDCMetaWords(IntPtr hProject, LANGUAGES lang)
        {
            return SetWords(hProject, "MetaWords", lang, null);
        }

        public static RECERR kRecGetDCStopWords(IntPtr hProject, LANGUAGES lang, ref string xml)
        {
            return GetWords(hProject, "StopWords", lang, ref xml);
        }

        public static RECERR kRecSetDCStopWords(IntPtr hProject, LANGUAGES lang, string xml)
        {
            return SetWords(hProject, "StopWords", lang, xml);
        }

        public static RECERR kRecClearDCStopWords(IntPtr hProject, LANGUAGES lang)
        {
            return SetWords(hProject, "StopWords", lang, null);
        }

        #endregion Meta and stop words

        #region Classes and documents

        public static RECERR kRecGetFirstDCClass(IntPtr hProject, ref IntPtr hClass)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            hClass = p.Classes.Count == 0 ? IntPtr.Zero : p.Classes[0].Handle;
            return RECERR.FREC_OK;
        }

        public static RECERR kRecGetNextDCClass(IntPtr hClass, ref IntPtr hNext)
        {
            var c = Get<DCCls>(hClass);
            if (c == null || IsAlien(c))
                return RECERR.FREC_INVALID_HANDLE;
            int i = c.Project.Classes.IndexOf(c) + 1;
            hNext = i < c.Project.Classes.Count ? c.Project.Classes[i].Handle : IntPtr.Zero;
            return RECERR.FREC_OK;
        }

        public static RECERR kRecGetDCAlienClassHandle(IntPtr hProject, ref IntPtr hClass)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            hClass = p.Alien.Handle;
            return RECERR.FREC_OK;
        }

        /// <summary>Adds a class; an existing empty class of the name is given instead, a name in use by a class with documents is refused.</summary>
        public static RECERR kRecAddDCClass(IntPtr hProject, string className, ref IntPtr hClass)
        {
            var p = Get<DCProj>(hProject);
            if (p == null)
                return RECERR.FREC_INVALID_HANDLE;
            var c = p.Classes.FirstOrDefault(k => k.Name == className);
            if (string.IsNullOrEmpty(className) || (c != null && c.Documents.Count > 0))
                return RECERR.FREC_INVALID_PARAMETER;
            if (c == null)
            {
                p.Classes.Add(c = NewClass(p, className));
                Modified(p, false);
            }
            hClass = c.Handle;
            return RECERR.FREC_OK;
        }

        public static RECERR kRecDeleteDCClass(IntPtr hClass)
        {
            var c = Get<DCCls>(hClass);
            if (c == null || IsAlien(c))
                return RECERR.FREC_INVALID_HANDLE;
            c.Project.Classes.Remove(c);
            c.Documents.ForEach(d => Free(d.Handle));
            Free(hClass);
            Modified(c.Project, true);
            return RECERR.FREC_OK;
        }

        public static RECERR kRecAddDCDocument(int sid, IntPtr hClass, string fileName, int page, ref IntPtr hDocument)
        {
            var c = Get<DCCls>(hClass);
            if (c == null)
                return RECERR.FREC_INVALID_HANDLE;
            if (string.IsNullOrEmpty(fileName) || page < 0)
                return RECERR.FREC_INVALID_PARAMETER;
            if (!File.Exists(fileName))
                return RECERR.FREC_FILE_NOT_FOUND;
            hDocument = NewDocument(c, Path.GetFullPath(fileName), page).Handle;
            Modified(c.Project, true);
            return RECERR.FREC_OK;
        }

        public static RECERR kRecMoveDCDocument(IntPtr hDocument, IntPtr hClass)
        {
            var d = Get<DCDoc>(hDocument);
            var c = Get<DCCls>(hClass);
            if (d == null || c == null)
                return RECERR.FREC_INVALID_HANDLE;
            if (c.Project != d.Class.Project)
                return RECERR.FREC_INVALID_PARAMETER;
            d.Class.Documents.Remove(d);
            c.Documents.Add(d);
            d.Class = c;
            Modified(c.Project, true);
            return RECERR.FREC_OK;
        }

        /// <summary>Loads the document's page; the image handle stays valid for the process.</summary>
        public static RECERR kRecLoadDCImg(int sid, IntPtr hDocument, ref IntPtr hImage)
        {
            var d = Get<DCDoc>(hDocument);
            if (d == null)
                return RECERR.FREC_INVALID_HANDLE;
            DCImage image;
            var err = LoadPage(d.File, d.Page, out image);
            if (err != RECERR.FREC_OK)
                return err;
            Setting(sid).Text = image.Text ?? string.Empty;
            hImage = NewHandle(image);
            return RECERR.FREC_OK;
        }

        #endregion Classes and documents
    }
}
