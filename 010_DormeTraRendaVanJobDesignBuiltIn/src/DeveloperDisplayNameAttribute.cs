using System;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// The name a property shows in developer mode (see CustomClassPropertyDescriptor).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DeveloperDisplayNameAttribute : Attribute
	{
		public DeveloperDisplayNameAttribute(string displayName)
		{
			DisplayName = displayName;
		}

		public string DisplayName { get; private set; }
	}
}
