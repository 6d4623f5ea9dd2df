/*
 * Three custom marshalers convert arrays of DCATTRIBUTE, DCNGRAM and DCMETAWORD between their
 * managed form and a native array built by NativeSafeArrayMarshaler. Going out, each element's
 * string fields become native pointers through NativeBstrMarshaler (and, for DCNGRAM, its Words
 * array goes through NativeSafeArrayMarshaler). These are copied into a matching Native* struct,
 * and the filled struct array is handed to NativeSafeArrayMarshaler. Coming back, the same helpers
 * run in reverse to rebuild the managed elements. Cleanup walks the native array element by
 * element, releasing each nested pointer before releasing the array itself.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

using DormeTra;
using DormeTra.RendaVan;
using DormeTra.RendaVan.NativeMarshalers;

namespace DormeTra.RendaVan
{
	#region ICustomMarshaler marshaling for System.Runtime.InteropServices dll

	[SecuritySafeCritical]
	internal class DCATTRIBUTEArrayMarshaler : ICustomMarshaler
	{
		/// <summary>
		/// Single instance that GetInstance returns; the class has no instance fields, so one
		/// object serves every call.
		/// </summary>
		internal static ICustomMarshaler Marshaler = new DCATTRIBUTEArrayMarshaler();

		/// <summary>
		/// Left empty because this marshaler allocates nothing managed that needs explicit release.
		/// </summary>
		[SecuritySafeCritical]
		public void CleanUpManagedData(object ManagedObj) { }

		[SecuritySafeCritical]
		public void CleanUpNativeData(IntPtr pNativeData)
		{
			// A null pointer means nothing was marshaled, since MarshalManagedToNative returns
			// IntPtr.Zero for null or wrong-typed input, so there is nothing to free.
			if (pNativeData == IntPtr.Zero)
				return;
	
			// Count and stride are read from the native array itself, so cleanup needs nothing
			// from the managed side.
			int iCount = NativeSafeArrayMarshaler.SafeArrayGetElemcount(pNativeData);
			int iSize = NativeSafeArrayMarshaler.SafeArrayGetElemsize(pNativeData);
			IntPtr pData = IntPtr.Zero;
			NativeSafeArrayMarshaler.SafeArrayAccessData(pNativeData, out pData);
	
			// Offsets come from the NativeDCATTRIBUTE layout, so a field of element i sits at
			// start + i * iSize + offset; with a 16-byte stride and Value at offset 8, element 2's
			// Value pointer is read at start + 40.
			IntPtr pKey	= (IntPtr)Marshal.OffsetOf(typeof(NativeDCATTRIBUTE), "Key");
			IntPtr pValue = (IntPtr)Marshal.OffsetOf(typeof(NativeDCATTRIBUTE), "Value");
	
			try
			{
				for (int i = 0; i < iCount; i++)
				{
					// Each string pointer is released and its slot then overwritten with zero, so
					// no later pass over the array finds a pointer that was already freed.
					IntPtr pBstrToFree = Marshal.ReadIntPtr(pData + (int)pKey);
					NativeBstrMarshaler.GetInstance(null).CleanUpNativeData(pBstrToFree);
					Marshal.WriteIntPtr(pData + (int)pKey, IntPtr.Zero);

					pBstrToFree = Marshal.ReadIntPtr(pData + (int)pValue);
					NativeBstrMarshaler.GetInstance(null).CleanUpNativeData(pBstrToFree);
					Marshal.WriteIntPtr(pData + (int)pValue, IntPtr.Zero);

					// Steps by the stride the array reports, keeping the walk aligned with the
					// native element layout.
					pData = pData + iSize;
				}
			}
			finally
			{
				// Data access is ended even when releasing an element throws.
				if (pData != IntPtr.Zero)
					NativeSafeArrayMarshaler.SafeArrayUnaccessData(pNativeData);
			}
	
			// The array goes last because the element pointers freed above live inside its memory.
			NativeSafeArrayMarshaler.GetInstance(null).CleanUpNativeData(pNativeData);
		}

		[SecuritySafeCritical]
		public int GetNativeDataSize()
		{
			// -1 tells the runtime the native data is not a fixed-size value type.
			return -1;
		}

		[SecuritySafeCritical]
		public IntPtr MarshalManagedToNative(object ManagedObj)
		{
			// Anything that is not a DCATTRIBUTE[], including null, marshals as a null pointer.
			var MyObj = ManagedObj as DCATTRIBUTE[];
			if (MyObj == null)
				return IntPtr.Zero;
	
			// An empty input still produces an empty struct array, which is passed on to
			// NativeSafeArrayMarshaler rather than turned into a null pointer.
			var pArray = new NativeDCATTRIBUTE[MyObj.Length];
			int i = 0;
			foreach (DCATTRIBUTE Value in MyObj)
			{
				pArray[i].Key = (IntPtr)NativeBstrMarshaler.GetInstance(null).MarshalManagedToNative(Value.Key);
				pArray[i].Value = (IntPtr)NativeBstrMarshaler.GetInstance(null).MarshalManagedToNative(Value.Value);
				i++;
			}
	
			return NativeSafeArrayMarshaler.GetInstance(null).MarshalManagedToNative(pArray);
		}

		[SecuritySafeCritical]
		public object MarshalNativeToManaged(IntPtr pNativeData)
		{
			// A null pointer, or a result that is not a NativeDCATTRIBUTE[], yields null rather
			// than an empty array.
			var pArray = NativeSafeArrayMarshaler.GetInstance(null).MarshalNativeToManaged(pNativeData) as NativeDCATTRIBUTE[];
			if (pArray == null)
				return null;
	
			var MyObj = new DCATTRIBUTE[pArray.Length];
			int i = 0;
			foreach (NativeDCATTRIBUTE Value in pArray)
			{
				MyObj[i].Key = NativeBstrMarshaler.GetInstance(null).MarshalNativeToManaged(Value.Key) as String;
				MyObj[i].Value = NativeBstrMarshaler.GetInstance(null).MarshalNativeToManaged(Value.Value) as String;
				i++;
			}
			return MyObj;
		}

		[SecuritySafeCritical]
		public static ICustomMarshaler GetInstance(string cookie)
		{
			// The cookie is ignored; every caller gets the shared instance.
			return Marshaler;
		}
	}

	#endregion

	#region ICustomMarshaler marshaling for System.Runtime.InteropServices dll

	[SecuritySafeCritical]
	internal class DCNGRAMArrayMarshaler : ICustomMarshaler
	{
		internal static ICustomMarshaler Marshaler = new DCNGRAMArrayMarshaler();

		[SecuritySafeCritical]
		public void CleanUpManagedData(object ManagedObj) { }

		[SecuritySafeCritical]
		public void CleanUpNativeData(IntPtr pNativeData)
		{
			if (pNativeData == IntPtr.Zero)
				return;
	
			int iCount = NativeSafeArrayMarshaler.SafeArrayGetElemcount(pNativeData);
			int iSize = NativeSafeArrayMarshaler.SafeArrayGetElemsize(pNativeData);
			IntPtr pData = IntPtr.Zero;
			NativeSafeArrayMarshaler.SafeArrayAccessData(pNativeData, out pData);
	
			IntPtr pWords	= (IntPtr)Marshal.OffsetOf(typeof(NativeDCNGRAM), "Words");
			IntPtr pValue = (IntPtr)Marshal.OffsetOf(typeof(NativeDCNGRAM), "Value");
	
			try
			{
				for (int i = 0; i < iCount; i++)
				{
					IntPtr pBstrToFree = Marshal.ReadIntPtr(pData + (int)pWords);
					// Words holds a nested native array rather than a single string, so it is
					// released through NativeSafeArrayMarshaler; only Value uses the string
					// helper.
					NativeSafeArrayMarshaler.GetInstance(null).CleanUpNativeData(pBstrToFree);
					Marshal.WriteIntPtr(pData + (int)pWords, IntPtr.Zero);

					pBstrToFree = Marshal.ReadIntPtr(pData + (int)pValue);
					NativeBstrMarshaler.GetInstance(null).CleanUpNativeData(pBstrToFree);
					Marshal.WriteIntPtr(pData + (int)pValue, IntPtr.Zero);

					pData = pData + iSize;
				}
			}
			finally
			{
				if (pData != IntPtr.Zero)
					NativeSafeArrayMarshaler.SafeArrayUnaccessData(pNativeData);
			}
	
			NativeSafeArrayMarshaler.GetInstance(null).CleanUpNativeData(pNativeData);
		}

		[SecuritySafeCritical]
		public int GetNativeDataSize()
		{
			return -1;
		}

		[SecuritySafeCritical]
		public IntPtr MarshalManagedToNative(object ManagedObj)
		{
			var MyObj = ManagedObj as DCNGRAM[];
			if (MyObj == null)
				return IntPtr.Zero;
	
			var pArray = new NativeDCNGRAM[MyObj.Length];
			int i = 0;
			foreach (DCNGRAM Value in MyObj)
			{
				// Words is marshaled as a nested array; the numeric fields Weight through groupID
				// are copied as they stand.
				pArray[i].Words = (IntPtr)NativeSafeArrayMarshaler.GetInstance(null).MarshalManagedToNative(Value.Words);
				pArray[i].Value = (IntPtr)NativeBstrMarshaler.GetInstance(null).MarshalManagedToNative(Value.Value);
				pArray[i].Weight = Value.Weight;
				pArray[i].left = Value.left;
				pArray[i].top = Value.top;
				pArray[i].right = Value.right;
				pArray[i].bottom = Value.bottom;
				pArray[i].driftCX = Value.driftCX;
				pArray[i].driftCY = Value.driftCY;
				pArray[i].groupID = Value.groupID;
				i++;
			}
	
			return NativeSafeArrayMarshaler.GetInstance(null).MarshalManagedToNative(pArray);
		}

		[SecuritySafeCritical]
		public object MarshalNativeToManaged(IntPtr pNativeData)
		{
			var pArray = NativeSafeArrayMarshaler.GetInstance(null).MarshalNativeToManaged(pNativeData) as NativeDCNGRAM[];
			if (pArray == null)
				return null;
	
			var MyObj = new DCNGRAM[pArray.Length];
			int i = 0;
			foreach (NativeDCNGRAM Value in pArray)
			{
				// If the nested array does not come back as String[], Words is left null for that
				// element.
				MyObj[i].Words = NativeSafeArrayMarshaler.GetInstance(null).MarshalNativeToManaged(Value.Words) as String[];
				MyObj[i].Value = NativeBstrMarshaler.GetInstance(null).MarshalNativeToManaged(Value.Value) as String;
				MyObj[i].Weight = Value.Weight;
				MyObj[i].left = Value.left;
				MyObj[i].top = Value.top;
				MyObj[i].right = Value.right;
				MyObj[i].bottom = Value.bottom;
				MyObj[i].driftCX = Value.driftCX;
				MyObj[i].driftCY = Value.driftCY;
				MyObj[i].groupID = Value.groupID;
				i++;
			}
			return MyObj;
		}

		[SecuritySafeCritical]
		public static ICustomMarshaler GetInstance(string cookie)
		{
			return Marshaler;
		}
	}

	#endregion

	#region ICustomMarshaler marshaling for System.Runtime.InteropServices dll

	[SecuritySafeCritical]
	internal class DCMETAWORDArrayMarshaler : ICustomMarshaler
	{
		internal static ICustomMarshaler Marshaler = new DCMETAWORDArrayMarshaler();

		[SecuritySafeCritical]
		public void CleanUpManagedData(object ManagedObj) { }

		[SecuritySafeCritical]
		public void CleanUpNativeData(IntPtr pNativeData)
		{
			if (pNativeData == IntPtr.Zero)
				return;
	
			int iCount = NativeSafeArrayMarshaler.SafeArrayGetElemcount(pNativeData);
			int iSize = NativeSafeArrayMarshaler.SafeArrayGetElemsize(pNativeData);
			IntPtr pData = IntPtr.Zero;
			NativeSafeArrayMarshaler.SafeArrayAccessData(pNativeData, out pData);
	
			// Same walk as the other two marshalers, here clearing the Value and Pattern string
			// pointers of each NativeDCMETAWORD.
			IntPtr pValue	= (IntPtr)Marshal.OffsetOf(typeof(NativeDCMETAWORD), "Value");
			IntPtr pPattern = (IntPtr)Marshal.OffsetOf(typeof(NativeDCMETAWORD), "Pattern");
	
			try
			{
				for (int i = 0; i < iCount; i++)
				{
					IntPtr pBstrToFree = Marshal.ReadIntPtr(pData + (int)pValue);
					NativeBstrMarshaler.GetInstance(null).CleanUpNativeData(pBstrToFree);
					Marshal.WriteIntPtr(pData + (int)pValue, IntPtr.Zero);

					pBstrToFree = Marshal.ReadIntPtr(pData + (int)pPattern);
					NativeBstrMarshaler.GetInstance(null).CleanUpNativeData(pBstrToFree);
					Marshal.WriteIntPtr(pData + (int)pPattern, IntPtr.Zero);

					pData = pData + iSize;
				}
			}
			finally
			{
				if (pData != IntPtr.Zero)
					NativeSafeArrayMarshaler.SafeArrayUnaccessData(pNativeData);
			}
	
			NativeSafeArrayMarshaler.GetInstance(null).CleanUpNativeData(pNativeData);
		}

		[SecuritySafeCritical]
		public int GetNativeDataSize()
		{
			return -1;
		}

		[SecuritySafeCritical]
		public IntPtr MarshalManagedToNative(object ManagedObj)
		{
			var MyObj = ManagedObj as DCMETAWORD[];
			if (MyObj == null)
				return IntPtr.Zero;
	
			var pArray = new NativeDCMETAWORD[MyObj.Length];
			int i = 0;
			foreach (DCMETAWORD Value in MyObj)
			{
				// Both fields are strings, so each element owns two native pointers that
				// CleanUpNativeData must later release.
				pArray[i].Value = (IntPtr)NativeBstrMarshaler.GetInstance(null).MarshalManagedToNative(Value.Value);
				pArray[i].Pattern = (IntPtr)NativeBstrMarshaler.GetInstance(null).MarshalManagedToNative(Value.Pattern);
				i++;
			}
	
			return NativeSafeArrayMarshaler.GetInstance(null).MarshalManagedToNative(pArray);
		}

		[SecuritySafeCritical]
		public object MarshalNativeToManaged(IntPtr pNativeData)
		{
			var pArray = NativeSafeArrayMarshaler.GetInstance(null).MarshalNativeToManaged(pNativeData) as NativeDCMETAWORD[];
			if (pArray == null)
				return null;
	
			var MyObj = new DCMETAWORD[pArray.Length];
			int i = 0;
			foreach (NativeDCMETAWORD Value in pArray)
			{
				MyObj[i].Value = NativeBstrMarshaler.GetInstance(null).MarshalNativeToManaged(Value.Value) as String;
				MyObj[i].Pattern = NativeBstrMarshaler.GetInstance(null).MarshalNativeToManaged(Value.Pattern) as String;
				i++;
			}
			return MyObj;
		}

		[SecuritySafeCritical]
		public static ICustomMarshaler GetInstance(string cookie)
		{
			// The cookie is ignored; every caller gets the shared instance.
			return Marshaler;
		}
	}

	#endregion
}
