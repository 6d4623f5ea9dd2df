/*
 * Declares the managed side of a COM text control that is driven only through IDispatch, so every
 * call is routed by its DispId rather than by its method name. LFTextClass is the creatable
 * coclass, and its extern members are forwarded by the runtime to the native object. _DLFText is
 * the dispinterface those calls go through, and each DispId on it matches the same member on the
 * class. _DLFTextEvents is the outgoing interface: the control calls back on it when text,
 * annotations, search or errors change.
 */
namespace Interop.FenvoNix
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Outgoing dispinterface whose members a managed sink implements; the control invokes them by
    /// DispIds 1 to 11, and every member returns void, so nothing flows back to the control from a
    /// handler.
    /// </summary>
    [ComImport, Guid("B0847367-6992-411D-9622-4A6C6541E176"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DLFTextEvents
    {
        /// <summary>
        /// dwMode is an unsigned 32-bit value passed through untouched; TextModeChange and
        /// TextModeRequest (DispId 2) carry the same type, so a handler can compare the two
        /// directly.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TextModeChange(uint dwMode);
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TextModeRequest(uint dwMode);
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TextEditing(bool bModified);
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ContextSelection(int nID);
        /// <summary>
        /// The nStart/nEnd pair and the dwStyle value line up with the parameters of SetAnnotation
        /// and GetAnnotation on the control, so a handler can feed them straight back into those
        /// calls.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void NewAnnotation(int nID, uint dwStyle, int nStart, int nEnd, bool bLinkToImage);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DeleteAnnotationRequest(int nID, bool bUIPrompt);
        /// <summary>
        /// defColor is typed with the OLE_COLOR alias, which is a 32-bit colour value; as a uint it
        /// matches the color parameter of SetAnnotation.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AnnotationColorRequest(int nID, [ComAliasName("stdole.OLE_COLOR")] uint defColor);
        [DispId(8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void FontRequest();
        [DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TextFindResult(uint dwEventType, bool bReverseFind, int nMin, int nMax);
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CriticalError(int err);
        /// <summary>
        /// DispId 11 here does not clash with LinkedToImage's DispId 11 on _DLFText, because
        /// dispatch ids are scoped to one interface and this is the event interface.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AnnotationSelected(int nID);
    }

    [ComImport, Guid("444E350F-6BD7-40FE-B022-218058DF0E04"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("Interop.FenvoNix._DLFTextEvents\0\0")]
    public partial class LFTextClass : _DLFText, LFText, _DLFTextEvents_Event
    {
        /// <summary>
        /// The class is marked creatable and as a control, with no generated class interface, so
        /// callers reach these externs through _DLFText; ComSourceInterfaces names _DLFTextEvents
        /// as the event source, and the trailing "\0\0" ends that name list. -552 is the standard
        /// OLE dispatch id for an about box.
        /// </summary>
        [DispId(-552), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
        /// <summary>
        /// The getter and setter share DispId 11 and are SpecialName, so the runtime treats them as
        /// the get and put halves of one dispatch property indexed by nID; p1 is the value being
        /// written.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), SpecialName]
        public virtual extern bool get_LinkedToImage(int nID);
        [DispId(11), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_LinkedToImage(int nID, bool p1);
        /// <summary>
        /// The string travels as a BSTR by reference, so the marshaler sends the current value in
        /// and replaces the managed string with whatever the control writes back.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void GetPageTextEx([MarshalAs(UnmanagedType.BStr)] ref string pbstrText);
        /// <summary>
        /// Declared by ref like GetPageTextEx, so the caller must pass an assignable variable even
        /// when only supplying text, and the variable may come back changed.
        /// </summary>
        [DispId(13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetPageTextEx([MarshalAs(UnmanagedType.BStr)] ref string pbstrText);
        [DispId(14), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool LoadTextFromFile([MarshalAs(UnmanagedType.BStr)] string szFileName);
        [DispId(15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetErrorText([MarshalAs(UnmanagedType.BStr)] string szErrorText);
        /// <summary>
        /// Dispatch ids are written in a mix of hex and decimal but run without gaps from 12 to 46:
        /// 0x10 is 16, 20 is 0x14, 30 is 0x1e and 40 is 0x28.
        /// </summary>
        [DispId(0x10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SetContextMenuItem(int nID, int nMenu, [MarshalAs(UnmanagedType.BStr)] string strItemText, int nFlags, bool bHidden);
        [DispId(0x11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void DeleteAllContextItems();
        /// <summary>
        /// All four outputs come back as signed ints even though SetAnnotation takes dwStyle and
        /// color as uint; a value with the top bit set reads back negative, and unchecked((uint)x)
        /// restores the same bits before passing it back in.
        /// </summary>
        [DispId(0x12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void GetAnnotation(int nID, ref int pdwStyle, ref int pnStart, ref int pnEnd, ref int pColor);
        /// <summary>
        /// color uses the OLE_COLOR alias, so it is the same 32-bit form that
        /// AnnotationColorRequest supplies as defColor.
        /// </summary>
        [DispId(0x13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetAnnotation(int nID, uint dwStyle, int nStart, int nEnd, [ComAliasName("stdole.OLE_COLOR")] uint color);
        /// <summary>
        /// Returns the control's bool verdict instead of throwing, so a caller has to check it to
        /// know whether nOldID was moved to nNewID.
        /// </summary>
        [DispId(20), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool ReassignAnnotID(int nOldID, int nNewID);
        [DispId(0x15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void DeleteAnnotation(int nID);
        [DispId(0x16), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void DeleteAllAnnotations();
        [DispId(0x17), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetFont([MarshalAs(UnmanagedType.BStr)] string szFaceName, int yHeight, bool bBold, bool bItalic, int byCharSet);
        [DispId(0x18), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int GetModified();
        [DispId(0x19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void ClearModified(uint dwModFlags);
        /// <summary>
        /// AddSearchHit and SetCurrentSearchHit (DispId 0x1b) return the control's int result
        /// unchanged; the range pair uses the same nStart/nEnd form as annotations.
        /// </summary>
        [DispId(0x1a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int AddSearchHit(int nStart, int nEnd);
        [DispId(0x1b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int SetCurrentSearchHit(int nHitNumber, bool bScrollTo);
        [DispId(0x1c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void DeleteAllSearchHits();
        [DispId(0x1d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool HasDelimiters();
        /// <summary>
        /// UnmanagedType.Struct on an object marshals it as a VARIANT, passed by reference here, so
        /// the control can both read and replace pvarData.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(30)]
        public virtual extern void SetDelimiters([MarshalAs(UnmanagedType.Struct)] ref object pvarData);
        /// <summary>
        /// The return value arrives as a VARIANT converted to a managed object; callers must test
        /// its runtime type before casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1f)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetWordMap();
        /// <summary>
        /// The word index is the return value, and pbIsAfterWord is an extra output written through
        /// the ref bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x20)]
        public virtual extern int GetWordFromChar(int nCharNum, ref bool pbIsAfterWord);
        /// <summary>
        /// The device-context handle is passed as a 32-bit int under the LONG_PTR alias, exactly as
        /// declared; nFlags and bContinue go through unchanged, and the bool result reports back
        /// from the control.
        /// </summary>
        [DispId(0x21), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool Print([ComAliasName("Interop.FenvoNix.LONG_PTR")] int hDC, int nFlags, bool bContinue);
        /// <summary>
        /// The four margins are passed as single-precision floats in left, top, right, bottom
        /// order.
        /// </summary>
        [DispId(0x22), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetPrintMargins(float fLeftPrintMargin, float fTopPrintMargin, float fRightPrintMargin, float fBottomPrintMargin);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x23)]
        public virtual extern bool IsTextSelected();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x24)]
        public virtual extern bool CanUndo();
        [DispId(0x25), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void OnEditUndo();
        [DispId(0x26), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool CanRedo();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x27)]
        public virtual extern void OnEditRedo();
        [DispId(40), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void OnEditCut();
        [DispId(0x29), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void OnEditCopy();
        [DispId(0x2a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void OnEditPaste();
        /// <summary>
        /// nCommand is forwarded as a plain int, and the bool result is the control's answer for
        /// that command.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2b)]
        public virtual extern bool OnFindReplace(int nCommand);
        [DispId(0x2c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void OnEditSelect(int nStart, int nEnd);
        /// <summary>
        /// Takes a word range rather than a character range; GetCharacterRange takes the same word
        /// pair and returns the character bounds, so the two can be called together on one
        /// selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2d)]
        public virtual extern void GetTextRange(int nFirstWord, int nLastWord, [MarshalAs(UnmanagedType.BStr)] ref string pbstrText);
        /// <summary>
        /// pnFirstChar and pnLastChar are pure outputs through ref, and their input values are sent
        /// too, so callers should initialise them.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2e)]
        public virtual extern void GetCharacterRange(int nFirstWord, int nLastWord, ref int pnFirstChar, ref int pnLastChar);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("BEDB2C17-14DB-4953-B7FB-B701201EF94E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface _DLFText
    {
        /// <summary>
        /// Dispatch interface the class implements; because it is IDispatch-only, each call becomes
        /// an Invoke with the DispId shown, so a member's DispId must stay equal to the one on
        /// LFTextClass.
        /// </summary>
        [DispId(-552), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AboutBox();
        /// <summary>
        /// Paired with set_LinkedToImage on the same DispId and marked SpecialName, forming one
        /// indexed dispatch property keyed by nID.
        /// </summary>
        [SpecialName, DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool get_LinkedToImage(int nID);
        [SpecialName, DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_LinkedToImage(int nID, bool p1);
        [DispId(12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void GetPageTextEx([MarshalAs(UnmanagedType.BStr)] ref string pbstrText);
        [DispId(13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetPageTextEx([MarshalAs(UnmanagedType.BStr)] ref string pbstrText);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(14)]
        bool LoadTextFromFile([MarshalAs(UnmanagedType.BStr)] string szFileName);
        [DispId(15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetErrorText([MarshalAs(UnmanagedType.BStr)] string szErrorText);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10)]
        bool SetContextMenuItem(int nID, int nMenu, [MarshalAs(UnmanagedType.BStr)] string strItemText, int nFlags, bool bHidden);
        [DispId(0x11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DeleteAllContextItems();
        [DispId(0x12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void GetAnnotation(int nID, ref int pdwStyle, ref int pnStart, ref int pnEnd, ref int pColor);
        [DispId(0x13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetAnnotation(int nID, uint dwStyle, int nStart, int nEnd, [ComAliasName("stdole.OLE_COLOR")] uint color);
        [DispId(20), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool ReassignAnnotID(int nOldID, int nNewID);
        [DispId(0x15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DeleteAnnotation(int nID);
        [DispId(0x16), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DeleteAllAnnotations();
        [DispId(0x17), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetFont([MarshalAs(UnmanagedType.BStr)] string szFaceName, int yHeight, bool bBold, bool bItalic, int byCharSet);
        [DispId(0x18), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int GetModified();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x19)]
        void ClearModified(uint dwModFlags);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1a)]
        int AddSearchHit(int nStart, int nEnd);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1b)]
        int SetCurrentSearchHit(int nHitNumber, bool bScrollTo);
        [DispId(0x1c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DeleteAllSearchHits();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1d)]
        bool HasDelimiters();
        /// <summary>
        /// The VARIANT is passed by reference, matching the class member, so SetDelimiters may also
        /// write a value back into pvarData.
        /// </summary>
        [DispId(30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetDelimiters([MarshalAs(UnmanagedType.Struct)] ref object pvarData);
        /// <summary>
        /// Returns a VARIANT as object, matching GetWordMap on the class.
        /// </summary>
        [DispId(0x1f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetWordMap();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x20)]
        int GetWordFromChar(int nCharNum, ref bool pbIsAfterWord);
        [DispId(0x21), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Print([ComAliasName("Interop.FenvoNix.LONG_PTR")] int hDC, int nFlags, bool bContinue);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x22)]
        void SetPrintMargins(float fLeftPrintMargin, float fTopPrintMargin, float fRightPrintMargin, float fBottomPrintMargin);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x23)]
        bool IsTextSelected();
        [DispId(0x24), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool CanUndo();
        [DispId(0x25), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnEditUndo();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x26)]
        bool CanRedo();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x27)]
        void OnEditRedo();
        [DispId(40), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnEditCut();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x29)]
        void OnEditCopy();
        [DispId(0x2a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnEditPaste();
        [DispId(0x2b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool OnFindReplace(int nCommand);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2c)]
        void OnEditSelect(int nStart, int nEnd);
        [DispId(0x2d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void GetTextRange(int nFirstWord, int nLastWord, [MarshalAs(UnmanagedType.BStr)] ref string pbstrText);
        /// <summary>
        /// The last id in the sequence is 0x2e, which is 46.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2e)]
        void GetCharacterRange(int nFirstWord, int nLastWord, ref int pnFirstChar, ref int pnLastChar);
    }
}
