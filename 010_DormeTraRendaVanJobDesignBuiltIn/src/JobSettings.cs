using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// The job design's settings (Properties.Settings) in a property grid, edited in place: the
	/// caller saves them on OK and reloads them on Cancel. Passwords are kept encrypted.
	/// </summary>
	public class JobSettings : Form
	{
		public PropertyGrid Grid { get; private set; }

		public JobSettings()
		{
			Text = "Job Settings";
			Size = new System.Drawing.Size(480, 560);
			StartPosition = FormStartPosition.CenterParent;
			Grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = Properties.Settings.Default };
			Grid.PropertyValueChanged += OnPropertyValueChanged;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(Grid);
			Controls.Add(buttons);
		}

		void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			string name = e.ChangedItem.PropertyDescriptor.Name;
			if (name == "OPSPassword" || name == "OPSV3Password" || name == "SBSharedAccessKey")
				Properties.Settings.Default[name] = (string)PasswordConverter.Encrypt(e.ChangedItem.Value);
		}

		/// <summary>
		/// Saves the settings of the user.
		/// </summary>
		public static void Save()
		{
			Properties.Settings.Default.Save();
		}
	}
}
