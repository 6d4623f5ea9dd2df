using System.Collections.Generic;
using System.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// A scanning session: its document classes, the documents scanned and waiting to be stored,
    /// and the scan engines.
    /// </summary>
    public class Session : SessionItem, ISession
    {
        private readonly ClassManager classManager = new ClassManager();
        private readonly DocumentRevision documentManager;
        private readonly EngineManager engineManager;
        protected readonly List<Token> tokens = new List<Token>();

        public Session()
        {
            this.classManager.Parent = this;
            SessionFactory factory = BPManager.Instance.SessionFactory;
            this.documentManager = factory == null ? new DocumentRevision() : factory.CreateDocumentRevision();
            this.documentManager.Parent = this;
            this.engineManager = factory == null ? null : factory.CreateEngineManager();
        }

        [Browsable(false)]
        public virtual ClassManager ClassManager
        {
            get { return this.classManager; }
        }

        [Browsable(false)]
        public DocumentRevision DocumentManager
        {
            get { return this.documentManager; }
        }

        [Browsable(false)]
        public EngineManager EngineManager
        {
            get { return this.engineManager; }
        }

        /// <summary>
        /// Whether each document is stored as soon as it has been scanned.
        /// </summary>
        [Browsable(false)]
        public virtual bool SendImmediately { get; set; }

        protected override SessionItemType ItemType
        {
            get { return SessionItemType.Session; }
        }

        /// <summary>
        /// The tokens names may contain in this session.
        /// </summary>
        public List<Token> GetTokens()
        {
            List<Token> result = new List<Token>(this.tokens);
            OnGetTokens(result);
            return result;
        }

        protected virtual void OnGetTokens(List<Token> sessionTokens)
        {
        }
    }

    /// <summary>
    /// A session as the framework sees it.
    /// </summary>
    public interface ISession : ISessionItem
    {
        ClassManager ClassManager { get; }
        DocumentRevision DocumentManager { get; }
        EngineManager EngineManager { get; }
        bool SendImmediately { get; set; }
    }
}
