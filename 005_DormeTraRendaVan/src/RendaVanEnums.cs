using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
	/// <summary>
	/// The Guid ties this enum to its COM type identity, so changing it breaks callers bound to the
	/// old identity; the same holds for every Guid in this file.
	/// </summary>
	[Guid("C4AF8174-7571-4F71-AC40-8B384450358D")]
	public enum CONV_FILEOPTIONS
	{
		/// <summary>
		/// -1 sits outside the real choices so it cannot collide with a file-splitting option; the
		/// real values start again at 0.
		/// </summary>
		CONV_FILEOPTIONS_DONTCARE = -1,
		CONV_FILEOPTIONS_1FILE = 0,
		CONV_FILEOPTIONS_1FILEPERPAGE,
		CONV_FILEOPTIONS_BLANKPAGE,
		CONV_FILEOPTIONS_1FILEPERIMAGE,
	}

	[Guid("482B6156-0A7D-4941-BE36-5C8D030144C3")]
	public enum CONV_FORMATLEVEL
	{
		CONV_FORMATLEVEL_DONTCARE,
		CONV_FORMATLEVEL_NF,
		CONV_FORMATLEVEL_RFP,
		CONV_FORMATLEVEL_TP,
		CONV_FORMATLEVEL_FP,
		CONV_FORMATLEVEL_SP,
	}

	[Guid("52F0EFF9-B23D-4F64-B76C-B53E155B4932")]
	public enum CONV_PAGERANGE
	{
		CONV_PAGERANGE_DONTCARE = -1,
		CONV_PAGERANGE_ALL = 0,
		CONV_PAGERANGE_SELECTED,
		CONV_PAGERANGE_CURRENT,
		CONV_PAGERANGE_SELECTEDZONES,
	}

	[Guid("3EE4A331-CB3B-4253-AD72-112E23711063")]
	public enum CONV_TIMESTAMP
	{
		CONV_TIMESTAMP_NONE = 0,
		CONV_TIMESTAMP_CREATEFOLDER,
		CONV_TIMESTAMP_ADDFILENAME,
	}

	[Guid("F756DE0C-B80B-4BF2-A6CF-0A904A814EFE")]
	public enum DCNGRAMWEIGHTS
	{
		NGW_NON = -1,
		NGW_PROHIBITED = 0,
		NGW_NORMAL,
		NGW_LEVEL1,
		NGW_LEVEL2,
		NGW_MANDATORY
	}

	public enum DESPECKLE_METHOD
	{
		DESPECKLE_AUTO = 0,
		DESPECKLE_NORMAL = 1,
		DESPECKLE_INVERSE = 2,
		DESPECKLE_HALFTONE = 3,
		DESPECKLE_MEDIAN = 4,
		DESPECKLE_SMOOTHEDGE = 5,
		DESPECKLE_MEDIANEX = 6,
		/// <summary>
		/// PEPPER, SALT and PEPPERANDSALT are single bits above the plain methods 0 to 6;
		/// PEPPERANDSALT is 8 | 16 = 24.
		/// </summary>
		DESPECKLE_PEPPER = 8,
		DESPECKLE_SALT = 16,
		DESPECKLE_PEPPERANDSALT = 24
	}

	[Guid("053EBF7B-B7E7-4E75-A417-34BB635010AC")]
	public enum DCProjectType
	{
		DCPT_OPEN,
		DCPT_CLOSED,
	};

	[Guid("1E8DDAE5-AD1F-425E-B5CD-487C4C9807AE")]
	public enum DOCUMENT_PROPERTY
	{
		DOCUMENT_PROPERTY_TITLE = 0,
		DOCUMENT_PROPERTY_SUBJECT,
		DOCUMENT_PROPERTY_AUTHOR,
		/// <summary>
		/// From here the values are powers of two, so MANAGER through COMMENTS can be OR-ed, while
		/// TITLE, SUBJECT and AUTHOR are 0, 1 and 2; AUTHOR | TITLE gives 2, the same value as
		/// AUTHOR.
		/// </summary>
		DOCUMENT_PROPERTY_MANAGER = 4,
		DOCUMENT_PROPERTY_COMPANY = 8,
		DOCUMENT_PROPERTY_CATEGORY = 16,
		DOCUMENT_PROPERTY_KEYWORDS = 32,
		DOCUMENT_PROPERTY_COMMENTS = 64
	}

	public enum DTXTOUTPUTFORMATS
	{
		DTXT_TXTS = 0,
		DTXT_TXTCSV = 1,
		DTXT_TXTF = 2,
		DTXT_PDFIOT = 3,
		DTXT_XMLCOORD = 4,
		DTXT_BINARY = 5,
		DTXT_IOTPDF = 6,
		DTXT_IOTPDF_MRC = 7,
		DTXT_ALTO = 8,
		DTXT_HOCR = 9,
		DTXT_XMLIMG = 10,
		DTXT_FORMPROC = 11
	}

	public enum DocFormatter_Mode
	{
		/// <summary>
		/// No Features
		/// </summary>
		DFM_Lite = 0,
		/// <summary>
		/// Character Style Consolidation
		/// </summary>
		DFM_CharacterStyleConsolidation = 1,
		/// <summary>
		/// Paragraph Style Consolidation
		/// </summary>
		DFM_ParagraphStyleConsolidation = 2,
		/// <summary>
		/// Style Consolidation
		/// </summary>
		DFM_StyleConsolidation = 3,
		/// <summary>
		/// Header/Footer Detection
		/// </summary>
		DFM_HeaderFooter = 4,
		/// <summary>
		/// Cross-reference Find &amp; Replace
		/// </summary>
		DFM_CrossrefFind = 8,
		/// <summary>
		/// Margin Consolidation
		/// </summary>
		DFM_MarginConsolidation = 16,
		/// <summary>
		/// Heading Consolidation
		/// </summary>
		DFM_HeadingConsolidation = 32,
		/// <summary>
		/// Essay template
		/// </summary>
		DFM_Essay = 47,
		/// <summary>
		/// Full template
		/// </summary>
		DFM_Full = 255
	}

	/// <summary>
	/// enum for type of DIL in eroData
	/// </summary>
	public enum ERO_DIL_TYPE
	{
		/// <summary>
		/// The numbers after DIL are not the stored values; the stored values are 0, 1 and 2.
		/// </summary>
		ERO_DIL_3 = 0,
		ERO_DIL_4 = 1,
		ERO_DIL_8 = 2
	}

	[Guid("A6891A8B-87DA-466D-AD2B-F737D2FD43EC")]
	public enum FILEOBJECTTYPE
	{
		FILEOBJECTTYPE_UNDEFINED	= 0,
		FILEOBJECTTYPE_IMAGEFILE	= 1,
		FILEOBJECTTYPE_DOCFILE		= 2,
		FILEOBJECTTYPE_TEXTFILE		= 3,
		FILEOBJECTTYPE_OTHER		= 4	
	}

	public enum FILLAREA_FLAGS
	{
		/// <summary>
		/// Fill tables, figures, etc.
		/// </summary>
		FILL_INSIDE = 0,
		/// <summary>
		/// Fill the surrounding pictures
		/// </summary>
		FILL_OUTSIDE = 1,
		/// <summary>
		/// If FILLINSIDE, fill tables with flexible borderline painting size
		/// </summary>
		FILL_FLEXIBLEBPS = 2,
	}

	public enum FILLINGMETHOD
	{
		FM_DEFAULT = 0,
		FM_OMNIFONT = 1,
		FM_DRAFTDOT9 = 2,
		FM_BARCODE = 3,
		FM_OMR = 4, // unsupported
		FM_HANDPRINT = 5,  // unsupported
		FM_BRAILLE = 6,  // unsupported by OmniPage
		FM_DRAFTDOT24 = 7,  // unsupported by OmniPage
		FM_OCRA = 8,  // unsupported by OmniPage
		FM_OCRB = 9,  // unsupported by OmniPage
		FM_MICR = 10, // unsupported by OmniPage
		FM_BARCODE2D = 11, // unsupported by OmniPage
		FM_DOTDIGIT = 12,  // unsupported with dataCaptureMode = dcmSeries or dcmNearTemplate
		FM_DASHDIGIT = 13,  // unsupported with dataCaptureMode = dcmSeries or dcmNearTemplate
		/// <summary>
		/// 14 stays reserved so CMC7 keeps 15; reusing it would shift nothing but could clash with
		/// engine values.
		/// </summary>
		FM_RESERVED_2 = 14, //reserved for the future use
		FM_CMC7 = 15, // unsupported by OmniPage
		FM_NO_OCR = 16,
		FM_AUTO_HAND = 17,
		FM_AUTO_BAR = 18,
		FM_MRZ = 19,
		/// <summary>
		/// FM_SIZE is 20, one past the last method, so it counts the entries and is not itself a
		/// method.
		/// </summary>
		FM_SIZE = 20
	}

	[Guid("B19A4821-E955-45C1-86C5-A3A9CAE51D28"), ComVisible(true)]
	public struct DCNGRAM
	{
		/// <summary>
		/// Words crosses to native code as a SAFEARRAY of BSTR, so each element must be a string
		/// the marshaler can convert.
		/// </summary>
		[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
		public string[] Words;
		[MarshalAs(UnmanagedType.BStr)]
		public string Value;
		/// <summary>
		/// NGW_NON is -1, below PROHIBITED, so it cannot be taken for a weight level.
		/// </summary>
		public DCNGRAMWEIGHTS Weight;
		public int left;
		public int top;
		public int right;
		public int bottom;
		public int driftCX;
		public int driftCY;
		public int groupID;
	};

	[Guid("FE2F2FA7-773D-4124-8E32-C46C041F6FFC"), ComVisible(true)]
	public struct DCATTRIBUTE
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string Key;
		[MarshalAs(UnmanagedType.BStr)]
		public string Value;
	};

	[Guid("0399AB9A-F517-4D92-BE5E-ABB147F72A53"), ComVisible(true)]
	public struct DCMETAWORD
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string Value;
		[MarshalAs(UnmanagedType.BStr)]
		public string Pattern;
	};

	[Guid("B953E27A-9ED7-41DD-B9EB-83CD343E1D18")]
	public enum DIALOG_FOLDER
	{
		DIALOG_FOLDER_DOCOPEN,
		DIALOG_FOLDER_DOCSAVE,
		DIALOG_FOLDER_LOADIMG,
		DIALOG_FOLDER_CONVERT,
		DIALOG_FOLDER_PREPROC,
		DIALOG_FOLDER_ZONETMP,
		DIALOG_FOLDER_USERDIC,
		DIALOG_FOLDER_TRNDATA,
		DIALOG_FOLDER_WORKFLW,
		DIALOG_FOLDER_DOC2DOC_LOAD,
		DIALOG_FOLDER_DOC2DOC_SAVE
	}


	[Guid("336808CF-7CBE-49FE-B2E7-80006142A4E4")]
	public enum DOCCLASSIFIER
	{
		/// <summary>
		/// Numbering starts at 1, so a zeroed value is not a valid classifier.
		/// </summary>
		DCCLFR_TEXT = 1,
		DCCLFR_LAYOUT,
		DCCLFR_COMBINED
	};

	[Guid("7B02F913-E895-4D41-AA6E-9D2732871C20"), ComVisible(true)]
	public struct DOCCLASSIFICATIONINFO
	{

		[MarshalAs(UnmanagedType.BStr)]
		public string ClassName;
		public int ConfidenceLevel;
	};

	/// <summary>
	/// Find text contest
	/// </summary>
	[Guid("D284F6C4-2AB9-4F72-A028-CA72FDC738F7"), ComVisible(true)]
	public struct FINDTEXTCONTEXT
	{
		/// <summary>
		/// Page number
		/// </summary>
		public int Page;
		/// <summary>
		/// Start found text position
		/// </summary>
		public int Position;
		/// <summary>
		/// Valid found text length
		/// </summary>
		public int ValidLetters;
		/// <summary>
		/// All coordinates and size of text squares
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public IPRORECT[] Boxes;
		/// <summary>
		/// Number of text squares
		/// </summary>
		public int TextStart;
		/// <summary>
		/// Founded text square length
		/// </summary>
		public int TextLen;
		/// <summary>
		/// The flag determine that text found as fuzzy is matched
		/// </summary>
		[MarshalAs(UnmanagedType.VariantBool)]
		public bool Fuzzy;
	}

	/// <summary>
	/// Find Text Action
	/// </summary>
	public enum FindTextAction
	{
		FT_HIGHLIGHT = 0,
		FT_STRIKEOUT,
		FT_MARKFORREDACT
	}

	/// <summary>
	/// Find text flag
	/// </summary>
	[Guid("23FDE3EB-E0C1-4C7F-8A96-3C84D2D8472C"),Flags]
	public enum FINDTEXTFLAG
	{
		FTF_DEFAULT = 0,
		FTF_WHOLEWORD = 1,
		FTF_MATCHCASE = 2,
		FTF_FUZZYMATCH = 4,
		FTF_BACKWARD = 8,
	}

	public enum FORMRECOGNITIONSTATE
	{
		FRS_OK = 0,
		FRS_NOTPOSITIONED = 1,
		FRS_DATARULENOTMATCHED = 2,
	}

	public enum CREATEHANDWRINGPAGEMODE
	{
		CHP_FIND_HANDWRITING,
		CHP_SEPARATE_HANDWRITING
	}

	/// <summary>
	/// Help caller application
	/// </summary>
	[Guid("B9D63ABB-658C-41DA-B2C0-5BA91972A4D3")]
	public enum HELPCALLER
	{
		HLPC_WFA,
		HLPC_WFW,
		HLPC_TEC,
		HLPC_IVC,
		HLPC_TVC,
		HLPC_DMC,
		HLPC_SPC,
		HLPC_CMC
	}

	[Guid("AE29B345-3A85-41BE-9FF7-8F7FADD8F698")]
	public enum DCMatchDecision
	{
		DCMD_UNDEFINED = 0,
		DCMD_CORRECT = 1,
		DCMD_MISCLASSIFIED = 2,
		DCMD_FALSE_NEGATIVE = 3,
		DCMD_FALSE_POSITIVE = 4,
		DCMD_REJECTED = 5,
	};
}
