// Stand-in for the OCR engine's type library (the engine's COM server is not available here):
// the enums and structs that the wrapper (005, 014) and its users name but the wrapper does not
// declare. Only the members the code names are given; the engine's own values are unknown.
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
	public enum ZONETYPE { }
	public enum STSAPICONSTANTS { STSFLAG_MULTIPLEVALUES = 1 }
	public enum STSTYPES { NONE, SPECIAL, INTEGER, DOUBLE, BOOL, STRING, PATH, ANY, ATTACH, BITMAP, BLOB, IMAGE }
	public enum RSDPS { }
	public enum RSDST { }
	public enum RSDPP { }
	public enum RSDOR { }
	public enum RSDLC { }
	public enum RSDII { }
	public enum RSDDX { }
	public enum RSDRS { }
	public enum RSDAS { }
	public enum RSDSUPPORTEDPAPER { }
	public enum SCCFG_LOC { }
	public enum WFEXEC_STATE { }
	public enum WFSEVERITY { }
	public enum WFSTEP_TYPE { }
	public enum WFPROCMODE { }
	public enum WFORIGIN { }
	public enum UISTEP_IVMODE { }
	public enum RECOGNITIONMODULE { }
	public enum RMTRADEOFF { }
	public enum RETAINCOLOR { }
	public enum RM_FLAGS { }
	public enum BAR_TYPE { }
	public enum UDSAVESTYLE { }
	public enum TColorQValues { }
	public enum TMRCTypeValues { }
	/// <summary>
	/// The engine's error codes, as far as the stand-in engine raises them: its licence refusal, what
	/// it cannot do, a bad argument, and the HRESULTs of the input it cannot read (a file that is not
	/// an image, a missing file, a bad setting value).
	/// </summary>
	public enum RECERR
	{
		CLASS_E_NOTLICENSED = unchecked((int)0x80040112),
		E_NOTIMPL = unchecked((int)0x80004001),
		E_INVALIDARG = unchecked((int)0x80070057),
		E_OUTOFMEMORY = unchecked((int)0x8007000E),
		COR_E_FILENOTFOUND = unchecked((int)0x80070002),
		COR_E_FORMAT = unchecked((int)0x80131537)
	}

	/// <summary>A workflow step or object parameter: its name and value.</summary>
	public struct WFPARAMETER
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string Name;
		[MarshalAs(UnmanagedType.Struct)]
		public object Value;
	}
}
