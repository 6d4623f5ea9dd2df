/*
 * Tests that drive the scanning program end to end against a repository built fresh for each test
 * by TestRepository.Connect, which also points LFSO_SERVERS at that repository's folder.
 * RunProgram is the shared harness: it starts the application on an STA thread, waits for the main
 * window to be visible, runs the test's callback there, and closes the window. Every exception and
 * every ShowError report is collected and asserted absent on the calling thread. Store builds a
 * two-page document and has the session processor store it. The tests then check the result
 * through their own connection and the repository's files on disk. Basic mode runs in a separate
 * application domain through BasicModeRun.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using LFSO120Lib;
using Obnevio;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.BatchProcessor.Scanning;
using Tests.Scanning;
using Xunit;

namespace Tests.Repository
{
    /// <summary>The repository jobs as the program runs them, on a repository made for each test.</summary>
    [Collection("Main window")]
    public class RepositoryJobsTests
    {
        /// <summary>
        /// Starts the program with the arguments and runs it; shown runs once its window is shown,
        /// then the window closes. No error may be reported meanwhile.
        /// </summary>
        internal static void RunProgram(Action shown, params string[] args)
        {
            // Written on the worker thread and read only after Join, which orders the two
            // accesses. A later failure overwrites an earlier one.
            Exception error = null;
            var reported = new System.Collections.Generic.List<Exception>();
            // Attached before the program starts, so errors reported during start-up count as
            // well. It is detached before the checks at the end.
            EventHandler<Obnevio.ErrorEventArgs> report = (sender, e) => reported.Add(e.Exception);
            Obnevio.Project.BaseProject.ShowError += report;
            // The repository information is read again, not kept from a program run before in this process.
            LfApiProvider.Shutdown();
            // app.Run blocks until the main window closes, so the program gets its own thread. The
            // STA apartment set below is what Windows Forms needs for its message loop.
            var thread = new Thread(() =>
            {
                try
                {
                    // As in the other Parse calls, the argument list begins with the program name,
                    // followed by the test's arguments.
                    ScanningApplication app = StartTests.CreateApplication(StartTests.Parse(new[] { "ZalriRa.exe" }.Concat(args).ToArray()));
                    // A Windows Forms timer ticks on the thread running the message loop, so shown
                    // runs on the UI thread once app.Run is pumping. Polling every 200 ms waits
                    // until MainForm exists and is visible.
                    var timer = new System.Windows.Forms.Timer { Interval = 200 };
                    timer.Tick += (sender, e) =>
                    {
                        Form form = BPManager.Instance.MainForm;
                        if (form == null || !form.Visible)
                            return;
                        // Stopped before shown runs, so a tick during a nested message loop, such
                        // as a dialog opened by shown, cannot start shown a second time.
                        timer.Stop();
                        try
                        {
                            shown();
                        }
                        catch (Exception ex)
                        {
                            // Kept rather than rethrown, so the window below is still closed and
                            // the thread can end. Otherwise Join would only time out.
                            error = ex;
                        }
                        form.Close();
                    };
                    timer.Start();
                    app.Run();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Waits up to 90,000 ms for the run to end after the window closes, or for start-up to
            // fail.
            Assert.True(thread.Join(90000), "the main window did not close");
            Obnevio.Project.BaseProject.ShowError -= report;
            Assert.Null(error);
            Assert.Empty(reported);
        }

        /// <summary>
        /// A fresh repository, then a connection as scanner to server docs, repository Records. The
        /// returned factory creates the providers and stores the tests use.
        /// </summary>
        private static IConnectionFactory Login()
        {
            TestRepository.Connect();
            return ConnectionManager.CreateConnection(new ScanningConnectionFactory(), "docs", "Records", "scanner", new SecureString("secret"), false, false, null, false, true);
        }

        [Fact]
        public void ClientMode_ConnectsThroughTheSessionTheClientHandsOverInAFile()
        {
            // An open session whose serialized connection string is handed to the program in a
            // temporary file named by -connstring.
            LFConnectionClass client = TestRepository.Connect();
            string file = Path.GetTempFileName();
            File.WriteAllText(file, client.SerializedConnectionString);

            ScanningApplication app = StartTests.CreateApplication(StartTests.Parse("ZalriRa.exe", "-connstring", file, "-c"));

            Assert.Equal(ConnectionMode.Client, app.Settings.CommandLine.ConnectionMode);
            Assert.Equal("Records", app.Settings.CommandLine.Repository);
            // The program deletes the handed-over file once it has read it.
            Assert.False(File.Exists(file));
            // CreateApplication leaves the static ConnectionFactory set to the client-mode
            // connection, so the provider reaches the same repository.
            using (IRepositoryInfoProvider provider = ScanningApplication.ConnectionFactory.CreateRepositoryInformationProvider(null))
                Assert.Equal("Records", provider.RepositoryName);
        }

        [Fact]
        public void Login_WithASerializedConnection_ConnectsWhileTheSessionLasts()
        {
            LFConnectionClass client = TestRepository.Connect();
            string serialized = client.SerializedConnectionString;
            Exception reported = null;
            EventHandler<Obnevio.ErrorEventArgs> handler = (sender, e) => reported = e.Exception;

            // While the client's session is alive, the serialized string passed directly logs in
            // and an application is created.
            Assert.NotNull(StartTests.CreateApplication(StartTests.Parse("ZalriRa.exe", "-login", "-connstring", serialized, "-c")));
            client.Terminate();
            // Attached only after the first start, so only the failed second start's report is
            // captured. The failure surfaces as a null application plus this report, not as a
            // thrown exception.
            Obnevio.Project.BaseProject.ShowError += handler;
            try
            {
                Assert.Null(StartTests.CreateApplication(StartTests.Parse("ZalriRa.exe", "-login", "-connstring", serialized, "-c")));
            }
            finally
            {
                Obnevio.Project.BaseProject.ShowError -= handler;
            }
            Assert.Equal(9013, new LFSOException((System.Runtime.InteropServices.COMException)reported).ErrorCode);
        }

        [Fact]
        public void InfoProvider_ListsTheRepositorysVolumesTemplatesFieldsAndTags()
        {
            // The expected lists come straight from TestRepository.Xml: one volume, one template,
            // two fields and one tag.
            using (IRepositoryInfoProvider provider = Login().CreateRepositoryInformationProvider(null))
            {
                Assert.Equal(new[] { "Scans" }, provider.Volumes.Select(v => v.Name));
                Assert.Equal(new[] { "Invoice" }, provider.Templates.Select(t => t.Name));
                Assert.Equal(new[] { "Amount", "Vendor" }, provider.Fields.Select(f => f.Name));
                Assert.Equal(new[] { "Confidential" }, provider.Tags.Select(t => t.Name));

                // The lower-case name still finds Invoice, so the lookup ignores case. Id 3 and
                // the Numeric type of Amount (Type='Number') come from the repository XML.
                TemplateProperties invoice = provider.RetrieveFullTemplate(new TemplateProperties { Name = "invoice" }, true, true);
                Assert.Equal(3, invoice.Id);
                Assert.Equal(new[] { "Amount", "Vendor" }, invoice.Fields.Select(f => f.Name));
                Assert.Equal(Obnevio.ComponentModel.FieldType.Numeric, invoice.Fields[0].Type);

                // A volume is found by id when it has no name; one that does not exist is reported so.
                Assert.Equal("Scans", provider.UpdateVolume(new VolumeProperties { Id = 2, Name = string.Empty }).Item.Name);
                // Draft is not in the repository, so the update reports failure instead of
                // throwing.
                Assert.False(provider.UpdateTag(new TagProperties { Name = "Draft" }).Success);
            }
        }

        [Fact]
        public void FieldProperties_ReadsBackTheFieldsItWrote()
        {
            var text = new StringWriter();
            // Both fields are written inside one Fields element, so the output is a single
            // well-formed document.
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                writer.WriteStartElement("Fields");
                new FieldProperties { Name = "Amount", GroupId = 8 }.WriteXml(writer, null);
                new FieldProperties { Name = "Vendor", GroupId = 7, ListValues = new[] { "North", "South" } }.WriteXml(writer, null);
                writer.WriteEndElement();
            }
            var fields = new System.Collections.Generic.List<FieldProperties>();
            using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
            {
                // Scans every node and hands each FieldProperties element to ReadXml. This relies
                // on WriteXml writing one such element per field.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "FieldProperties")
                    {
                        var field = new FieldProperties();
                        field.ReadXml(reader, null, null);
                        fields.Add(field);
                    }
                }
            }

            Assert.Equal(new[] { "Amount", "Vendor" }, fields.Select(f => f.Name));
            Assert.Equal(new[] { 8, 7 }, fields.Select(f => f.GroupId));
            Assert.Equal(new[] { "North", "South" }, fields[1].ListValues);
        }

        [Fact]
        public void CreateDocument_StoresTheDocumentWhenTheUserLogsInAgainAfterTheConnectionIsLost()
        {
            IDocumentStore store = Login().CreateDocumentStore(null);
            var scans = new FolderProperties { Name = @"\Scans" };
            // Stored while the first session is still alive, so no login is asked for.
            Assert.True(store.CreateDocument(new DocumentProperties { Name = "First" }, scans, new CreateDocumentOptions(), false, null).Success);
            // The repository ends its sessions; the user logs in again when asked.
            foreach (string session in Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("LFSO_SERVERS"), "docs", "Records", ".sessions")))
                File.Delete(session);
            DocumentStoreResult<DocumentProperties> second = null;
            var document = new DocumentProperties { Name = "Second", Volume = new VolumeProperties { Name = "Scans" } };
            // Dialog runs the store call and answers the login dialog it expects to open. The
            // password is entered and the dialog accepted, after which the store goes ahead under
            // the new session.
            Tests.UI.MainWindow.Dialog<Obnevio.LoginWinFormsUserControl.LoginDialog>(() => second = store.CreateDocument(document, scans, new CreateDocumentOptions(), false, null), dialog =>
            {
                dialog.Password.Text = "secret";
                dialog.DialogResult = DialogResult.OK;
            });

            Assert.True(second.Success);
            Assert.Equal("Second", second.Item.Name);
        }

        /// <summary>
        /// Basic mode runs in an application domain of its own, so that its commands, menus and
        /// toolbars stay apart from those of the Standard windows opened in this process. The
        /// repository client library is entered in this domain's class-id table first (under Mono
        /// its classes are entered once, in the first domain that loads it).
        /// </summary>
        [Fact]
        public void BasicMode_StartsWithTheRepositorysDefaultVolumeAndOpensItsWindow()
        {
            TestRepository.Connect();
            // The new domain gets the current domain's setup, so it resolves the same assemblies
            // and configuration.
            AppDomain domain = AppDomain.CreateDomain("Basic mode", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // BasicModeRun derives from MarshalByRefObject, so this is a proxy and Start
                // executes inside the new domain. Only its string array comes back.
                var run = (BasicModeRun)domain.CreateInstanceAndUnwrap(typeof(BasicModeRun).Assembly.FullName, typeof(BasicModeRun).FullName);
                string[] seen = run.Start();
                // Expects two Scans entries: the settings' volume, then the toolbar box's only
                // choice. The failure message shows what was seen, including an exception's text
                // from Start.
                Assert.True(seen.SequenceEqual(new[] { "Scans", "Scans" }), string.Join(" | ", seen));
            }
            finally
            {
                // Unloading drops the commands, menus and toolbars Basic mode created in that
                // domain.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>Starts Basic mode; the settings' volume, then the choices of the volume box on its toolbar.</summary>
        public class BasicModeRun : MarshalByRefObject
        {
            /// <remarks>A failure comes back as its text (the test framework's exceptions stay in this domain).</remarks>
            public string[] Start()
            {
                // The environment variable is process-wide, so this new repository is the one the
                // program started below reads.
                TestRepository.Connect();
                string[] seen = null;
                try
                {
                    RunProgram(() =>
                    {
                        Assert.IsType<Obnevio.BatchProcessor.Scanning.Basic.BasicApplication>(BPManager.Application);
                        // The settings' volume name comes first, then every string choice of each
                        // combo box on the toolbars in the top panels of the main form's
                        // ToolStripContainers.
                        seen = new[] { ScanSettings.Current.Volume.Name }.Concat(BPManager.Instance.MainForm.Controls.OfType<ToolStripContainer>().SelectMany(c => c.TopToolStripPanel.Controls.OfType<ToolStrip>())
                            .SelectMany(t => t.Items.OfType<ToolStripComboBox>()).SelectMany(c => c.Items.Cast<string>())).ToArray();
                    }, "-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "secret", "-b");
                }
                catch (Exception ex)
                {
                    return new[] { ex.ToString() };
                }
                return seen;
            }
        }

        /// <summary>
        /// A document of the session's document class, in a folder, with its page images made in
        /// a folder of its own; the program stores it. Null when it was stored, else what the
        /// program wrote in its output pane.
        /// </summary>
        private static string Store(string name, Action<ScanningDocument> fill)
        {
            // A uniquely named folder per call keeps the page files of separate stores apart.
            string pages = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pages-" + Guid.NewGuid().ToString("N"))).FullName;
            ScanningDocument document = (ScanningDocument)ScanSession.CurrentDocumentClass.CreateDocument();
            document.Name = name;
            document.Volume = ScanSettings.Current.Volume;
            // Two blank 40×60 PNG pages, named Page 1 and Page 2, each backed by its own file.
            foreach (int n in new[] { 1, 2 })
            {
                string file = Path.Combine(pages, n + ".png");
                using (var bitmap = new Bitmap(40, 60))
                    bitmap.Save(file, ImageFormat.Png);
                document.Add(new Obnevio.BatchProcessor.ComponentModel.Page { Name = "Page " + n, ImageFile = file });
            }
            // fill runs after the pages are added, so it can refer to document[0] and its image
            // folder.
            fill(document);
            // The folder path plus the document name gives the entry path the tests read back,
            // such as \Scans\2024\Invoice 18.
            new Folder { Name = @"\Scans\2024" }.Add(document);
            // On failure, the text of the output viewer's first control is returned as the reason.
            return BPManager.Instance.SessionProcessor.StoreItem(document) ? null : ((Control)BPManager.Instance.OutputViewer).Controls[0].Text;
        }

        /// <summary>
        /// The same server, repository and credentials as Login, given on the command line.
        /// </summary>
        private static readonly string[] LoginArgs = { "-login", "-s", "docs", "-r", "Records", "-u", "scanner", "-pw", "secret", "-c" };

        [Fact]
        public void StoreItem_StoresTheDocumentWithItsPagesFieldsAndTagsInTheRepository()
        {
            LFConnectionClass connection = TestRepository.Connect();
            string notStored = "not run";
            VolumeProperties volume = null;
            RunProgram(() =>
            {
                volume = ScanSettings.Current.Volume;
                notStored = Store("Invoice 18", document =>
                {
                    document.Template = TemplateDesignHelper.GetFullTemplate(new TemplateProperties { Name = "Invoice" });
                    document.Fields.FieldValueStore["Amount"] = new object[] { "18.5" };
                    document.Tags.TagValueStore["Confidential"] = "until paid";
                    // The annotation file sits next to the first page's image and is closed before
                    // storing, so the note is on disk when the program reads it.
                    document[0].AnnotationFile = Path.Combine(Path.GetDirectoryName(document[0].ImageFile), "1.annotations");
                    var annotations = new Obnevio.BatchProcessor.ComponentModel.LFSO92.AnnotationUtility(document[0].AnnotationFile);
                    annotations.AddAnnotations(new[] { new Obnevio.UI.StickyNoteAnnotation { X = 5, Y = 9, Text = "Paid" } });
                    annotations.Close();
                });
            }, LoginArgs);

            Assert.Null(notStored);
            Assert.Equal("Scans", volume.Name);
            var stored18 = (ILFDocument)connection.Database.GetEntryByPath(@"\Scans\2024\Invoice 18");
            Assert.Equal(2, stored18.Pages.Count);
            Assert.Equal("18.5", stored18.FieldData.get_FieldAsString("Amount"));
            Assert.Equal("Invoice", stored18.FieldData.Template.Name);
            Assert.Equal("Confidential", stored18.TagData.get_Item(1).Name);
            Assert.Equal("until paid", stored18.TagData.get_Notes((LFTag)stored18.TagData.get_Item(1)));
            // Stored page images and annotations go to the volume's folder on disk. Two PNG files
            // and one XML annotation file holding the note are expected there.
            string volumeFolder = Path.Combine(Environment.GetEnvironmentVariable("LFSO_SERVERS"), "docs", "Records", "Scans");
            Assert.Equal(2, Directory.GetFiles(volumeFolder, "*.png").Length);
            Assert.Contains("Paid", File.ReadAllText(Directory.GetFiles(volumeFolder, "*.xml").Single()));
        }

        [Fact]
        public void ScanIntoDocument_LocksTheDocumentAgainstOtherUsersAndAddsTheStoredPagesToIt()
        {
            LFConnectionClass connection = TestRepository.Connect();
            // A second user on the same repository, used to show that the document is locked while
            // the program holds it.
            var clerk = new LFConnectionClass { UserName = "clerk", Password = "clerk" };
            clerk.Create("docs", "Records");
            string notStored = "not run";
            System.Runtime.InteropServices.COMException refused = null;
            RunProgram(() =>
            {
                // Runs while the program has document 13 open through -d 13. The clerk's update is
                // refused with a COM error.
                refused = Assert.Throws<System.Runtime.InteropServices.COMException>(() => ((ILFDocument)clerk.Database.GetEntryByID(13)).TagData.Update());
                notStored = Store("Letter", document => { });
            }, LoginArgs.Concat(new[] { "-d", "13" }).ToArray());

            Assert.Equal(9014, new LFSOException(refused).ErrorCode);
            Assert.Null(notStored);
            // Document 13 has no pages in the repository XML, so both stored pages were added to
            // it.
            Assert.Equal(2, ((ILFDocument)connection.Database.GetEntryByID(13)).Pages.Count);
        }

        [Fact]
        public void StoreItem_SignsTheStoredDocumentWithTheUsersCertificate()
        {
            LFConnectionClass connection = TestRepository.Connect();
            // Added to the current user's store with its key. It is removed in finally even when
            // the run fails.
            X509Certificate2 certificate = TestCertificate.Add();
            string notStored = "not run";
            try
            {
                RunProgram(() =>
                {
                    // Set on the session before Store is called, so the stored document is signed
                    // with the certificate the thumbprint names and carries the comment.
                    ScanSession.CurrentSession.DocumentProperties.Signature = new DigitalSignatureProperties { SignDocument = true, CertificateKey = certificate.Thumbprint, Comment = "Checked" };
                    notStored = Store("Signed", document => { });
                }, LoginArgs);
            }
            finally
            {
                TestCertificate.Remove(certificate);
            }

            Assert.Null(notStored);
            var signed = (ILFDocument)connection.Database.GetEntryByPath(@"\Scans\2024\Signed");
            Assert.Equal(certificate.Thumbprint, signed.GetSignatures(Document_Signature_Property.DOCUMENT_SIGNATURE_PROPERTY_ALL)[1].SigningCertificateThumbprint);
            // The signature is the certificate's over the document's manifest and the comment.
            XElement signature = XDocument.Load(Path.Combine(Environment.GetEnvironmentVariable("LFSO_SERVERS"), "docs", "Records", "repository.xml")).Descendants("Signature").Single();
            Assert.Equal("RSA-SHA256", (string)signature.Attribute("Method"));
            byte[] manifest;
            using (var session = Obnevio.RepositoryAccess.Session.CreateFromSerializedLFConnectionString(connection.SerializedConnectionString))
                manifest = new Obnevio.RepositoryAccess.DocumentInfo(signed.ID, session).GetManifest();
            // The signed bytes are the manifest followed by the comment in UTF-16 little-endian,
            // which is what Encoding.Unicode produces.
            byte[] signedData = manifest.Concat(System.Text.Encoding.Unicode.GetBytes("Checked")).ToArray();
            // Verified with the certificate's public key over SHA-256, against the Base64 value
            // stored in the repository's Signature element.
            Assert.True(((RSACryptoServiceProvider)certificate.PublicKey.Key).VerifyData(signedData, "SHA256", Convert.FromBase64String(signature.Element("Value").Value)));
        }
    }
}
