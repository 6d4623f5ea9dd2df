using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// Editable combo box of a flags value (FlagPropertyValueEditor): it lists the flags of the
	/// value's type; the text, flags joined by ", ", goes to the property on Enter or when focus
	/// leaves.
	/// </summary>
	internal class FlagPropertyEditor : ComboBox
	{
		public static readonly DependencyProperty FlagProperty = DependencyProperty.Register("Flag", typeof(object), typeof(FlagPropertyEditor), new PropertyMetadata(null, OnFlagChanged));

		public FlagPropertyEditor()
		{
			IsEditable = true;
		}

		public object Flag
		{
			get { return GetValue(FlagProperty); }
			set { SetValue(FlagProperty, value); }
		}

		static void OnFlagChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			FlagPropertyEditor editor = (FlagPropertyEditor)sender;
			if (e.NewValue != null && editor.Items.Count == 0)
				foreach (object flag in Enum.GetValues(e.NewValue.GetType()))
					editor.Items.Add(System.ComponentModel.TypeDescriptor.GetConverter(flag).ConvertToString(flag));
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Key == Key.Enter)
				Commit();
		}

		protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnLostKeyboardFocus(e);
			if (!IsKeyboardFocusWithin)
				Commit();
		}

		void Commit()
		{
			BindingExpression text = GetBindingExpression(TextProperty);
			if (text != null)
				text.UpdateSource();
		}
	}
}
