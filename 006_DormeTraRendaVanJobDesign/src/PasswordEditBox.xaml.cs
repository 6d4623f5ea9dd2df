/*
 * Edits an encrypted password. The Text dependency property holds ciphertext, the PasswordBox
 * shows the decrypted value, and a TextBox laid over it shows a hint while the password is empty.
 * Typing re-encrypts the PasswordBox content into Text, and a new Text from code or a binding is
 * decrypted back into the PasswordBox. The updating flag and the detaching of the PasswordChanged
 * handler keep these two directions from feeding each other. On load, the hint and tooltip texts
 * are read from HintTextAttribute and ToolTipTextAttribute on the bound designer property.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Activities.Presentation;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.Converters;
using System.Activities.Presentation.PropertyEditing;

namespace DormeTra.RendaVan.JobDesign
{
	public partial class PasswordEditBox : UserControl
	{
		#region Dependency parameters
		/// <summary>
		/// Defaults to an empty string, and every change runs OnPasswordPropertyChanged, including
		/// changes from a binding, which bypasses the CLR setter.
		/// </summary>
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register("Text", typeof(String), typeof(PasswordEditBox),
			new FrameworkPropertyMetadata(String.Empty, new PropertyChangedCallback(OnPasswordPropertyChanged)));

		public static readonly DependencyProperty HintTextProperty =
			DependencyProperty.Register("HintText", typeof(String), typeof(PasswordEditBox));

		public static readonly DependencyProperty ToolTipTextProperty =
			DependencyProperty.Register("ToolTipText", typeof(String), typeof(PasswordEditBox));
		#endregion

		public PasswordEditBox()
		{
			InitializeComponent();
			Focusable = true;
			// The hint TextBox stays unfocusable so that keyboard focus lands on the control
			// itself; a mouse press on it makes it focusable only for that click.
			TextBox.Focusable = false;
			// 将密码先解密出来，显示给用户。
			PasswordBox.Password = (String)PasswordConverter.Decrypt(Text, true);
			PasswordBox.PasswordChanged += OnPasswordChanged;

			IsKeyboardFocusWithinChanged += PasswordEditBox_IsKeyboardFocusWithinChanged;
			TextBox.PreviewMouseDown += OnTextBoxPreviewMouseDown;
		}

		private void OnTextBoxPreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			TextBox.Focusable = true;
		}

		void PasswordEditBox_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if ((Boolean)e.NewValue == false)
			{	// 失去焦点
				if (String.IsNullOrEmpty(Text))
				{	// 密码如果为空，显示HintText信息
					TextBox.Visibility = Visibility.Visible;
				}
			}
			else
			{	// 得到焦点
				TextBox.Visibility = Visibility.Collapsed;
				PasswordBox.Focus();
			}
			// Reset after every focus change, so the TextBox is focusable only between a mouse
			// press on it and the next focus change.
			TextBox.Focusable = false;
		}

		public String ToolTipText
		{
			get { return (String)GetValue(ToolTipTextProperty); }
			set { SetValue(ToolTipTextProperty, value); }
		}

		public String HintText
		{
			get { return (String)GetValue(HintTextProperty); }
			set { SetValue(HintTextProperty, value); }
		}

		public String Text
		{
			get { return (String)GetValue(TextProperty); }
			set
			{
				SetValue(TextProperty, value);
				// Skipped while OnPasswordChanged writes Text, because the PasswordBox already
				// holds that plain text; the handler is detached around the assignment so the
				// value is not encrypted a second time.
				if (!updating)
				{
					PasswordBox.PasswordChanged -= OnPasswordChanged;
					PasswordBox.Password = (String)PasswordConverter.Decrypt(Text, true);
					PasswordBox.PasswordChanged += OnPasswordChanged;
				}
			}
		}

		private void OnLoaded(Object sender, RoutedEventArgs e)
		{
			HintTextAttribute HintTextAttribute = null;
			ToolTipTextAttribute ToolTipTextAttribute = null;
			PropertyValue PropertyValue = null;

			ModelItem ModelItem = null;

			// The binding's data item decides which of two lookups runs; the PropertyValue path
			// returns early and never changes the hint's visibility.
			BindingExpression TextBoxBindingExpression = GetBindingExpression(TextProperty);

			if (TextBoxBindingExpression != null)
			{
				PropertyValue = TextBoxBindingExpression.DataItem as PropertyValue;
			}

			if (PropertyValue != null)
			{	// PropertyValue，在通过属性编辑时发生
				PropertyInfo PropertyInfo = null;
				// The converter maps the property entry to the ModelItem of the activity that owns
				// it; a null result skips the reflection lookup.
				ModelItem = (ModelItem)new ModelPropertyEntryToOwnerActivityConverter().Convert(PropertyValue.ParentProperty, typeof(ModelItem), false, null);
				if (ModelItem != null)
				{	// 找到所在的对象
					PropertyInfo = ModelItem.ItemType.GetProperty(PropertyValue.ParentProperty.PropertyName);
				}

				if (PropertyInfo != null)
				{
					HintTextAttribute = System.Attribute.GetCustomAttribute(PropertyInfo, typeof(HintTextAttribute)) as HintTextAttribute;
				}

				if (HintTextAttribute == null && ModelItem != null)
				{	// 说明是集合属性，从modelitem里找
					// The first designer property with a matching name supplies the attributes
					// that reflection on the CLR type did not find.
					ModelProperty DesignProperty = ModelItem.Properties.Where(f => f.Name == PropertyValue.ParentProperty.PropertyName).FirstOrDefault();
					if (DesignProperty != null)
					{
						HintTextAttribute = DesignProperty.Attributes[typeof(HintTextAttribute)] as HintTextAttribute;
					}
				}

				if (HintTextAttribute != null)
				{
					HintText = HintTextAttribute.HintText;
				}

				if (PropertyInfo != null)
				{
					ToolTipTextAttribute = System.Attribute.GetCustomAttribute(PropertyInfo, typeof(ToolTipTextAttribute)) as ToolTipTextAttribute;
				}

				if (ToolTipTextAttribute == null && ModelItem != null)
				{	// 说明是集合属性，从modelitem里找
					ModelProperty DesignProperty = ModelItem.Properties.Where(f => f.Name == PropertyValue.ParentProperty.PropertyName).FirstOrDefault();
					if (DesignProperty != null)
					{
						ToolTipTextAttribute = DesignProperty.Attributes[typeof(ToolTipTextAttribute)] as ToolTipTextAttribute;
					}
				}

				if (ToolTipTextAttribute != null)
				{
					ToolTipText = ToolTipTextAttribute.ToolTipText;
				}
				return;
			}

			if (TextBoxBindingExpression != null)
			{
				ModelItem = TextBoxBindingExpression.ResolvedSource as ModelItem;
			}

			// Both lookups need the bound source property to exist on the item's CLR type;
			// otherwise HintText and ToolTipText keep their current values.
			if (ModelItem != null && ModelItem.ItemType.GetProperty(TextBoxBindingExpression.ResolvedSourcePropertyName) != null)
			{
				HintTextAttribute = System.Attribute.GetCustomAttribute(ModelItem.ItemType.GetProperty(TextBoxBindingExpression.ResolvedSourcePropertyName), typeof(HintTextAttribute)) as HintTextAttribute;
			}

			if (HintTextAttribute != null)
			{
				HintText = HintTextAttribute.HintText;
			}

			if (ModelItem != null && ModelItem.ItemType.GetProperty(TextBoxBindingExpression.ResolvedSourcePropertyName) != null)
			{
				ToolTipTextAttribute = System.Attribute.GetCustomAttribute(ModelItem.ItemType.GetProperty(TextBoxBindingExpression.ResolvedSourcePropertyName), typeof(ToolTipTextAttribute)) as ToolTipTextAttribute;
			}

			if (ToolTipTextAttribute != null)
			{
				ToolTipText = ToolTipTextAttribute.ToolTipText;
			}

			// Hides the hint when Text already holds a value at load time.
			if (!String.IsNullOrEmpty(Text))
			{
				TextBox.Visibility = Visibility.Collapsed;
			}
		}

		private static void OnPasswordPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			PasswordEditBox self = sender as PasswordEditBox;
			if (!self.updating)
			{	// 解密密码，并显示在密码编辑框中
				self.PasswordBox.PasswordChanged -= self.OnPasswordChanged;
				self.PasswordBox.Password = (String)PasswordConverter.Decrypt(e.NewValue, true);
				self.PasswordBox.PasswordChanged += self.OnPasswordChanged;
				// Decrypt returns null for empty Text, so clearing Text shows the hint; any
				// non-empty ciphertext, or plain text kept by the fallback, hides it.
				if (String.IsNullOrEmpty(self.PasswordBox.Password))
				{
					self.TextBox.Visibility = Visibility.Visible;
				}
				else
				{
					self.TextBox.Visibility = Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		/// True only while OnPasswordChanged assigns Text, which marks the change as coming from
		/// the PasswordBox.
		/// </summary>
		private Boolean updating = false;

		private void OnPasswordChanged(Object sender, RoutedEventArgs e)
		{
			updating = true;
			// Example: typing "a" sets Text to Encrypt("a") without touching the PasswordBox;
			// clearing the box sets Text to null, because Encrypt returns null for an empty
			// string.
			Text = (String)PasswordConverter.Encrypt(PasswordBox.Password);
			updating = false;
		}
	}
}
