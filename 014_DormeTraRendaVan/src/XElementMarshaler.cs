/*
 * Carries LINQ XElement values across the native boundary as DOM nodes created through COM. Going
 * out, the element is serialized to text and loaded into a freshly created DOM document, and that
 * document's root element pointer is passed on. Coming back, the native node's XML text is read
 * and parsed into a new XElement. Native methods are called by index into each object's v-table
 * through VTable.ReadFunction, so the delegate signatures declared here must match the slots they
 * are read from.
 */
using System;
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    class XElementMarshaler : ICustomMarshaler
    {
        [DllImport("ole32.dll")]
        internal static extern Int32 CoCreateInstance(
            [In]ref Guid rclsid, 
            [In]IntPtr pUnkOuter,
            [In]uint dwClsContext, 
            [In]ref Guid riid,
            out IntPtr ppv);

        /// <summary>
        /// Signature for the slot read as LoadXML: it takes the object pointer and the XML text as
        /// a BSTR, and reports success through a 16-bit out value.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int LoadXMLDelegate(
            [In]IntPtr ptr,	// this
            [In,MarshalAs(UnmanagedType.CustomMarshaler,
              MarshalTypeRef=typeof(NativeMarshalers.NativeBstrMarshaler))]string bstrXML,
        out UInt16 isSuccessful); // out
        
        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int GetDocumentElementDelegate(
            [In]IntPtr ptr,             // this
            out IntPtr DOMElement);

        [System.Security.SuppressUnmanagedCodeSecurity()]
        internal delegate int GetXmlDelegate(
            [In]IntPtr ptr,             // this
            [MarshalAs(UnmanagedType.CustomMarshaler,
              MarshalTypeRef=typeof(NativeMarshalers.NativeBstrMarshaler))]out String xmlstring);

        /// <summary>
        /// Shared instance handed out by GetInstance.
        /// </summary>
        private static XElementMarshaler marshaler;

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public XElementMarshaler() { }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public void CleanUpManagedData(object ManagedObj)
        { }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public void CleanUpNativeData(IntPtr pNativeData)
        {
            // Drops the native reference passed across. Native.Release calls v-table slot 2, and
            // for a null pointer it returns 0 without calling anything.
            Native.Release(pNativeData);
        }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public int GetNativeDataSize()
        {
            return -1;
        }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public IntPtr MarshalManagedToNative(object ManagedObj)
        {
            XElement xe= ManagedObj as XElement;
            IntPtr o = IntPtr.Zero;
            IntPtr rv = IntPtr.Zero;
            // Anything that is not an XElement leaves o at zero, so no document is created and a
            // null pointer is returned.
            if (xe!=null)
            {
                var CLSID_DOMDocument = new Guid(0xF6D90F12u, 0x9C73, 0x11D3, 0xB3, 0x2E, 0x00, 0xC0, 0x4F, 0x99, 0x0B, 0xB4);
                var IID_IXMLDOMDocument = new Guid(0x2933BF95, 0x7B36, 0x11d2, 0xB2, 0x0E, 0x00, 0xC0, 0x4F, 0x98, 0x3E, 0x60);
                CoCreateInstance(ref CLSID_DOMDocument, IntPtr.Zero, 7u, ref IID_IXMLDOMDocument, out o);
            }
            if(o!=IntPtr.Zero)
            {
                UInt16 isSuccessful= 0;
                // On the created document, slot 65 is read as LoadXML and slot 45 as
                // GetDocumentElement.
                LoadXMLDelegate LoadXML= VTable.ReadFunction<LoadXMLDelegate>(o, 65);
                GetDocumentElementDelegate GetDocumentElement =
                    VTable.ReadFunction<GetDocumentElementDelegate>(o, 45);
                LoadXML(o, xe.ToString(), out isSuccessful);
                GetDocumentElement(o, out rv);
                // The document reference obtained from CoCreateInstance is released here; only the
                // root element pointer in rv goes back to the caller.
                Native.Release(o);
            }
            return rv;
        }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            GetXmlDelegate getXML = null;
            string s= null;
            // Slot 34 of the native node is read as the call that returns its XML text.
            getXML = VTable.ReadFunction<GetXmlDelegate>(pNativeData, 34);
            if (getXML!=null)
            {
                getXML(pNativeData, out s);
            }
            // A null or empty string gives null. Other text goes through XElement.Parse, which
            // throws if the text is not well-formed XML.
            if(!string.IsNullOrEmpty(s))
                return XElement.Parse(s);
            return null;
        }

        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public static ICustomMarshaler GetInstance(string cookie)
        {
            // Creates a single shared instance on first use; the cookie is ignored.
            if (marshaler == null)
            {
                marshaler = new XElementMarshaler();
            }
            return marshaler;
        }
    }
}
