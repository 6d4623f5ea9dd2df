using System;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.RepositoryAccess;
using ScanLogging = Obnevio.BatchProcessor.Scanning.Logging;

namespace Obnevio.BatchProcessor.Scanning.StandardMode
{
	/// <summary>
	/// Factory to create items associated with standard scan mode.
	/// </summary>
	class ScanSessionFactory : SessionFactory
	{
		/// <summary>
		/// Create an instance of the session.
		/// </summary>
		/// <returns>A new instance of a standard scanning session.</returns>
		public override ISession CreateSession()
		{
			// Each call returns a new session; nothing is shared between sessions.
			return new ScanSession();
		}

		/// <summary>
		/// Create an instance of the engine manager.
		/// </summary>
		/// <returns>A new engine manager.</returns>
		public override EngineManager  CreateEngineManager()
		{
			// "Engines" and "Processes" name separate sections handled by ScanProcessFactory.
			return new EngineManager(ScanProcessFactory.ProcessFile, "Engines");
		}

		/// <summary>
		/// Creates a new document class to use in the scanning session.
		/// </summary>
		/// <param name="reserved">Type of document class to create.
		/// In standard mode, only creates instances of ScanDocumentClass.</param>
		/// <returns>Returns a new ScanDocumentClass.</returns>
		public override DocumentClass CreateDocumentClass(Type reserved)
		{
			// The requested type is ignored; this mode always builds ScanDocumentClass, so the
			// cast always matches what was asked of the base.
			ScanDocumentClass newClass = (ScanDocumentClass)base.CreateDocumentClass(typeof(ScanDocumentClass));
			// Each new class gets its own process factory so its image processes come from
			// "Processes".
			newClass.ImageProcesses.Factory = new ScanProcessFactory("Processes");
			return newClass;
		}

		/// <summary>
		/// Shared code for creating the document revision that's used when loading settings.
		/// </summary>
		/// <returns>The <see cref="DocumentRevision"/> that was loaded from settings.</returns>
		public override DocumentRevision CreateDocumentRevision()
		{
			DocumentRevision revision = new ScanningDocumentRevision();
			// Hook runs before return so subclasses can adjust the revision; here it only sets the
			// display name.
			OnCreateDocumentRevision(revision);
			return revision;
		}

		/// <summary>
		/// Do additional initialization of the document revision.
		/// </summary>
		/// <param name="revision">The <see cref="DocumentRevision"/> that was loaded from settings.</param>
		protected override void OnCreateDocumentRevision(DocumentRevision revision)
		{
			revision.Name = Resources.DocumentRevision_Name;
		}
	}
}
