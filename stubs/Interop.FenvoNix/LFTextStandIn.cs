// Stands in for the text viewer ActiveX control itself, which AxHost cannot create under Mono: a
// RichTextBox behind _DLFText that keeps the page text (loaded from a file or set and read back),
// its modified flag, font, context menu items and text annotations by id, and fires the control's
// events to the sink the wrapper hands it (016's AxLFText attaches it off Windows).
namespace Interop.FenvoNix
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class LFTextStandIn : RichTextBox, _DLFText
    {
        // Context menu ids the host gives for the control's own Copy and Select All (016's
        // TextControl pairs them with its EditMenuCopy and EditMenuSelectAll texts).
        private const int CommandCopy = 512, CommandSelectAll = 514;

        private readonly _DLFTextEvents sink;
        private readonly Dictionary<int, int[]> annotations = new Dictionary<int, int[]>();
        private readonly Dictionary<int, bool> linkedToImage = new Dictionary<int, bool>();
        private readonly Dictionary<uint, uint> controlColors = new Dictionary<uint, uint>();
        private uint editMode;
        private bool modified, loading;

        public LFTextStandIn(_DLFTextEvents sink)
        {
            this.sink = sink;
            ContextMenuStrip = new ContextMenuStrip();
        }

        /// <summary>
        /// Puts this control where the wrapper stands, in the wrapper's parent, since the wrapper
        /// itself gets no window here.
        /// </summary>
        public void ShowInPlaceOf(Control host)
        {
            if (host.Parent == null || Parent == host.Parent)
                return;
            Dock = host.Dock;
            Bounds = host.Bounds;
            host.Parent.Controls.Add(this);
        }

        public string PageText
        {
            get { return Text; }
            set { SetText(value); }
        }

        public uint EditMode
        {
            get { return editMode; }
            set
            {
                if (editMode == value)
                    return;
                editMode = value;
                sink.TextModeChange(value);
            }
        }

        public bool TextReadOnly
        {
            get { return ReadOnly; }
            set { ReadOnly = value; }
        }

        public uint RequestFiringModes { get; set; }
        public bool AnnotationsReadOnly { get; set; }
        public bool HasImage { get; set; }
        public bool CanDraw { get; set; }
        public int SeeThruBlackouts { get; set; }
        public int SelectedAnnotation { get; set; }

        public uint get_ControlColor(uint dwColorID)
        {
            uint color;
            return controlColors.TryGetValue(dwColorID, out color) ? color : 0;
        }

        public void set_ControlColor(uint dwColorID, uint param0) { controlColors[dwColorID] = param0; }

        public bool get_LinkedToImage(int nID)
        {
            bool linked;
            return linkedToImage.TryGetValue(nID, out linked) && linked;
        }

        public void set_LinkedToImage(int nID, bool p1) { linkedToImage[nID] = p1; }

        public void GetPageTextEx(ref string pbstrText) { pbstrText = Text; }
        public void SetPageTextEx(ref string pbstrText) { SetText(pbstrText); }

        /// <summary>
        /// Shows the text of the file; false when it cannot be read.
        /// </summary>
        public bool LoadTextFromFile(string szFileName)
        {
            string text;
            try
            {
                text = File.ReadAllText(szFileName);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                return false;
            }
            SetText(text);
            return true;
        }

        /// <summary>
        /// Adds an item to the context menu; choosing it runs the control's own Copy or Select All
        /// and reports it through ContextSelection.
        /// </summary>
        public bool SetContextMenuItem(int nID, int nMenu, string strItemText, int nFlags, bool bHidden)
        {
            ToolStripItem item = ContextMenuStrip.Items.Add(strItemText, null, delegate
            {
                if (nID == CommandCopy)
                    Copy();
                else if (nID == CommandSelectAll)
                    SelectAll();
                sink.ContextSelection(nID);
            });
            item.Visible = !bHidden;
            return true;
        }

        public void DeleteAllContextItems() { ContextMenuStrip.Items.Clear(); }

        public void GetAnnotation(int nID, ref int pdwStyle, ref int pnStart, ref int pnEnd, ref int pColor)
        {
            int[] annotation;
            if (!annotations.TryGetValue(nID, out annotation))
                return;
            pdwStyle = annotation[0];
            pnStart = annotation[1];
            pnEnd = annotation[2];
            pColor = annotation[3];
        }

        /// <summary>
        /// Marks the characters from nStart to nEnd with the annotation's colour (ARGB).
        /// </summary>
        public void SetAnnotation(int nID, uint dwStyle, int nStart, int nEnd, uint color)
        {
            DeleteAnnotation(nID);
            annotations[nID] = new int[] { (int)dwStyle, nStart, nEnd, (int)color };
            Mark(nStart, nEnd, Color.FromArgb((int)color | unchecked((int)0xFF000000)));
        }

        public bool ReassignAnnotID(int nOldID, int nNewID)
        {
            int[] annotation;
            if (!annotations.TryGetValue(nOldID, out annotation) || annotations.ContainsKey(nNewID))
                return false;
            annotations.Remove(nOldID);
            annotations[nNewID] = annotation;
            return true;
        }

        public void DeleteAnnotation(int nID)
        {
            int[] annotation;
            if (!annotations.TryGetValue(nID, out annotation))
                return;
            annotations.Remove(nID);
            Mark(annotation[1], annotation[2], BackColor);
        }

        public void DeleteAllAnnotations()
        {
            foreach (int id in new List<int>(annotations.Keys))
                DeleteAnnotation(id);
        }

        /// <summary>
        /// Sets the font; yHeight is in points.
        /// </summary>
        public void SetFont(string szFaceName, int yHeight, bool bBold, bool bItalic, int byCharSet)
        {
            FontStyle style = (bBold ? FontStyle.Bold : FontStyle.Regular) | (bItalic ? FontStyle.Italic : FontStyle.Regular);
            Font = new Font(szFaceName, yHeight, style, GraphicsUnit.Point, (byte)byCharSet);
        }

        public int GetModified() { return modified ? 1 : 0; }
        public void ClearModified(uint dwModFlags) { modified = false; }

        public bool IsTextSelected() { return SelectionLength > 0; }
        bool _DLFText.CanUndo() { return CanUndo; }
        public void OnEditUndo() { Undo(); }
        bool _DLFText.CanRedo() { return CanRedo; }
        public void OnEditRedo() { Redo(); }
        public void OnEditCut() { Cut(); }
        public void OnEditCopy() { Copy(); }
        public void OnEditPaste() { Paste(); }
        public void OnEditSelect(int nStart, int nEnd) { Select(nStart, nEnd - nStart); }

        public void AboutBox() { throw new NotSupportedException(); }
        public void SetErrorText(string szErrorText) { throw new NotSupportedException(); }
        public int AddSearchHit(int nStart, int nEnd) { throw new NotSupportedException(); }
        public int SetCurrentSearchHit(int nHitNumber, bool bScrollTo) { throw new NotSupportedException(); }
        public void DeleteAllSearchHits() { throw new NotSupportedException(); }
        public bool HasDelimiters() { throw new NotSupportedException(); }
        public void SetDelimiters(ref object pvarData) { throw new NotSupportedException(); }
        public object GetWordMap() { throw new NotSupportedException(); }
        public int GetWordFromChar(int nCharNum, ref bool pbIsAfterWord) { throw new NotSupportedException(); }
        public bool Print(int hDC, int nFlags, bool bContinue) { throw new NotSupportedException(); }
        public void SetPrintMargins(float fLeftPrintMargin, float fTopPrintMargin, float fRightPrintMargin, float fBottomPrintMargin) { throw new NotSupportedException(); }
        public bool OnFindReplace(int nCommand) { throw new NotSupportedException(); }
        public void GetTextRange(int nFirstWord, int nLastWord, ref string pbstrText) { throw new NotSupportedException(); }
        public void GetCharacterRange(int nFirstWord, int nLastWord, ref int pnFirstChar, ref int pnLastChar) { throw new NotSupportedException(); }

        /// <summary>
        /// Replaces the page text as the host's own (not a user edit: unmodified, no annotations).
        /// </summary>
        private void SetText(string text)
        {
            loading = true;
            annotations.Clear();
            Text = text ?? string.Empty;
            loading = false;
            modified = false;
        }

        private void Mark(int start, int end, Color color)
        {
            int selectionStart = SelectionStart, selectionLength = SelectionLength;
            Select(start, Math.Max(0, end - start));
            SelectionBackColor = color;
            Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// A change by the user marks the text modified and is reported through TextEditing.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (loading)
                return;
            modified = true;
            sink.TextEditing(true);
        }
    }
}
