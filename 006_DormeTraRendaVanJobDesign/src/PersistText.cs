/*
 * Holds a piece of text that can be shown in a lazily created Windows Forms text box, loaded from
 * or saved to a file picked in a dialog, or edited in an external program. Edit writes the text to
 * a temporary file with the subclass's Extension, starts the Editor program on it, and reloads it
 * whenever a FileSystemWatcher sees a write. When the program exits, the text is reloaded once
 * more and CancelEdit disposes the process and watcher and deletes the file. Text box access is
 * marshaled to the SynchronizationContext captured at construction, because watcher and exit
 * events arrive on other threads.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Forms = System.Windows.Forms;

namespace DormeTra.RendaVan.JobDesign
{
	public abstract class PersistText
	{
		protected Boolean editable;
		protected String text;
		protected Forms.Control control;
		public event Action<Boolean> Editing;
		public event Action<String> TextChanged;

		public abstract String Extension { get; }
		public abstract String Filter { get; }
		/// <summary>
		/// Captured on the constructing thread; Send and Post run text box access on that thread.
		/// </summary>
		SynchronizationContext synchronizationcontext = SynchronizationContext.Current;

		public PersistText(String Text, Boolean Editable)
		{
			editable = Editable;
			text = Text;
		}

		public Boolean Editable
		{
			get
			{
				return editable;
			}
		}

		protected virtual Forms.Control CreateControl()
		{
			Forms.TextBox TextBox = new Forms.TextBox();
			TextBox.AcceptsReturn = true;
			TextBox.AcceptsTab = true;
			TextBox.Multiline = true;
			TextBox.ScrollBars = Forms.ScrollBars.Both;
			TextBox.WordWrap = false;
			TextBox.ReadOnly = !editable;
			TextBox.Text = text;
			control = TextBox;
			return control;
		}

		public virtual Forms.Control Control
		{
			get
			{
				if (control != null)
				{
					return control;
				}
				control = CreateControl();
				return control;
			}
		}

		public virtual String Text
		{
			get
			{
				// While the object is editable, the text box holds the current content, so it is
				// copied into text with a blocking Send before returning.
				if (editable)
				{
					Forms.TextBox TextBox = control as Forms.TextBox;
					if (TextBox != null)
					{
						synchronizationcontext.Send(obj =>
						{
							text = TextBox.Text;
						}, null);
					}
				}
				return text;
			}
			protected set
			{
				// When Editable is false the new value is not stored, and TextChanged still fires
				// with the existing text.
				if (editable)
				{
					text = value;
					Forms.TextBox TextBox = control as Forms.TextBox;
					if (TextBox != null)
					{
						// Post does not wait, so the text box may update after TextChanged has
						// already fired with the new text.
						synchronizationcontext.Post(obj =>
						{
							TextBox.Text = text;
						}, null);
					}
				}

				if (TextChanged != null)
				{
					TextChanged(text);
				}
			}
		}

		public String Editor { get; set; }

		public void Load()
		{
			String FileName = null;

			// A cancelled dialog leaves both the text and the file untouched.
			if (!GetOpenFileName(Filter, out FileName))
			{
				return;
			}

			Load(FileName);
		}

		public void Save()
		{
			String FileName = null;

			if (!GetSaveFileName(Filter, out FileName))
			{
				return;
			}

			Save(FileName);
		}

		public virtual void Load(String filename)
		{
			Text = File.ReadAllText(filename);
		}

		public virtual void Save(String filename)
		{
			File.WriteAllText(filename, Text);
		}

		public Boolean GetOpenFileName(String Filter, out String FileName)
		{
			FileName = null;

			Forms.FileDialog FileDialog = new Forms.OpenFileDialog();
			FileDialog.Filter = Filter;

			if (FileDialog.ShowDialog() != Forms.DialogResult.OK)
			{
				return false;
			}

			FileName = FileDialog.FileName;

			return true;
		}

		public Boolean GetSaveFileName(String Filter, out String FileName)
		{
			FileName = null;

			Forms.FileDialog FileDialog = new Forms.SaveFileDialog();
			FileDialog.Filter = Filter;

			if (FileDialog.ShowDialog() != Forms.DialogResult.OK)
			{
				return false;
			}

			FileName = FileDialog.FileName;

			return true;
		}

		private String tempfile;
		private Process process;
		private FileSystemWatcher watcher;

		public void Edit()
		{
			// Ends any earlier session first, which also raises Editing(false) before the new
			// session starts.
			CancelEdit();
			try
			{
				tempfile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + Extension);
				Save(tempfile);
				// The path is quoted so that a temp directory containing spaces reaches the editor
				// as one argument.
				process = Process.Start(Editor, "\"" + tempfile + "\"");
				process.Exited += OnProcessProcessExited;
				// Exited is raised only after EnableRaisingEvents is true.
				process.EnableRaisingEvents = true;
				watcher = new FileSystemWatcher();
				// The watcher is limited to the temp file and to changes in its last-write time,
				// so each save by the editor triggers a reload.
				watcher.NotifyFilter = NotifyFilters.LastWrite;
				watcher.Path = Path.GetDirectoryName(tempfile);
				watcher.Filter = Path.GetFileName(tempfile);
				watcher.Changed += OnFileChanged;
				watcher.EnableRaisingEvents = true;
				Forms.TextBox TextBox = control as Forms.TextBox;
				if (TextBox != null)
				{
					TextBox.ReadOnly = true;
				}
				if (Editing != null)
				{
					Editing(true);
				}
				// A process that has already exited at this point counts as a failed start: the
				// session is torn down and an exception is thrown, which the catch passes on after
				// a second CancelEdit.
				if (process.HasExited)
				{
					CancelEdit();
					throw new Exception("Can't start appropriate editor!");
				}
			}
			catch (Exception e)
			{
				CancelEdit();
				throw e;
			}
		}

		void OnFileChanged(Boolean Message)
		{
			if (!String.IsNullOrEmpty(tempfile) && File.Exists(tempfile))
			{
				try
				{
					Load(tempfile);
				}
				catch (Exception e)
				{
					// Only the final load after the editor exits reports errors; a failed load on
					// a watcher event, such as while the file is still being written, is ignored
					// and retried on the next event or at exit.
					if (Message)
					{
						Forms.MessageBox.Show(e.Message);
					}
				}
			}
		}

		void OnFileChanged(Object sender, FileSystemEventArgs e)
		{
			OnFileChanged(false);
		}

		public void CancelEdit()
		{
			if (process != null)
			{
				process.Exited -= OnProcessProcessExited;
				process.Dispose();
				process = null;
			}

			if (watcher != null)
			{
				watcher.Changed -= OnFileChanged;
				watcher.Dispose();
				watcher = null;
			}

			if (!String.IsNullOrEmpty(tempfile) && File.Exists(tempfile))
			{
				File.Delete(tempfile);
			}
			tempfile = null;
			// Undoes the read-only state that Edit forced for the session.
			Forms.TextBox TextBox = control as Forms.TextBox;
			if (TextBox != null)
			{
				TextBox.ReadOnly = !editable;
			}

			if (Editing != null)
			{
				Editing(false);
			}
		}

		private void OnProcessProcessExited(Object sender, EventArgs e)
		{
			// The final load runs before CancelEdit, which deletes the temp file, and both run on
			// the captured context rather than on the thread that raises Exited.
			synchronizationcontext.Post(obj =>
			{
				OnFileChanged(true);
				CancelEdit();
			}, null);
		}
	}
}
