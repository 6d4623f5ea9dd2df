namespace DormeTra.RendaVan
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security;
  using DormeTra.RendaVan.NativeMarshalers;

  /// <summary>Represents a document which was previously processed</summary>
  /// <seealso cref="Images">Interface Images</seealso>
  /// <seealso cref="Zones">Interface Zones</seealso>
  /// <seealso cref="MORName">Class MORName</seealso>
  /// <seealso cref="CDNameEx">Method CDNameEx</seealso>
  /// <seealso cref="OnDocumentFinished">Event OnDocumentFinished</seealso>
  /// <seealso cref="OnPageFinished">Event OnPageFinished</seealso>
  /// <seealso cref="OnError">Event OnError</seealso>
  public partial class Document : CoClass
  {
    /// <summary>Gets the training data for this document.</summary>
    /// <param name="Name">Name of the training data file.  Includes the path if this is an embedded training data.</param>
    /// <param name="Embedded"><c>True</c> if this is an embedded training data.</param>
    [SecuritySafeCritical]
    public void GetTrainingData(out string Name, out bool Embedded)
    {
      // The native call reports booleans as a 16-bit short where -1 means true and 0 means false;
      // only -1 maps to true, so any other nonzero value reads as false.
      short embeddedRaw;
      // ThrowExceptionForHR turns a failing HRESULT into a .NET exception, so Embedded is never
      // assigned from a failed call.
      Marshal.ThrowExceptionForHR(pGetTrainingData(pInterface, out Name, out embeddedRaw));
      Embedded = (embeddedRaw == -1);
    }

    /// <summary>Gets the recognition user dictionary for this document.</summary>
    /// <param name="Name">Name of the recognition user dictionary file.  Includes the path if this is an embedded user dictionary.</param>
    /// <param name="Embedded"><c>True</c> if this is an embedded user dictionary.</param>
    /// <param name="SectionName">Name of the embedded section that contains the user dictionary.  (optional)</param>
    [SecuritySafeCritical]
    public void GetUserDictionary(out string Name, out bool Embedded, [Optional] out object SectionName)
    {
      // Embedded comes back as a 16-bit short in which only -1 counts as true.
      short embeddedRaw;
      // The optional section name travels as a VARIANT so that an omitted argument can be told
      // apart from an empty string.
      Variant sectionNameVariant;
      Marshal.ThrowExceptionForHR(pGetUserDictionary(pInterface, out Name, out embeddedRaw, out sectionNameVariant));
      Embedded = (embeddedRaw == -1);
      // The VARIANT is converted to a managed object before Clear, because Clear releases what the
      // VARIANT holds and a later read would see nothing.
      SectionName = sectionNameVariant.ToObject();
      // Clear runs only on success; if the call throws, the local VARIANT is never cleared.
      sectionNameVariant.Clear();
    }

    /// <summary>Sets the recognition user dictionary for this document.</summary>
    /// <param name="Name">Name of the recognition user dictionary file.  Includes the path if this is an embedded user dictionary.</param>
    /// <param name="Embedded"><c>True</c> if this is an embedded user dictionary.</param>
    /// <param name="SectionName">Name of the embedded section that contains the user dictionary.  (optional)</param>
    [SecuritySafeCritical]
    public void SetUserDictionary(string Name, bool Embedded, [Optional] object SectionName)
    {
      // An omitted SectionName arrives as Type.Missing and is wrapped like any other value; the
      // native side decides how to treat it.
      Variant sectionNameVariant = Variant.ToVariant(SectionName);
      // A managed bool is sent as -1 for true and 0 for false, the 16-bit boolean the native
      // interface expects.
      Marshal.ThrowExceptionForHR(pSetUserDictionary(pInterface, Name, Embedded ? (short)(-1) : (short)(0), sectionNameVariant));
      // The VARIANT is cleared after the call to release whatever ToVariant allocated; a throwing
      // call skips this step.
      sectionNameVariant.Clear();
    }

    /// <summary>Starts recognition for this document.</summary>
    /// <param name="Pages">The pages wish to process. If the value is not specified, it processes all non-suspect pages.</param>
    [SecuritySafeCritical]
    public void Recognize([Optional] object Pages)
    {
      // Pages may be omitted, in which case the engine processes every non-suspect page; the value
      // is passed through as a VARIANT without any checking here.
      Variant pagesVariant = Variant.ToVariant(Pages);
      // Recognition runs inside the native engine; a failing HRESULT surfaces as an exception and
      // the VARIANT below is then left uncleared.
      Marshal.ThrowExceptionForHR(pRecognize(pInterface, pagesVariant));
      pagesVariant.Clear();
    }

    /// <summary>Converts the recognition results to a new format.</summary>
    /// <param name="FileName">Name of the output file.  Optional if a converter is specified, required otherwise.  (default = "")</param>
    /// <param name="Converter">The <see cref="Converter"/> to be used for the format conversion.  Optional if output format has been previously specified, required otherwise.  (default = null)</param>
    /// <param name="Pages">The pages wish to convert. If the value is not specified, it converts all non-suspect pages.</param>
    [SecuritySafeCritical]
    public void ConvertResults([Optional, DefaultParameterValue("")] string FileName, [Optional, DefaultParameterValue(null)] Converter Converter, [Optional] object Pages)
    {
      // Pages is wrapped the same way as in Recognize, so an omitted value means all non-suspect
      // pages.
      Variant pagesVariant = Variant.ToVariant(Pages);
      // A null Converter is sent as a null interface pointer, so the engine falls back to an
      // output format set earlier; with neither a converter nor a prior format, FileName is
      // required.
      Marshal.ThrowExceptionForHR(pConvertResults(pInterface, FileName, (Converter == null) ? IntPtr.Zero : Converter.pInterface, pagesVariant));
      // Clear releases the page list VARIANT only when the call succeeds.
      pagesVariant.Clear();
    }

    /// <summary>Runs the OmniPage Capture application with OCR results</summary>
    /// <param name="FileName">Name of the workflow file (.ows) to process the OCR result</param>
    /// <seealso cref="DormeTra.RendaVan.Engine.UpdateXYRatio">Property Engine.UpdateXYRatio</seealso>
    /// <seealso cref="DormeTra.RendaVan.Converter.OutputOriginalImage">Property Converter.OutputOriginalImage</seealso>
    /// <seealso cref="DormeTra.RendaVan.Converter.ExcelFitToPage">Property Converter.ExcelFitToPage</seealso>
    /// <seealso cref="DormeTra.RendaVan.Document.UICaption">Property Document.UICaption</seealso>
    [SecuritySafeCritical]
    public void ExecuteWorkflow(string FileName)
    {
      Marshal.ThrowExceptionForHR(pExecuteWorkflow(pInterface, FileName));
    }

    /// <summary>Sets the weights for each color (Red, Green, Blue) component for optical character recognition, from 0 to 100.</summary>
    /// <param name="Red">A percent (0-100) of the importance of the red color component</param>
    /// <param name="Green">A percent (0-100) of the importance of the green color component</param>
    /// <param name="Blue">A percent (0-100) of the importance of the blue color component</param>
    [SecuritySafeCritical]
    public void SetDropoutColorWeights(int Red, int Green, int Blue)
    {
      // The weights are not range-checked here; values outside 0 to 100 go to the engine
      // unchanged.
      Marshal.ThrowExceptionForHR(pSetDropoutColorWeights(pInterface, Red, Green, Blue));
    }

    /// <summary>Gets the weights for each color (Red, Green, Blue) component for optical character recognition.</summary>
    /// <param name="Red">A percent (0-100) of the importance of the red color component</param>
    /// <param name="Green">A percent (0-100) of the importance of the green color component</param>
    /// <param name="Blue">A percent (0-100) of the importance of the blue color component</param>
    [SecuritySafeCritical]
    public void GetDropoutColorWeights(out int Red, out int Green, out int Blue)
    {
      Marshal.ThrowExceptionForHR(pGetDropoutColorWeights(pInterface, out Red, out Green, out Blue));
    }

    /// <summary>Sets the thumbnail image information.</summary>
    /// <param name="Info">Thumbnail image information.</param>
    /// <param name="Color">Color used for binarization the thumbnail.</param>
    [SecuritySafeCritical]
    public void SetThumbnailImgInfo(ImageInfo Info, uint Color)
    {
      // A null ImageInfo is sent as a null interface pointer rather than raising an exception on
      // the managed side.
      Marshal.ThrowExceptionForHR(pSetThumbnailImgInfo(pInterface, (Info == null) ? IntPtr.Zero : Info.pInterface, Color));
    }

    /// <summary>Gets the thumbnail image information.</summary>
    /// <param name="Info">Thumbnail image information.</param>
    /// <param name="Color">Color used for binarization the thumbnail.</param>
    [SecuritySafeCritical]
    public void GetThumbnailImgInfo(out ImageInfo Info, out uint Color)
    {
      IntPtr infoRaw;
      // Color is filled directly by the native call; Info arrives as a raw interface pointer.
      Marshal.ThrowExceptionForHR(pGetThumbnailImgInfo(pInterface, out infoRaw, out Color));
      // A null native pointer gives a null Info instead of a wrapper around a zero pointer; the
      // second argument is passed to the ImageInfo wrapper as false.
      Info = (infoRaw == IntPtr.Zero) ? null : new ImageInfo(infoRaw, false);
    }

    /// <summary>Runs recognition and format conversion in a single pass process mode.</summary>
    /// <param name="Images">The image file names. It could be a single string or an array of strings.</param>
    /// <param name="OutputFileName">The output file name. (Default = empty so it doesn't save the result)</param>
    /// <param name="Converter">The output converter. (default = null)</param>
    [SecuritySafeCritical]
    public void ProcessPages([Optional] object Images, string OutputFileName = "", Converter Converter = null)
    {
      // Images may be one file name or an array of names; both travel in a single VARIANT.
      Variant imagesVariant = Variant.ToVariant(Images);
      // An empty OutputFileName runs the pass without saving the result, and a null Converter is
      // sent as a null pointer.
      Marshal.ThrowExceptionForHR(pProcessPages(pInterface, imagesVariant, OutputFileName, (Converter == null) ? IntPtr.Zero : Converter.pInterface));
      // The image list VARIANT is released only after a successful call.
      imagesVariant.Clear();
    }

    /// <summary>Sets the user zone template for this document.</summary>
    /// <param name="Name">Name of the user zone template file.  Includes the path if this is an embedded user zone template.</param>
    /// <param name="Embedded"><c>True</c> if this is an embedded user zone template.</param>
    /// <seealso cref="SetUserDictionary">Method SetUserDictionary</seealso>
    [SecuritySafeCritical]
    public void SetZoneTemplate(string Name, bool Embedded)
    {
      // Embedded is sent as -1 or 0, matching the 16-bit boolean used by the getter.
      Marshal.ThrowExceptionForHR(pSetZoneTemplate(pInterface, Name, Embedded ? (short)(-1) : (short)(0)));
    }

    /// <summary>Gets the user zone template for this document.</summary>
    /// <param name="Name">Name of the user zone template file.  Includes the path if this is an embedded user zone template.</param>
    /// <param name="Embedded"><c>True</c> if this is an embedded user zone template.</param>
    /// <seealso cref="GetUserDictionary">Method GetUserDictionary</seealso>
    [SecuritySafeCritical]
    public void GetZoneTemplate(out string Name, out bool Embedded)
    {
      short embeddedRaw;
      // On failure an exception is thrown before Embedded is derived.
      Marshal.ThrowExceptionForHR(pGetZoneTemplate(pInterface, out Name, out embeddedRaw));
      // Only -1 is read as true.
      Embedded = (embeddedRaw == -1);
    }

    /// <summary>Gets the requested knowledge base or code definition name.</summary>
    /// <param name="Type">Flag indicating what the knowledge base or code definition type. (All flags are single and mutually exclusive)</param>
    /// <param name="Index">Specifies the index of the user dictionary. Pass in the index of the user dictionary you want to get, and the CD_USERx flags. The first one is 0. (This will be ignored if CD_RECOGNITIONLANGUAGE is specified)</param>
    /// <param name="Name">Pointer to a buffer that receives the MOR short name (no path is returned here, use FullPath for it).</param>
    /// <param name="FullPath">Pointer to a buffer that receives the MOR fully qualified file path.</param>
    /// <seealso cref="MORName">Class MORName</seealso>
    [SecuritySafeCritical]
    public void CDNameEx(CD_TYPE Type, int Index, out string Name, out string FullPath)
    {
      // Index applies to the CD_USERx types and is ignored for CD_RECOGNITIONLANGUAGE; Name
      // receives the short name and FullPath the full file path.
      Marshal.ThrowExceptionForHR(pCDNameEx(pInterface, Type, Index, out Name, out FullPath));
    }

    /// <summary>Enables control of the user interface to provide feedback to the user during processing.</summary>
    /// <param name="Enable"><c>True</c> to show the user interface, and <c>False</c> to not.</param>
    /// <seealso cref="OnDocumentFinished">Event OnDocumentFinished</seealso>
    /// <seealso cref="OnPageFinished">Event OnPageFinished</seealso>
    /// <seealso cref="OnError">Event OnError</seealso>
    [SecuritySafeCritical]
    public void EnableUIMode(bool Enable)
    {
      // Sent as -1 for true and 0 for false.
      Marshal.ThrowExceptionForHR(pEnableUIMode(pInterface, Enable ? (short)(-1) : (short)(0)));
    }

    /// <summary>Gets the option setting object for this document.</summary>
    /// <param name="SettingManager">Pointer to a buffer that receives the option setting object.</param>
    [SecuritySafeCritical]
    public void GetSettingManager(out SettingManager SettingManager)
    {
      IntPtr settingManagerRaw;
      // The setting object comes back as a raw interface pointer.
      Marshal.ThrowExceptionForHR(pGetSettingManager(pInterface, out settingManagerRaw));
      // A null pointer yields a null SettingManager rather than a wrapper around zero.
      SettingManager = (settingManagerRaw == IntPtr.Zero) ? null : new SettingManager(settingManagerRaw, false);
    }

    /// <summary>Check if the two objects are referring to the same document.</summary>
    /// <param name="obj">The other object to compare.</param>
    [SecuritySafeCritical]
    public override bool Equals(object obj)
    {
      // Equality is by the engine's UniqueID, so two wrappers over the same native document
      // compare equal even when they are different managed objects.
      Document doc = obj as Document;
      // Non-Document objects and null always give false.
      return (doc != null) && (doc.UniqueID == this.UniqueID);
    }

    /// <summary>Gets the hash code of the document based on its unique ID.</summary>
    [SecuritySafeCritical]
    public override int GetHashCode()
    {
      // The hash uses the same UniqueID as Equals, so equal documents always share a hash code;
      // each call reads UniqueID again, so the hash is only stable while that ID stays the same.
      return this.UniqueID;
    }

    /// <summary>Gets statistics of the recognition.</summary>
    /// <param name="Statistics">A pointer to statistics.</param>
    [SecuritySafeCritical]
    public void GetStatistics(out Statistics Statistics)
    {
      IntPtr StatisticsRaw;
      // Statistics arrive as a raw interface pointer.
      Marshal.ThrowExceptionForHR(pGetStatistics(pInterface, out StatisticsRaw));
      // A null pointer gives a null Statistics object.
      Statistics = (StatisticsRaw == IntPtr.Zero) ? null : new Statistics(StatisticsRaw, false);
    }

    /// <summary>Gets an object specified by <c>Position</c>.</summary>
    /// <param name="Page">1-based page index that the Position is specified</param>
    /// <param name="Position">Data position that wish to retrieve the character-by-character text.</param>
    /// <param name="WordList">Word list (comma deliminated) that takes a snippet of proximity words before or after this position. It could be a single string or an array of strings.</param>
    /// <param name="Flags">Bit fields of options, bit combinations are not allowed.</param>
    /// <param name="WordEnvLen">Number of characters before and after the position to return in the text surrounding the found position.</param>
    /// <param name="SearchText">Found text object.</param>
    [SecuritySafeCritical]
    public void GetFindText(int Page, int Position, object WordList, FINDTEXTFLAG Flags, int WordEnvLen, out SearchText SearchText)
    {
      // WordList may be one comma-delimited string or an array of strings; both travel in one
      // VARIANT.
      Variant WordListVariant = Variant.ToVariant(WordList);
      IntPtr SearchTextRaw;
      // Page is 1-based, and Flags must hold a single option because bit combinations are not
      // allowed.
      Marshal.ThrowExceptionForHR(pGetFindText(pInterface, Page, Position, WordListVariant, Flags, WordEnvLen, out SearchTextRaw));
      // The word list VARIANT is cleared before the result is wrapped, since the result does not
      // depend on it.
      WordListVariant.Clear();
      // A null pointer gives a null SearchText, which the caller has to check for.
      SearchText = (SearchTextRaw == IntPtr.Zero) ? null : new SearchText(SearchTextRaw, false);
    }

    /// <summary>Gets the custom document property.</summary>
    /// <param name="Type">The custom document property type.</param>
    /// <returns>The property string value.</returns>
    [SecuritySafeCritical]
    public string GetDocumentProperty(DOCUMENT_PROPERTY Type)
    {
      string Value;
      // The value comes back as a string from the native side.
      Marshal.ThrowExceptionForHR(pGetDocumentProperty(pInterface, Type, out Value));
      return Value;
    }

    /// <summary>Sets the custom document property.</summary>
    /// <param name="Type">The custom document property type.</param>
    /// <param name="Value">The property string value.</param>
    [SecuritySafeCritical]
    public void SetDocumentProperty(DOCUMENT_PROPERTY Type, string Value)
    {
      Marshal.ThrowExceptionForHR(pSetDocumentProperty(pInterface, Type, Value));
    }

    /// <summary>Clears any memory associated with the document.  Frees memory space used for the document's image.</summary>
    [SecuritySafeCritical]
    public void CleanBuffers()
    {
      // This releases the native memory held for the document's image; the managed wrapper stays
      // usable afterwards.
      Marshal.ThrowExceptionForHR(pCleanBuffers(pInterface));
    }

    /// <summary> Indicates whether or not the document is the active document.</summary>
    public bool Active
    {
      [SecuritySafeCritical]
      get
      {
        short activeRaw;
        // Only -1 is read as true.
        Marshal.ThrowExceptionForHR(pGetActive(pInterface, out activeRaw));
        return (activeRaw == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // A managed bool is sent as -1 or 0.
        Marshal.ThrowExceptionForHR(pSetActive(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary> Sets or returns the minimum number of columns that can be autozoned.</summary>
    public int AutoZoning_Column
    {
      [SecuritySafeCritical]
      get
      {
        int Column;
        // The minimum column count is passed through unchecked in both directions.
        Marshal.ThrowExceptionForHR(pGetAutoZoning_Column(pInterface, out Column));
        return Column;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetAutoZoning_Column(pInterface, value));
      }
    }

    /// <summary> Sets or returns whether or not autozoning a column as a form. (Default = False)</summary>
    public bool AutoZoning_Form
    {
      [SecuritySafeCritical]
      get
      {
        short FormRaw;
        Marshal.ThrowExceptionForHR(pGetAutoZoning_Form(pInterface, out FormRaw));
        return (FormRaw == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // True is sent as -1, false as 0.
        Marshal.ThrowExceptionForHR(pSetAutoZoning_Form(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary> Sets or returns whether or not autozoning free-form (text outside column and tables) text as a form.</summary>
    public bool AutoZoning_FreeForm
    {
      [SecuritySafeCritical]
      get
      {
        short FreeFormRaw;
        // Only -1 from the engine is read as true.
        Marshal.ThrowExceptionForHR(pGetAutoZoning_FreeForm(pInterface, out FreeFormRaw));
        return (FreeFormRaw == -1);
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetAutoZoning_FreeForm(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary> Sets or returns the minimum number of graphics that can be autozoned.</summary>
    public int AutoZoning_Graphics
    {
      [SecuritySafeCritical]
      get
      {
        int Graphics;
        Marshal.ThrowExceptionForHR(pGetAutoZoning_Graphics(pInterface, out Graphics));
        return Graphics;
      }
      [SecuritySafeCritical]
      set
      {
        // No range check is made here; the engine rejects values it cannot use.
        Marshal.ThrowExceptionForHR(pSetAutoZoning_Graphics(pInterface, value));
      }
    }

    /// <summary> Sets or returns the minimum number of tables that can be autozoned.</summary>
    public int AutoZoning_Table
    {
      [SecuritySafeCritical]
      get
      {
        int Table;
        Marshal.ThrowExceptionForHR(pGetAutoZoning_Table(pInterface, out Table));
        return Table;
      }
      [SecuritySafeCritical]
      set
      {
        // Passed to the engine unchecked.
        Marshal.ThrowExceptionForHR(pSetAutoZoning_Table(pInterface, value));
      }
    }

    /// <summary>Gets or sets black and white translations</summary>
    public IMG_CONVERSION Binarization
    {
      [SecuritySafeCritical]
      get
      {
        IMG_CONVERSION ConversionMode;
        Marshal.ThrowExceptionForHR(pGetBinarization(pInterface, out ConversionMode));
        return ConversionMode;
      }
      [SecuritySafeCritical]
      set
      {
        // The enum value is passed straight to the engine without validation.
        Marshal.ThrowExceptionForHR(pSetBinarization(pInterface, value));
      }
    }

    /// <summary>Sets or gets the brightness</summary>
    /// <seealso cref="DormeTra.RendaVan.Document.BrightnessThreshold">Property Document.BrightnessThreshold</seealso>
    public int Brightness
    {
      [SecuritySafeCritical]
      get
      {
        int fieldvalue;
        Marshal.ThrowExceptionForHR(pGetBrightness(pInterface, out fieldvalue));
        return fieldvalue;
      }
      [SecuritySafeCritical]
      set
      {
        // Brightness is not range-checked; BrightnessThreshold is set through its own property.
        Marshal.ThrowExceptionForHR(pSetBrightness(pInterface, value));
      }
    }

    /// <summary> Sets or returns the brightness threshold.</summary>
    public int BrightnessThreshold
    {
      [SecuritySafeCritical]
      get
      {
        int BrightThreshold;
        Marshal.ThrowExceptionForHR(pGetBrightnessThreshold(pInterface, out BrightThreshold));
        return BrightThreshold;
      }
      [SecuritySafeCritical]
      set
      {
        // Passed to the engine unchecked.
        Marshal.ThrowExceptionForHR(pSetBrightnessThreshold(pInterface, value));
      }
    }

    /// <summary>Sets or gets whether Engine should recover serious failures in image enhancements or OCR</summary>
    /// <seealso cref="DormeTra.RendaVan.Document.Brightness">Property Document.Brightness</seealso>
    /// <seealso cref="DormeTra.RendaVan.Engine.HaltOnFault">Property Engine.HaltOnFault</seealso>
    public bool Check
    {
      [SecuritySafeCritical]
      get
      {
        short boolvalue;
        Marshal.ThrowExceptionForHR(pGetCheck(pInterface, out boolvalue));
        // Only -1 counts as true.
        return (boolvalue == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // Sent as -1 or 0.
        Marshal.ThrowExceptionForHR(pSetCheck(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary>Gets or sets black to white translation this document</summary>
    /// <seealso cref="DormeTra.RendaVan.Document.Binarization">Property Document.Binarization</seealso>
    /// <seealso cref="DormeTra.RendaVan.Document.Inversion">Property Document.Inversion</seealso>
    public IMG_CONVERSION Conversion
    {
      [SecuritySafeCritical]
      get
      {
        IMG_CONVERSION cv;
        Marshal.ThrowExceptionForHR(pGetConversion(pInterface, out cv));
        return cv;
      }
      [SecuritySafeCritical]
      set
      {
        // Shares the IMG_CONVERSION type with Binarization; the two are set through separate
        // native calls.
        Marshal.ThrowExceptionForHR(pSetConversion(pInterface, value));
      }
    }

    /// <summary> Sets or returns whether to find and correct skewed vertical text lines. (Default = False)</summary>
    public bool Correction
    {
      [SecuritySafeCritical]
      get
      {
        short Correct;
        Marshal.ThrowExceptionForHR(pGetCorrection(pInterface, out Correct));
        return (Correct == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // Sent as -1 or 0.
        Marshal.ThrowExceptionForHR(pSetCorrection(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary>Gets or sets the decompress method of this document</summary>
    public IMG_DECOMP DecompMethod
    {
      [SecuritySafeCritical]
      get
      {
        IMG_DECOMP DecompMethod;
        Marshal.ThrowExceptionForHR(pGetDecompMethod(pInterface, out DecompMethod));
        return DecompMethod;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetDecompMethod(pInterface, value));
      }
    }

    /// <summary>Gets or sets the default filling method for the document.</summary>
    public FILLINGMETHOD DefaultFillingMethod
    {
      [SecuritySafeCritical]
      get
      {
        FILLINGMETHOD DefFillingMethod;
        Marshal.ThrowExceptionForHR(pGetDefaultFillingMethod(pInterface, out DefFillingMethod));
        return DefFillingMethod;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetDefaultFillingMethod(pInterface, value));
      }
    }

    /// <summary>Gets or sets the default recognition module used in the document</summary>
    /// <seealso cref="DormeTra.RendaVan.Zone.RecogModule">Property Zone.RecogModule</seealso>
    public RECOGNITIONMODULE DefaultRecognitionModule
    {
      [SecuritySafeCritical]
      get
      {
        RECOGNITIONMODULE RecognitionMode;
        Marshal.ThrowExceptionForHR(pGetDefaultRecognitionModule(pInterface, out RecognitionMode));
        return RecognitionMode;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetDefaultRecognitionModule(pInterface, value));
      }
    }

    /// <summary> Sets or returns the deskewing mode for this process.</summary>
    public IMG_DESKEW Deskew
    {
      [SecuritySafeCritical]
      get
      {
        IMG_DESKEW DeskewMode;
        Marshal.ThrowExceptionForHR(pGetDeskew(pInterface, out DeskewMode));
        return DeskewMode;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetDeskew(pInterface, value));
      }
    }

    /// <summary>Sets or gets whether image despeckle is turn on for the next recognition</summary>
    /// <seealso cref="DormeTra.RendaVan.Document.DownSample">Property Document.DownSample</seealso>
    /// <seealso cref="DormeTra.RendaVan.Document.FaxCorrection">Property Document.FaxCorrection</seealso>
    public bool DespeckleMode
    {
      [SecuritySafeCritical]
      get
      {
        short boolvalue;
        Marshal.ThrowExceptionForHR(pGetDespeckleMode(pInterface, out boolvalue));
        return (boolvalue == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // This applies to the next recognition; pages already recognized are left as they are.
        Marshal.ThrowExceptionForHR(pSetDespeckleMode(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary>Sets or gets whether Engine should reduce image resolution when exporting to PDF</summary>
    /// <seealso cref="DormeTra.RendaVan.Document.DespeckleMode">Property Document.DespeckleMode</seealso>
    /// <seealso cref="DormeTra.RendaVan.Document.FaxCorrection">Property Document.FaxCorrection</seealso>
    public bool DownSample
    {
      [SecuritySafeCritical]
      get
      {
        short boolvalue;
        Marshal.ThrowExceptionForHR(pGetDownSample(pInterface, out boolvalue));
        return (boolvalue == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // Sent as -1 or 0; per the summary, this affects PDF export.
        Marshal.ThrowExceptionForHR(pSetDownSample(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary> Sets or returns whether image split tool is turn on for the next recognition</summary>
    public bool FaxCorrection
    {
      [SecuritySafeCritical]
      get
      {
        short SplitImage;
        Marshal.ThrowExceptionForHR(pGetFaxCorrection(pInterface, out SplitImage));
        return (SplitImage == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // This applies to the next recognition.
        Marshal.ThrowExceptionForHR(pSetFaxCorrection(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary>Gets the path and file name of this document.</summary>
    /// <seealso cref="DormeTra.RendaVan.Document.UICaption">Property Document.UICaption</seealso>
    /// <seealso cref="DormeTra.RendaVan.Engine.AddTask">Method Engine.AddTask</seealso>
    public string FileName
    {
      [SecuritySafeCritical]
      get
      {
        string FileName;
        // There is no setter; the path belongs to the native document.
        Marshal.ThrowExceptionForHR(pGetFileName(pInterface, out FileName));
        return FileName;
      }
    }

    /// <summary>Gets or sets character output filter for a block.</summary>
    /// <seealso cref="DormeTra.RendaVan.Block.Filter">Property Block.Filter</seealso>
    public CHR_FILTER Filter
    {
      [SecuritySafeCritical]
      get
      {
        CHR_FILTER ccf;
        Marshal.ThrowExceptionForHR(pGetFilter(pInterface, out ccf));
        return ccf;
      }
      [SecuritySafeCritical]
      set
      {
        // The enum is passed straight through.
        Marshal.ThrowExceptionForHR(pSetFilter(pInterface, value));
      }
    }

    /// <summary>Gets or sets additional character output filter for a block.</summary>
    //  Possible values of FilterPlus can be combination of these flags: FP_TILDE3_SUBST (substitute Tilde 3 rejects with `), FP_DOT_TILDE_SUBST (substitute dot-tilde rejects with `), FP_TILDE_DOT_SUBST (substitute tilde-dot rejects with `), FP_QUOTE_TILDE_SUBST (substitute quote-tilde rejects with `), FP_SEMI_TILDE_SUBST (substitute semicolon-tilde rejects with `), FP_CARET_TILDE_SUBST (substitute caret-tilde rejects with `), FP_GRAVEQUOTE_TILDE_SUBST (substitute graveaccent-quote-tilde rejects with `), FP_GRAVEQUOTE_QUOTE_SUBST (substitute graveaccent-quote-quote rejects with `), FP_QUOTE_GRAVEQUOTE_SUBST (substitute quote-graveaccent-quote rejects with `), FP_QUOTE_DASH_SUBST (substitute quote-dash rejects with `), FP_DBLQUOTE_DBLQUOTE_SUBST (substitute DBLQUOTE-DBLQUOTE rejects with `), FP_TILDE2_TRIM (drop reject chars ~2 from beginning and end of a string), FP_TILDE_TRIM (drop reject chars ~ from beginning and end of a string),          FP_CARET_TRIM (drop reject chars ^ from beginning at the end of a string), FP_DOT_TRIM (drop reject chars . from beginning and end of a string, 2 options), FP_QUOTE_TRIM (drop reject chars ' from beginning and end of a string, 2 options), FP_GRAVEQUOTE_TRIM (drop reject chars ` from beginning and end of a string), FP_UNDERSCORE_TRIM (drop reject chars _ from the end of a string), FP_ALL_CHAR (flag all character except digits), FP_ALL_NUM (flag all digit characters).
    /// <seealso cref="DormeTra.RendaVan.Block.Filter">Property Block.Filter</seealso>
    /// <seealso cref="DormeTra.RendaVan.Block.FilterPlus">Property Block.FilterPlus</seealso>
    public string FilterPlus
    {
      [SecuritySafeCritical]
      get
      {
        string ccfPlus;
        Marshal.ThrowExceptionForHR(pGetFilterPlus(pInterface, out ccfPlus));
        return ccfPlus;
      }
      [SecuritySafeCritical]
      set
      {
        // FilterPlus is a string of flag names, passed through with no parsing or validation here.
        Marshal.ThrowExceptionForHR(pSetFilterPlus(pInterface, value));
      }
    }

    /// <summary>Set or returns whether or not to search for lines in the borders of templates.</summary>
    /// <seealso cref="DormeTra.RendaVan.Document.KeepOriginalImage">Property Document.KeepOriginalImage</seealso>
    /// <seealso cref="DormeTra.RendaVan.PDFImageInfo.LinesLayer">Property PDFImageInfo.LinesLayer</seealso>
    public bool FindBarZones
    {
      [SecuritySafeCritical]
      get
      {
        short BarZones;
        Marshal.ThrowExceptionForHR(pGetFindBarZones(pInterface, out BarZones));
        return (BarZones == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // Sent as -1 or 0.
        Marshal.ThrowExceptionForHR(pSetFindBarZones(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary>Gets or sets the height of the HNR recognition box</summary>
    public int HNRBoxHeight
    {
      [SecuritySafeCritical]
      get
      {
        int BoxHeight;
        Marshal.ThrowExceptionForHR(pGetHNRBoxHeight(pInterface, out BoxHeight));
        return BoxHeight;
      }
      [SecuritySafeCritical]
      set
      {
        // The box size is not checked on the managed side.
        Marshal.ThrowExceptionForHR(pSetHNRBoxHeight(pInterface, value));
      }
    }

    /// <summary>Gets or sets the space between boxes in the HNR recognition box</summary>
    public int HNRBoxSpace
    {
      [SecuritySafeCritical]
      get
      {
        int Boxspace;
        Marshal.ThrowExceptionForHR(pGetHNRBoxSpace(pInterface, out Boxspace));
        return Boxspace;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetHNRBoxSpace(pInterface, value));
      }
    }

    /// <summary>Gets or sets the width of the HNR recognition box</summary>
    public int HNRBoxWidth
    {
      [SecuritySafeCritical]
      get
      {
        int BoxWidth;
        Marshal.ThrowExceptionForHR(pGetHNRBoxWidth(pInterface, out BoxWidth));
        return BoxWidth;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetHNRBoxWidth(pInterface, value));
      }
    }

    /// <summary>Gets or sets wether the recognition box will include the space of a character</summary>
    public bool HNRSpaceIncluded
    {
      [SecuritySafeCritical]
      get
      {
        short BoolValue;
        Marshal.ThrowExceptionForHR(pGetHNRSpaceIncluded(pInterface, out BoolValue));
        return (BoolValue == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // Sent as -1 or 0.
        Marshal.ThrowExceptionForHR(pSetHNRSpaceIncluded(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary>Gets or sets the style the HNR script recognition box</summary>
    public HNR_STYLE HNRStyle
    {
      [SecuritySafeCritical]
      get
      {
        HNR_STYLE Style;
        Marshal.ThrowExceptionForHR(pGetHNRStyle(pInterface, out Style));
        return Style;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetHNRStyle(pInterface, value));
      }
    }

    /// <summary>Gets or sets image inversion translations (dark/light)</summary>
    public IMG_INVERT Inversion
    {
      [SecuritySafeCritical]
      get
      {
        IMG_INVERT Invert;
        Marshal.ThrowExceptionForHR(pGetInversion(pInterface, out Invert));
        return Invert;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetInversion(pInterface, value));
      }
    }

    /// <summary>Sets or returns whether or not to keep OCR image if OutputOriginalImage is specified. (Default = False)</summary>
    public bool KeepOCRImage
    {
      [SecuritySafeCritical]
      get
      {
        short Keep;
        Marshal.ThrowExceptionForHR(pGetKeepOCRImage(pInterface, out Keep));
        return (Keep == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // This only has an effect when OutputOriginalImage is specified.
        Marshal.ThrowExceptionForHR(pSetKeepOCRImage(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary> Sets or returns whether or not to output the source image. (Default = False)</summary>
    public bool KeepOriginalImage
    {
      [SecuritySafeCritical]
      get
      {
        short KeepOrg;
        Marshal.ThrowExceptionForHR(pGetKeepOriginalImage(pInterface, out KeepOrg));
        return (KeepOrg == -1);
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetKeepOriginalImage(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary>The recognition languages</summary>
    public string LanguagePlus
    {
      [SecuritySafeCritical]
      get
      {
        string Language;
        Marshal.ThrowExceptionForHR(pGetLanguagePlus(pInterface, out Language));
        return Language;
      }
      [SecuritySafeCritical]
      set
      {
        // The language list is a string handed to the engine without parsing.
        Marshal.ThrowExceptionForHR(pSetLanguagePlus(pInterface, value));
      }
    }

    /// <summary> Sets or returns whether to recognize text with the Legal Pleading Module.</summary>
    public bool LegalPleading
    {
      [SecuritySafeCritical]
      get
      {
        short Legal;
        Marshal.ThrowExceptionForHR(pGetLegalPleading(pInterface, out Legal));
        return (Legal == -1);
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetLegalPleading(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary> Sets or returns whether or not to identify headers and footers.</summary>
    public bool LookForHeaderFooter
    {
      [SecuritySafeCritical]
      get
      {
        short Header;
        Marshal.ThrowExceptionForHR(pGetLookForHeaderFooter(pInterface, out Header));
        return (Header == -1);
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetLookForHeaderFooter(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary> Sets or returns whether or not to look for hyperlinks.</summary>
    public bool LookForHyperlinks
    {
      [SecuritySafeCritical]
      get
      {
        short Hyperlinks;
        Marshal.ThrowExceptionForHR(pGetLookForHyperlinks(pInterface, out Hyperlinks));
        return (Hyperlinks == -1);
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetLookForHyperlinks(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary> Sets or returns whether Engine should enhance images of received faxes.</summary>
    public bool MORFax
    {
      [SecuritySafeCritical]
      get
      {
        short MorFaxFlag;
        Marshal.ThrowExceptionForHR(pGetMORFax(pInterface, out MorFaxFlag));
        return (MorFaxFlag == -1);
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetMORFax(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary>Gets or sets the symbol that will appear in place of unrecognized characters.</summary>
    public string MissingSymbol
    {
      [SecuritySafeCritical]
      get
      {
        string MissingText;
        Marshal.ThrowExceptionForHR(pGetMissingSymbol(pInterface, out MissingText));
        return MissingText;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetMissingSymbol(pInterface, value));
      }
    }

    /// <summary>Gets an indication of whether the document has been modified</summary>
    public bool Modified
    {
      [SecuritySafeCritical]
      get
      {
        short tempVal;
        // The flag is read-only, with only -1 counting as modified.
        Marshal.ThrowExceptionForHR(pGetModified(pInterface, out tempVal));
        return (tempVal == -1);
      }
    }

    /// <summary> Sets or returns whether to detect nongridded tabled data in freeform text images in a form document. (Default = False)</summary>
    public bool NongriddedTableDetect
    {
      [SecuritySafeCritical]
      get
      {
        short Detect;
        Marshal.ThrowExceptionForHR(pGetNongriddedTableDetect(pInterface, out Detect));
        return (Detect == -1);
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetNongriddedTableDetect(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary> Sets or returns the number of OCR threads.</summary>
    public int OCRThreadCount
    {
      [SecuritySafeCritical]
      get
      {
        int Num;
        Marshal.ThrowExceptionForHR(pGetOCRThreadCount(pInterface, out Num));
        return Num;
      }
      [SecuritySafeCritical]
      set
      {
        // The thread count is not range-checked here; zero and negative values go to the engine
        // unchanged.
        Marshal.ThrowExceptionForHR(pSetOCRThreadCount(pInterface, value));
      }
    }

    /// <summary>Indicates whether to fill the checkbox frame.</summary>
    /// <remarks>We discourage users to modify the option through this function because this affects the global option. A better way to set the OMR option is to use the ImageProcessingHint tags.</remarks>
    /// <seealso cref="DormeTra.RendaVan.Document.OMRFrame">Property Document.OMRFrame</seealso>
    /// <seealso cref="DormeTra.RendaVan.Document.OMRSensitivity">Property Document.OMRSensitivity</seealso>
    public bool OMRFill
    {
      [SecuritySafeCritical]
      get
      {
        short boolvalue;
        Marshal.ThrowExceptionForHR(pGetOMRFill(pInterface, out boolvalue));
        return (boolvalue == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // This changes the global OMR option and not just this document's.
        Marshal.ThrowExceptionForHR(pSetOMRFill(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary>Gets or sets the type of frame around the checkbox.</summary>
    /// <remarks>We discourage users to modify the option through this function because this affects the global option. A better way to set the OMR option is to use the ImageProcessingHint tags.</remarks>
    /// <seealso cref="DormeTra.RendaVan.Document.OMRFill">Property Document.OMRFill</seealso>
    /// <seealso cref="DormeTra.RendaVan.Document.OMRSensitivity">Property Document.OMRSensitivity</seealso>
    public OMR_FRAME OMRFrame
    {
      [SecuritySafeCritical]
      get
      {
        OMR_FRAME frametype;
        Marshal.ThrowExceptionForHR(pGetOMRFrame(pInterface, out frametype));
        return frametype;
      }
      [SecuritySafeCritical]
      set
      {
        // Global option, as with OMRFill.
        Marshal.ThrowExceptionForHR(pSetOMRFrame(pInterface, value));
      }
    }

    /// <summary>Gets or sets a value indicating the sensitivity of OMR detection areas.</summary>
    /// <remarks>We discourage users to modify the option through this function because this affects the global option. A better way to set the OMR option is to use the ImageProcessingHint tags.</remarks>
    /// <seealso cref="DormeTra.RendaVan.Document.OMRFill">Property Document.OMRFill</seealso>
    /// <seealso cref="DormeTra.RendaVan.Document.OMRFrame">Property Document.OMRFrame</seealso>
    public OMR_SENSE OMRSensitivity
    {
      [SecuritySafeCritical]
      get
      {
        OMR_SENSE sensitivity;
        Marshal.ThrowExceptionForHR(pGetOMRSensitivity(pInterface, out sensitivity));
        return sensitivity;
      }
      [SecuritySafeCritical]
      set
      {
        // Global option, as with OMRFill.
        Marshal.ThrowExceptionForHR(pSetOMRSensitivity(pInterface, value));
      }
    }

    /// <summary>Gets or sets the symbol that will appear in place of rejected characters.</summary>
    public string RejectionSymbol
    {
      [SecuritySafeCritical]
      get
      {
        string RejectionText;
        Marshal.ThrowExceptionForHR(pGetRejectionSymbol(pInterface, out RejectionText));
        return RejectionText;
      }
      [SecuritySafeCritical]
      set
      {
        // The symbol string is passed through without any length check.
        Marshal.ThrowExceptionForHR(pSetRejectionSymbol(pInterface, value));
      }
    }

    /// <summary>Gets or sets the resolution enhancement mode of this document</summary>
    public IMG_RESENH ResEnhancement
    {
      [SecuritySafeCritical]
      get
      {
        IMG_RESENH ResolutionMode;
        Marshal.ThrowExceptionForHR(pGetResEnhancement(pInterface, out ResolutionMode));
        return ResolutionMode;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetResEnhancement(pInterface, value));
      }
    }

    /// <summary>Sets or gets the color dropout settings to be used in the next call to ProcessPages or Recognize</summary>
    /// <seealso cref="DormeTra.RendaVan.Document.SetDropoutColorWeights">Method Document.SetDropoutColorWeights</seealso>
    public RETAINCOLOR RetainColors
    {
      [SecuritySafeCritical]
      get
      {
        RETAINCOLOR retaincolor;
        Marshal.ThrowExceptionForHR(pGetRetainColors(pInterface, out retaincolor));
        return retaincolor;
      }
      [SecuritySafeCritical]
      set
      {
        // This takes effect on the next ProcessPages or Recognize call.
        Marshal.ThrowExceptionForHR(pSetRetainColors(pInterface, value));
      }
    }

    /// <summary>Gets or sets the type of rotation function performed on this document</summary>
    public IMG_ROTATE Rotation
    {
      [SecuritySafeCritical]
      get
      {
        IMG_ROTATE RotationMode;
        Marshal.ThrowExceptionForHR(pGetRotation(pInterface, out RotationMode));
        return RotationMode;
      }
      [SecuritySafeCritical]
      set
      {
        Marshal.ThrowExceptionForHR(pSetRotation(pInterface, value));
      }
    }

    /// <summary> Sets or returns a value that determines whether to attempt to auto-detect OCR language for single-language documents.</summary>
    public bool SingleLanguageDetection
    {
      [SecuritySafeCritical]
      get
      {
        short SingleLanguageValue;
        Marshal.ThrowExceptionForHR(pGetSingleLanguageDetection(pInterface, out SingleLanguageValue));
        return (SingleLanguageValue == -1);
      }
      [SecuritySafeCritical]
      set
      {
        // Sent as -1 or 0; detection applies only to single-language documents.
        Marshal.ThrowExceptionForHR(pSetSingleLanguageDetection(pInterface, value ? (short)(-1) : (short)(0)));
      }
    }

    /// <summary> Sets or returns slope adjustment for the grid in a form template.</summary>
    public int Slope
    {
      [SecuritySafeCritical]
      get
      {
        int SlopeValue;
        Marshal.ThrowExceptionForHR(pGetSlope(pInterface, out SlopeValue));
        return SlopeValue;
      }
      [SecuritySafeCritical]
      set
      {
        // The slope value is passed through unchecked.
        Marshal.ThrowExceptionForHR(pSetSlope(pInterface, value));
      }
    }

    /// <summary>Gets or sets the language used in the next OCR spell-check process.</summary>
    public LANGUAGES SpellLanguage
    {
      [SecuritySafeCritical]
      get
      {
        LANGUAGES Language;
        Marshal.ThrowExceptionForHR(pGetSpellLanguage(pInterface, out Language));
        return Language;
      }
      [SecuritySafeCritical]
      set
      {
        // This takes effect on the next spell-check pass.
        Marshal.ThrowExceptionForHR(pSetSpellLanguage(pInterface, value));
      }
    }
  }
}
