/*
 * Wraps another property descriptor so that, in developer mode, a property grid shows the name
 * from DeveloperDisplayNameAttribute or else the property's own name. Outside developer mode it
 * shows the wrapped descriptor's display name. Every other member forwards to the wrapped
 * descriptor.
 */
using System;
using System.ComponentModel;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// A property as its descriptor describes it, except that in developer mode it shows its
	/// developer name (DeveloperDisplayNameAttribute, else its own name).
	/// </summary>
	public class CustomClassPropertyDescriptor : PropertyDescriptor
	{
		readonly PropertyDescriptor pd;

		public CustomClassPropertyDescriptor(PropertyDescriptor descriptor)
			: base(descriptor)
		{
			pd = descriptor;
		}

		public override string DisplayName
		{
			get
			{
				// DeveloperMode is read on every call, so switching the mode changes the shown
				// names the next time the grid asks, with no new descriptors built.
				if (!Personalization.DeveloperMode)
					return pd.DisplayName;
				DeveloperDisplayNameAttribute name = (DeveloperDisplayNameAttribute)pd.Attributes[typeof(DeveloperDisplayNameAttribute)];
				// Example: in developer mode, a property Foo with no DeveloperDisplayNameAttribute
				// shows as "Foo", whatever its DisplayNameAttribute says.
				return name != null ? name.DisplayName : pd.Name;
			}
		}

		/// <summary>
		/// Reading, writing, resetting, editors and change notification all go to the wrapped
		/// descriptor, so the wrapper changes only the name shown.
		/// </summary>
		public override Type ComponentType { get { return pd.ComponentType; } }
		public override bool IsReadOnly { get { return pd.IsReadOnly; } }
		public override Type PropertyType { get { return pd.PropertyType; } }
		public override TypeConverter Converter { get { return pd.Converter; } }
		public override bool CanResetValue(object component) { return pd.CanResetValue(component); }
		public override object GetValue(object component) { return pd.GetValue(component); }
		public override void ResetValue(object component) { pd.ResetValue(component); }
		public override void SetValue(object component, object value) { pd.SetValue(component, value); }
		public override bool ShouldSerializeValue(object component) { return pd.ShouldSerializeValue(component); }
		public override object GetEditor(Type editorBaseType) { return pd.GetEditor(editorBaseType); }
		public override void AddValueChanged(object component, EventHandler handler) { pd.AddValueChanged(component, handler); }
		public override void RemoveValueChanged(object component, EventHandler handler) { pd.RemoveValueChanged(component, handler); }
	}
}
