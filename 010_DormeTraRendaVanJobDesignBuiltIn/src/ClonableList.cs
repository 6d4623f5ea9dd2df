using System;
using System.Collections.Generic;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// A list whose clone is a new list of the same items.
	/// </summary>
	public class ClonableList<T> : List<T>, ICloneable
	{
		public ClonableList()
		{
		}

		public ClonableList(IEnumerable<T> collection)
			: base(collection)
		{
		}

		public object Clone()
		{
			return new ClonableList<T>(this);
		}
	}
}
