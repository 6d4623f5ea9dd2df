// Stand-in for the OCR engine's type library: the interfaces the wrapper (005) calls but does not
// declare, with only the members it calls. They are not [ComImport]: the engine's COM server is not
// here, and the managed stand-in engine (StandInEngine.cs) implements them.
using System.Collections;

namespace DormeTra.RendaVan
{
	/// <summary>The pages of a document.</summary>
	internal interface IPages
	{
		IEnumerator GetEnumerator();
		IPage this[int Index] { get; }
		int Count { get; }
		IEngine Engine { get; }
		IDocument Document { get; }
		int ActivePageIndex { get; set; }
		int ActivePageID { get; set; }
		bool CanUndo { get; }
		bool CanRedo { get; }
		void Remove(object Item);
		void MoveAt(object OldPosition, object NewPosition);
		void SelectAll();
		void DeselectAll();
		void CopyPages(PAGESTATE PageFlags, PAGESTATE Mask, IDocument Document, object PageIndex);
		void MovePages(PAGESTATE PageFlags, PAGESTATE Mask, IDocument Document, object PageIndex);
		void RemovePages(PAGESTATE PageFlags, PAGESTATE Mask);
		void RemoveAllPages();
		void CopyAllPages(IDocument Document, object PageIndex);
		void MoveAllPages(IDocument Document, object PageIndex);
		IPage ItemByUniqueID(int ID);
		int CountByState(PAGESTATE PageFlags, PAGESTATE Mask);
		int[] Indices(PAGESTATE PageFlags, PAGESTATE Mask);
		int[] UniqueIDs(PAGESTATE PageFlags, PAGESTATE Mask);
		void SelectPages(PAGESTATE PageFlags, PAGESTATE Mask);
		void RemoveSelectedPages();
		void CopySelectedPages(IDocument Document, object PageIndex);
		void MoveSelectedPages(IDocument Document, object PageIndex);
		void Undo();
		void Redo();
	}

	/// <summary>Event sink of IPages.</summary>
	internal interface IPagesEvents
	{
		void FirePageStateChanged(IPages Pages, int PageUniqueID, int PageIndex, PAGESTATE OldPageState, PAGESTATE NewPageState);
		void FireActivePageChanged(IPages Pages, int OldPageUniqueID, int NewPageUniqueID, int OldPageIndex, int NewPageIndex);
		void FireStatisticsChanged(IPages Pages, int PageUniqueID, int PageIndex);
		void FirePageInserted(IPages Pages, int PageUniqueID, int PageIndex);
		void FirePageRemoved(IPages Pages, int PageUniqueID, int PageIndex);
		void FirePagesRemoved(IPages Pages, int[] PageUniqueIDs, int[] PageIndices);
		void FirePageMoved(IPages Pages, int PageUniqueID, int OldPageIndex, int NewPageIndex);
		void FirePagesMoved(IPages Pages, int[] PageUniqueIDs, int[] OldPageIndices, int[] NewPageIndices);
		void FireImageChanged(IPages Pages, int PageUniqueID, int PageIndex);
		void FirePagesReordered(IPages Pages);
	}

	/// <summary>Event sink of IConverters.</summary>
	internal interface IConvertersEvents
	{
		void FireConverterAdded(string ConverterName);
		void FireConverterRemoved(string ConverterName);
	}

	/// <summary>One recognition language.</summary>
	internal interface IRecognitionLanguage
	{
		LANGUAGES ID { get; }
		string Name { get; }
		string Name_639_1 { get; }
		string Name_639_2B { get; }
		string Name_639_3 { get; }
		string Name_Win { get; }
		RM_FLAGS UsableModule { get; }
		BASIC_LANGUAGE_CHARSET LanguageGroup { get; }
		CONTINENT Continent { get; }
		int WinLangID { get; }
		bool Enabled { get; set; }
		IEngine Engine { get; }
		IDocument Document { get; }
	}

	/// <summary>A workflow's progress; the wrapper only connects to its events.</summary>
	internal interface IWFProgress { }

	/// <summary>Named by the engine interface as a property type only.</summary>
	internal interface IRealTimeZoneManager { }
}
