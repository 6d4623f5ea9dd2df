using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	static class XPathExtension
	{
		/// <summary>
		/// The nodes an XPath selection returned (XPathEvaluate answers object) as T.
		/// </summary>
		internal static IEnumerable<T> Cast<T>(this object nodes)
		{
			return Enumerable.Cast<T>((IEnumerable)nodes);
		}
	}
}
