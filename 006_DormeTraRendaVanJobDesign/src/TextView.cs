using System;
using System.Windows.Forms;

namespace DormeTra.RendaVan.JobDesign
{
	/// <summary>
	/// Dialog showing a PersistText: its control, with buttons to load it from a file, save it to
	/// one, edit it in the external editor, and OK/Cancel. The text is read back from PersistText
	/// after OK.
	/// </summary>
	public class TextView : Form
	{
		public Button LoadButton { get; private set; }
		public Button SaveButton { get; private set; }
		public Button EditButton { get; private set; }
		public PersistText PersistText { get; private set; }

		public TextView(PersistText text)
		{
			PersistText = text;
			Size = new System.Drawing.Size(640, 480);
			StartPosition = FormStartPosition.CenterParent;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			LoadButton = new Button { Text = "Load..." };
			SaveButton = new Button { Text = "Save..." };
			EditButton = new Button { Text = "Edit", Enabled = text.Editable && !String.IsNullOrEmpty(text.Editor) };
			LoadButton.Click += (s, e) => Run(text.Load);
			SaveButton.Click += (s, e) => Run(text.Save);
			EditButton.Click += (s, e) => Run(text.Edit);
			LoadButton.Enabled = text.Editable;
			buttons.Controls.AddRange(new Control[] { cancel, ok, EditButton, SaveButton, LoadButton });
			AcceptButton = ok;
			CancelButton = cancel;
			Control control = text.Control;
			control.Dock = DockStyle.Fill;
			Controls.Add(control);
			Controls.Add(buttons);
			// While the external editor has the text, the dialog cannot be closed with it or loaded over.
			text.Editing += editing =>
			{
				if (IsHandleCreated)
					BeginInvoke((Action)(() => ok.Enabled = LoadButton.Enabled = EditButton.Enabled = !editing));
			};
			FormClosed += (s, e) => text.CancelEdit();
		}

		void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, Text);
			}
		}
	}
}
