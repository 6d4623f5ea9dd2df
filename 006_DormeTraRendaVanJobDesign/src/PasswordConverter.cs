/*
 * Turns password strings into ciphertext and back by calling the Encrypt and Decrypt functions of
 * a native library embedded in the assembly. The static constructor copies that library into a
 * folder for the current bitness next to the per-user configuration file. Initialize loads it
 * lazily on the first encrypt or decrypt call and caches the two delegates in static fields. As a
 * type converter, ConvertFrom encrypts and ConvertTo decrypts; as a WPF value converter, Convert
 * shows plain text and ConvertBack stores ciphertext.
 */
using System;
using System.IO;
using System.Configuration;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Data;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan.JobDesign
{
	public class PasswordConverter : StringConverter, IValueConverter
	{
		/// <summary>
		/// Signature of the native Encrypt export: it takes a UTF-16 string and returns a BSTR,
		/// which the marshaler turns into a managed string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.BStr)]
		internal delegate String EncryptMessage([In, MarshalAs(UnmanagedType.LPWStr)] String message);
		/// <summary>
		/// Stays null until Initialize resolves the export, and is reused by every later call.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static EncryptMessage pEncryptMessage;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.BStr)]
		internal delegate String DecryptMessage([In, MarshalAs(UnmanagedType.LPWStr)] String message);
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static DecryptMessage pDecryptMessage;

		/// <summary>
		/// Full path of the extracted library plus a trailing period, set once by the static
		/// constructor and passed to LoadLibrary.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static String cryptopath;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DllImport("kernel32", CharSet = CharSet.Unicode)]
		internal static extern IntPtr LoadLibrary(String lpFileName);

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern IntPtr GetProcAddress(IntPtr hModule, String procName);

		static PasswordConverter()
		{
			// The directory of the per-user roaming and local configuration file serves as the
			// location for the extracted library.
			String Path = System.IO.Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);
			// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so each bitness gets its
			// own folder and its own copy of the library.
			if (IntPtr.Size == 4)
			{
				Path = System.IO.Path.Combine(Path, "x86");
			}
			else
			{
				Path = System.IO.Path.Combine(Path, "x64");
			}

			Directory.CreateDirectory(Path);
			Path = System.IO.Path.Combine(Path, "BultIn");

			// An existing file is kept as it is, so the resource is copied only the first time for
			// each folder.
			if (!File.Exists(Path))
			{
				using (Stream stream = typeof(PasswordConverter).Assembly.GetManifestResourceStream("DormeTra.RendaVan.JobDesign.BuiltIn"))
				{
					using (FileStream destination = new FileStream(Path, FileMode.Create))
					{
						stream.CopyTo(destination);
					}
				}
			}

			// A trailing period tells LoadLibrary not to append the .dll extension to a file name
			// that has none.
			cryptopath = Path + '.';
		}

		public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(String))
			{
				return true;
			}
			return false;
		}

		public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(String))
			{
				return true;
			}
			return false;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(String))
			{
				// With fallback set, text that fails to decrypt comes back unchanged, so a value
				// stored in plain text still shows as itself.
				return Decrypt(value, true);
			}

			return null;
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			String ss = value as String;
			if (String.IsNullOrEmpty(ss))
			{
				return null;
			}
			return Encrypt(ss);
		}

		public object Convert(object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
		{
			// The parameter argument is ignored, and any targetType other than String yields null.
			return ConvertTo(null, culture, value, targetType);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return ConvertFrom(null, culture, value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static object Encrypt(object obj)
		{
			String source = obj as String;
			if (String.IsNullOrEmpty(source))
			{
				return null;
			}
			return EncryptText(source);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static object Decrypt(object obj, bool fallback)
		{
			String source = obj as String;
			if (String.IsNullOrEmpty(source))
			{
				return null;
			}

			String cipher = null;
			try
			{
				cipher = DecryptText(source);
			}
			catch
			{
			}

			// Example: for "abc", which is not valid ciphertext, DecryptText throws or returns
			// empty, so the result is "abc" when fallback is true and null when it is false.
			if (String.IsNullOrEmpty(cipher) && fallback)
			{
				return source;
			}

			return cipher;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal static bool Initialize()
		{
			// Once both delegates are cached, every later call returns here without touching the
			// native library again.
			if (pEncryptMessage != null && pDecryptMessage != null)
			{
				return true;
			}
			// A zero address from GetProcAddress makes GetDelegateForFunctionPointer throw, and
			// the catch turns that into false, so a missing library or export makes the callers
			// return null.
			try
			{
				IntPtr pInstance = LoadLibrary(cryptopath);
				pEncryptMessage = Marshal.GetDelegateForFunctionPointer<EncryptMessage>(GetProcAddress(pInstance, "Encrypt"));
				pDecryptMessage = Marshal.GetDelegateForFunctionPointer<DecryptMessage>(GetProcAddress(pInstance, "Decrypt"));
			}
			catch
			{
				return false;
			}
			return true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal static String EncryptText(String message)
		{
			if (String.IsNullOrEmpty(message) || !Initialize())
			{
				return null;
			}
			return pEncryptMessage(message);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal static String DecryptText(String ciphermessage)
		{
			// Whitespace-only input is rejected here as well as empty input, unlike EncryptText.
			if (String.IsNullOrWhiteSpace(ciphermessage) || !Initialize())
			{
				return null;
			}
			return pDecryptMessage(ciphermessage);
		}
	}
}
