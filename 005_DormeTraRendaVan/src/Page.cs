/*
 * Wraps a COM page object behind a managed class: every property and method reads the IPage held
 * in pInterface, forwards the call, and then calls GC.KeepAlive(this) before returning. Members
 * that return other objects pass the raw COM interface through a matching converter or wrapper to
 * get the managed type. Members that take managed wrappers (Converter, Document) are unwrapped
 * back to their interfaces first. Equality and hashing are based on the page's UniqueID, read
 * through COM each time. Dispose releases the COM reference and clears pInterface, so the wrapper
 * must not be used afterwards.
 */
namespace DormeTra.RendaVan
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security;

    public class Page : RendaVanClass, IDisposable
    {
        /// <summary>
        /// The only link to the underlying page. The constructor sets it and both release methods
        /// clear it; once it is null, every forwarding member throws NullReferenceException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IPage pInterface = null;

        /// <summary>
        /// Exposes the held interface as a plain object for the base class, and returns null after
        /// disposal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal override object RendaVanInterface
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when p does not implement IPage, while a null p is
        /// stored as null. strStack is cleared first so that the finalize path has nothing to write
        /// unless it is set later.
        /// </summary>
        [SecuritySafeCritical]
        internal Page(object p)
        {
            this.strStack = null;
            this.pInterface = (IPage)p;
            // This runs only after both fields are assigned, so the call receives a fully
            // initialised wrapper.
            CDebugObjects.Debug(this);
        }

        /// <summary>
        /// Copies the field to a local, releases that runtime-callable wrapper, and ignores any
        /// exception from the release. It then clears the field in every case, so a second call
        /// finds null and does nothing.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            try
            {
                IPage p = this.pInterface;
                if (p != null)
                {
                    Marshal.ReleaseComObject(p);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }

        /// <summary>
        /// Used on the disposing == false path. It behaves like ReleaseInterface, but first writes
        /// strStack to debug output when strStack has been set.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize()
        {
            if (this.strStack != null)
            {
                Debug.Write(this.strStack);
            }
            try
            {
                IPage p = this.pInterface;
                if (p != null)
                {
                    Marshal.ReleaseComObject(p);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }

        public int PageNumber
        {
            [SecuritySafeCritical]
            get
            {
                // GC.KeepAlive(this) comes after the COM call returns. This keeps the wrapper
                // reachable for the whole call, so finalization cannot release pInterface while
                // the call is running. Every member below keeps this order.
                int pageNumber = this.pInterface.PageNumber;
                GC.KeepAlive(this);
                return pageNumber;
            }
        }

        public bool Active
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool active = this.pInterface.Active;
                GC.KeepAlive(this);
                return active;
            }
        }

        public bool Preprocessed
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool preprocessed = this.pInterface.Preprocessed;
                GC.KeepAlive(this);
                return preprocessed;
            }
        }

        public bool Recognized
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool recognized = this.pInterface.Recognized;
                GC.KeepAlive(this);
                return recognized;
            }
        }

        [SecuritySafeCritical]
        public void GetImage(out Image Image)
        {
            // The property returns a raw interface, and ImageConverter turns it into the managed
            // Image handed back through the out parameter. The other Get* methods follow the same
            // pattern with their own converter.
            Image = ImageConverter.InterfaceToClass(this.pInterface.Image);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void GetUserZones(out UserZones UserZones)
        {
            UserZones = UserZonesConverter.InterfaceToClass(this.pInterface.UserZones);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void GetOCRZones(out OCRZones OCRZones)
        {
            OCRZones = OCRZonesConverter.InterfaceToClass(this.pInterface.OCRZones);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void GetStatistics(out Statistics Statistics)
        {
            Statistics = StatisticsWrapper.InterfaceToClass(this.pInterface.Statistics);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(this.pInterface.Engine);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void GetDocument(out Document Document)
        {
            Document = DocumentWrapper.InterfaceToClass(this.pInterface.Document);
            GC.KeepAlive(this);
        }

        public int FrameCount
        {
            [SecuritySafeCritical]
            get
            {
                int frameCount = this.pInterface.FrameCount;
                GC.KeepAlive(this);
                return frameCount;
            }
        }

        [SecuritySafeCritical]
        public void Characters([In, Optional] object OCRZoneIndex, [Optional, In] object CellNumber, out Characters Characters)
        {
            // The zone index and cell number are passed to COM unchanged as objects, and the
            // result is converted to a Characters wrapper.
            Characters = CharactersConverter.InterfaceToClass(this.pInterface.Characters(OCRZoneIndex, CellNumber));
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public IPROCHARACTER[] CharacterArray([In, Optional] object OCRZoneIndex, [Optional, In] object CellNumber)
        {
            // Unlike Characters, this returns the COM struct array directly, with no converter
            // involved.
            IPROCHARACTER[] charArray = this.pInterface.CharacterArray(OCRZoneIndex, CellNumber);
            GC.KeepAlive(this);
            return charArray;
        }

        public bool Selected
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool selected = this.pInterface.Selected;
                GC.KeepAlive(this);
                return selected;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Setters forward the value first and then call KeepAlive, the same order the
                // getters use.
                this.pInterface.Selected = value;
                GC.KeepAlive(this);
            }
        }

        public string Note
        {
            [SecuritySafeCritical]
            get
            {
                string note = this.pInterface.Note;
                GC.KeepAlive(this);
                return note;
            }
            [SecuritySafeCritical]
            set
            {
                this.pInterface.Note = value;
                GC.KeepAlive(this);
            }
        }

        public bool FindAdditionalZones
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool findAdditionalZones = this.pInterface.FindAdditionalZones;
                GC.KeepAlive(this);
                return findAdditionalZones;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.pInterface.FindAdditionalZones = value;
                GC.KeepAlive(this);
            }
        }

        [SecuritySafeCritical]
        public void SaveImage([In] string FileName, [In] IMF_FORMAT Format, [Optional, In, DefaultParameterValue(IMAGEINDEX.II_CURRENT)] IMAGEINDEX IMAGEINDEX, [Optional, In, MarshalAs(UnmanagedType.U1), DefaultParameterValue(false)] bool Append)
        {
            // When omitted, the image index is II_CURRENT and Append is false, as the parameter
            // attributes declare.
            this.pInterface.SaveImage(FileName, Format, IMAGEINDEX, Append);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void SaveImageArea([In] string FileName, [In] IMF_FORMAT Format, [In] ref IPRORECT Rect, [Optional, In, DefaultParameterValue(IMAGEINDEX.II_CURRENT)] IMAGEINDEX IMAGEINDEX, [Optional, In, MarshalAs(UnmanagedType.U1), DefaultParameterValue(false)] bool Append)
        {
            // Rect is passed by ref, so any change the COM call makes to it is seen by the caller.
            this.pInterface.SaveImageArea(FileName, Format, ref Rect, IMAGEINDEX, Append);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void RemoveLines(out RemovedLines RemovedLines)
        {
            RemovedLines = RemovedLinesConverter.InterfaceToClass(this.pInterface.RemoveLines());
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void ImagePreprocess()
        {
            this.pInterface.ImagePreprocess();
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void ApplyPreprocessTemplate([In] string Name, [In, MarshalAs(UnmanagedType.U1)] bool Embedded)
        {
            this.pInterface.ApplyPreprocessTemplate(Name, Embedded);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void ApplyZoneTemplate([In] string Name, [In, MarshalAs(UnmanagedType.U1)] bool Embedded)
        {
            this.pInterface.ApplyZoneTemplate(Name, Embedded);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void ApplyFormTemplate([In] string Name, [In, MarshalAs(UnmanagedType.U1)] bool Embedded)
        {
            this.pInterface.ApplyFormTemplate(Name, Embedded);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void SaveFormTemplate([In] string Name, [In, MarshalAs(UnmanagedType.U1)] bool Embedded)
        {
            this.pInterface.SaveFormTemplate(Name, Embedded);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public ZONETYPE RecommendUserZone([In] int x, [In] int y, out IPRORECT Rect)
        {
            // The COM call returns the zone type and fills Rect through the out parameter in one
            // step.
            ZONETYPE zonetype = this.pInterface.RecommendUserZone(x, y, out Rect);
            GC.KeepAlive(this);
            return zonetype;
        }

        [SecuritySafeCritical]
        public void LocateZones([In, Optional, DefaultParameterValue(0)] int Flags)
        {
            // Flags is 0 when the caller leaves it out.
            this.pInterface.LocateZones(Flags);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void CreateFormTemplate()
        {
            this.pInterface.CreateFormTemplate();
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void Recognize()
        {
            this.pInterface.Recognize();
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void ConvertResults([In, Optional, DefaultParameterValue("")] string FileName, [In, Optional, DefaultParameterValue(null)] Converter Converter)
        {
            // The managed Converter is unwrapped to its interface before the call. FileName
            // defaults to the empty string and Converter defaults to null.
            this.pInterface.ConvertResults(FileName, ConverterUnwrapper.ClassToInterface(Converter));
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void CDRemove([In] CD_TYPE Type, [In] string Name)
        {
            // The CD* methods address entries by a CD_TYPE plus a name. CDCount and CDName(Type,
            // Index) work by position within one type instead.
            this.pInterface.CDRemove(Type, Name);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public int CDCount([In] CD_TYPE Type)
        {
            int num = this.pInterface.CDCount(Type);
            GC.KeepAlive(this);
            return num;
        }

        [SecuritySafeCritical]
        public string CDName([In] CD_TYPE Type, [In] int Index)
        {
            string str = this.pInterface.CDName(Type, Index);
            GC.KeepAlive(this);
            return str;
        }

        [SecuritySafeCritical]
        public void CDSetData([In] CD_TYPE Type, [In] string Name, [In] object Data)
        {
            this.pInterface.CDSetData(Type, Name, Data);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public object CDGetData([In] CD_TYPE Type, [In] string Name)
        {
            object data = this.pInterface.CDGetData(Type, Name);
            GC.KeepAlive(this);
            return data;
        }

        [SecuritySafeCritical]
        public void CopyPage([In] Document Document, [In, Optional] object PageIndex)
        {
            // The target Document wrapper is unwrapped to its interface. PageIndex is passed on as
            // an untyped object.
            this.pInterface.CopyPage(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void MovePage([In] Document Document, [In, Optional] object PageIndex)
        {
            this.pInterface.MovePage(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void DetectFillingMethod()
        {
            this.pInterface.DetectFillingMethod();
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public void DetectDropoutColorWeights([Out] out int WRed, [Out] out int WGreen, [Out] out int WBlue, [In] ref IPRORECT Rect, [Optional, In, DefaultParameterValue(IMAGEINDEX.II_CURRENT)] IMAGEINDEX CSImgIndex)
        {
            // The three weights are written by the COM call, and Rect is passed by ref.
            this.pInterface.DetectDropoutColorWeights(out WRed, out WGreen, out WBlue, ref Rect, CSImgIndex);
            GC.KeepAlive(this);
        }

        [SecuritySafeCritical]
        public IPROFRAME GetFrameInfo([In] int Index, [In, Optional, DefaultParameterValue(IMAGEINDEX.II_CURRENT)] IMAGEINDEX Image)
        {
            IPROFRAME frameInfo = this.pInterface.GetFrameInfo(Index, Image);
            GC.KeepAlive(this);
            return frameInfo;
        }

        [SecuritySafeCritical]
        public void ConvertToDirectTXT([In] string FileName, [In] DTXTOUTPUTFORMATS Format)
        {
            this.pInterface.ConvertToDirectTXT(FileName, Format);
            GC.KeepAlive(this);
        }

        public bool KeepZoneOrder
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool keepZoneOrder = this.pInterface.KeepZoneOrder;
                GC.KeepAlive(this);
                return keepZoneOrder;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.pInterface.KeepZoneOrder = value;
                GC.KeepAlive(this);
            }
        }

        public bool Bookmarked
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool bookmarked = this.pInterface.Bookmarked;
                GC.KeepAlive(this);
                return bookmarked;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.pInterface.Bookmarked = value;
                GC.KeepAlive(this);
            }
        }

        public int State
        {
            [SecuritySafeCritical]
            get
            {
                int state = this.pInterface.State;
                GC.KeepAlive(this);
                return state;
            }
        }

        public int UniqueID
        {
            [SecuritySafeCritical]
            get
            {
                int uniqueID = this.pInterface.UniqueID;
                GC.KeepAlive(this);
                return uniqueID;
            }
        }

        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // The as-cast yields null for a null argument or for any non-Page object, and both
            // cases return false.
            Page page = obj as Page;
            if (page == null)
            {
                return false;
            }
            // Each UniqueID read is a COM call. For example, two wrappers whose pages both report
            // UniqueID 7 are equal. If either wrapper has been disposed, this throws
            // NullReferenceException.
            return (page.UniqueID == this.UniqueID);
        }

        [SecuritySafeCritical]
        public override int GetHashCode()
        {
            // Returning the same UniqueID that Equals compares keeps equal pages on equal hash
            // codes.
            return this.UniqueID;
        }

        [SecuritySafeCritical]
        public void GetBackgroundZones(out BackgroundZones BackgroundZones)
        {
            BackgroundZones = BackgroundZonesConverter.InterfaceToClass(this.pInterface.BackgroundZones);
            GC.KeepAlive(this);
        }

        public PREPROCINFO PreprocessInfo
        {
            [SecuritySafeCritical]
            get
            {
                PREPROCINFO preprocessInfo = this.pInterface.PreprocessInfo;
                GC.KeepAlive(this);
                return preprocessInfo;
            }
        }

        public LANGUAGES[] Language
        {
            [SecuritySafeCritical]
            get
            {
                LANGUAGES[] language = this.pInterface.Language;
                GC.KeepAlive(this);
                return language;
            }
        }

        [SecuritySafeCritical]
        public string CheckFormTemplate()
        {
            string str = this.pInterface.CheckFormTemplate();
            GC.KeepAlive(this);
            return str;
        }

        public DOCCLASSIFICATIONINFO[] ClassificationInfo
        {
            [SecuritySafeCritical]
            get
            {
                DOCCLASSIFICATIONINFO[] classificationInfo = this.pInterface.ClassificationInfo;
                GC.KeepAlive(this);
                return classificationInfo;
            }
        }

        [SecuritySafeCritical]
        public string GetClassificationProject([Out] out int Confidence, [Out] out int ClassCount)
        {
            // Confidence and ClassCount are filled by the COM call alongside the returned project
            // name.
            string projectName = this.pInterface.GetClassificationProject(out Confidence, out ClassCount);
            GC.KeepAlive(this);
            return projectName;
        }

        [SecuritySafeCritical]
        public string GetAppliedTemplate(out int Confidence, out int PageNumber)
        {
            // Confidence and PageNumber are filled by the COM call. The out PageNumber is separate
            // from this page's PageNumber property.
            string str = this.pInterface.GetAppliedTemplate(out Confidence, out PageNumber);
            GC.KeepAlive(this);
            return str;
        }

        /// <summary>
        /// With disposing true, the interface is released quietly. With false, the finalize variant
        /// also writes strStack. Both paths leave pInterface null.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseInterface();
            }
            else
            {
                this.ReleaseInterfaceOnFinalize();
            }
        }

        public void Dispose()
        {
            // SuppressFinalize follows the release, so finalization does not run the release path
            // again. A repeated Dispose is harmless because pInterface is already null.
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
