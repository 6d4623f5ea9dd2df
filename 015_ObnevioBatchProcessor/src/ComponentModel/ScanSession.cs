using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Scanning;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// Represents a scanning session for documents that are to be scanned into a repository.
    /// </summary>
    [BPItem(false, true)]
    public class ScanSession
        : Session
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ScanSession"/> class.
        /// </summary>
        public ScanSession()
            : base()
        {
            // The session creates its document class once and registers it; CurrentDocumentClass
            // reads it back as index 0 of the class manager.
            documentClass = BPManager.Instance.SessionFactory.CreateDocumentClass(null);
            ClassManager.Add(documentClass);

            // These naming tokens are registered under the keys username, computername, id,
            // parent, parentid and parentname. The parent token is typed as Sensitive, not as
            // Text.
            tokens.Add(new Token("username", Resources.UserToken, TokenType.Text));
            tokens.Add(new Token("computername", Resources.ComputerToken, TokenType.Text));
            tokens.Add(new Token("id", Resources.IDToken, TokenType.Number));
            tokens.Add(new Token("parent", Resources.ParentToken, TokenType.Sensitive));
            tokens.Add(new Token("parentid", Resources.ParentIdToken, TokenType.Number));
            tokens.Add(new Token("parentname", Resources.ParentNameToken, TokenType.Text));

            // The Hijri date tokens are kept in a separate list and are not added to the general
            // token list.
            hijriTokens.Add(new Token(Resources.HijriDateToken, TokenType.Text));
            hijriTokens.Add(new Token(Resources.HijriDateTimeToken, TokenType.Text));
        }

        /// <summary>
        /// Overrides the <see cref="Session.OnGetTokens"/> method with tokens specific to the ScanSession type.
        /// </summary>
        /// <param name="sessionTokens">The list of tokens populated in the base method.</param>
        protected override void OnGetTokens(System.Collections.Generic.List<Token> sessionTokens)
        {
            base.OnGetTokens(sessionTokens);
        }

        private readonly DocumentClass documentClass;
        private System.Collections.Generic.List<Token> hijriTokens = new System.Collections.Generic.List<Token>();

        /// <summary>
        /// Gets the <see cref="T:Obnevio.Project.DocumentClass">DocumentClass</see> and related document properties for this scanning session.
        /// </summary>
        [Obnevio.ComponentModel.DesignerVisible(false)]
        public DocumentClass DocumentClass
        {
            get
            {
                return this.documentClass;
            }
        }

        [Obnevio.ComponentModel.DesignerVisible(false)]
        public override ClassManager ClassManager
        {
            get { return base.ClassManager; }
        }

        /// <summary>
        /// Gets the scanning document properties that are used when sending documents.
        /// </summary>
        public ScanningDocumentProperties DocumentProperties
        {
            get
            {
                // This is null when the class's document properties are not
                // ScanningDocumentProperties.
                return this.documentClass.DocumentProperties as ScanningDocumentProperties;
            }
        }

        /// <summary>
        /// Gets the image enhancements that are applied when the scanned images from a session are sent.
        /// </summary>
        public ImageProcesses ImageEnhancements
        {
            get
            {
                return this.documentClass.ImageProcesses;
            }
        }

        protected override SessionItemType ItemType
        {
            get
            {
                return SessionItemType.DocumentGroup;
            }
        }

        public override bool SendImmediately
        {
            get
            {
                // SendImmediately is not stored on the session; it is read from and written to the
                // StoreImmediately UI setting in the current scan settings.
                return CurrentSettings.GetUISetting(ScanningUISettings.StoreImmediately);
            }
            set
            {
                CurrentSettings.SetUISetting(ScanningUISettings.StoreImmediately, value);
            }
        }


        [Obnevio.ComponentModel.DesignerVisible(false)]
        public static ScanDocumentClass CurrentDocumentClass { get { return (ScanDocumentClass)BPManager.Instance.CurrentSession.ClassManager[0]; } }

        [Obnevio.ComponentModel.DesignerVisible(false)]
        public static ScanSession CurrentSession { get { return (ScanSession)BPManager.Instance.CurrentSession; } }

        [Obnevio.ComponentModel.DesignerVisible(false)]
        public static ScanSettings CurrentSettings { get { return ScanSettings.Current; } }
    }
}
