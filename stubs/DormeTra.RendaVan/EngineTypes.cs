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
	/// <summary>The engine's error codes; none is named by the code.</summary>
	public enum RECERR { }

	/// <summary>A workflow step or object parameter: its name and value.</summary>
	public struct WFPARAMETER
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string Name;
		[MarshalAs(UnmanagedType.Struct)]
		public object Value;
	}
}
