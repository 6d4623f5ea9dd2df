using System;
using System.Globalization;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// A page index as the job XML writes it: an integer, counted from the last page when
	/// negative (-1 is the last page).
	/// </summary>
	public class Index : ICloneable
	{
		public int Value { get; set; }

		public static Index Parse(string value)
		{
			return new Index { Value = int.Parse(value, CultureInfo.InvariantCulture) };
		}

		public object Clone()
		{
			return new Index { Value = Value };
		}

		public override string ToString()
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
