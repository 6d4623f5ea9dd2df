using System;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	static class StringExtension
	{
		/// <summary>
		/// Accepts true and false, yes and no in any case, or an integer where nonzero means true:
		/// "2" gives true, "0" gives false. Any other text makes int.Parse throw, and null throws
		/// at ToLower.
		/// </summary>
		internal static bool ParseBoolean(this string value)
		{
			// System.Convert.ToBoolean does fail if string that can be passed as an integer.
			bool result = false;
			// Try default.
			if (bool.TryParse(value, out result))
				return result;

			// Deal with Yes and No.
			string s = value.ToLower();
			if (s == "yes")
				return true;
			else if (s == "no")
				return false;

			return Convert.ToBoolean(int.Parse(value));
		}
	}
}
