using System;
using Obnevio.Project;
using Obnevio;
using ScanLogging = Obnevio.BatchProcessor.Scanning.Logging;
using Obnevio.BatchProcessor.ComponentModel;

namespace Obnevio.BatchProcessor.Scanning.StandardMode
{
	/// <summary>
	/// Toolbar for setting Obnevio folder path.
	/// </summary>
	public class LfFolderBrowserToolbar : BPToolbar
	{
		/// <summary>
		/// Created on first read of ObnevioFolderBrowseCommand, so subclasses overriding the
		/// Create method get their own command.
		/// </summary>
		private Command lfFolderBrowse;
		/// <summary>
		/// Created on first read of ObnevioFolderCommand; ConstructItems reads it from the
		/// constructor, so an override runs before any derived constructor body.
		/// </summary>
		private CommandText lfFolderPath;

		/// <summary>
		/// Create the folder browser toolbar.
		/// </summary>
		public LfFolderBrowserToolbar()
			: base("LfFolderBrowserToolbar")
		{
			this.Name = Resources.FolderBrowserToolbar_Name;
			ConstructItems();
		}

		/// <summary>
		/// Command for browsing to a Obnevio folder.
		/// </summary>
		protected Command ObnevioFolderBrowseCommand
		{
			get
			{
				// Lazy creation keeps one command instance; the text box and the Update handler
				// must share it.
				if (lfFolderBrowse == null)
				{
					lfFolderBrowse = CreateObnevioFolderBrowseCommand();
				}
				return lfFolderBrowse;
			}
		}

		/// <summary>
		/// Command for editing Obnevio path.
		/// </summary>
		protected CommandText ObnevioFolderCommand
		{
			get
			{
				// Same lazy rule: creating a second CommandText would detach the text box from the
				// one that Update refreshes.
				if (lfFolderPath == null)
				{
					lfFolderPath = CreateObnevioFolderCommand();
				}
				return lfFolderPath;
			}
		}

		/// <summary>
		/// Constructs ObnevioFolderCommand.
		/// </summary>
		/// <returns>The <see cref="Command"/>.</returns>
		protected virtual CommandText CreateObnevioFolderCommand()
		{
			CommandText textCommand = new CommandText();
			textCommand.Update += new CommandEventHandler(BrowserCommandUpdate);
			textCommand.Name = Resources.LfFolderBrowserTooltip;
			textCommand.ID = "LfFolderPath";
			// Clicking the text field opens the same folder browser as the button.
			textCommand.Clicked += new CommandClickHandler(browse_Clicked);
			return textCommand;
		}

		/// <summary>
		/// Constructs ObnevioFolderBrowseCommand.
		/// </summary>
		/// <returns>The <see cref="Command"/>.</returns>
		protected virtual Command CreateObnevioFolderBrowseCommand()
		{
			//browse button
			Command command = new Command();
			// Update only acts on the "LfFolderPath" ID, so for this button the handler does
			// nothing.
			command.Update += new CommandEventHandler(BrowserCommandUpdate);
			command.Name = Resources.ChooseLfFolderBrowse;
			// BrowserCommandUpdate dispatches on these ID strings; renaming one silently stops its
			// update.
			command.ID = "LfFolderBrowse";
			command.IconFile = Resources.client;
			command.Clicked += new CommandClickHandler(browse_Clicked);
			return command;
		}

		private void ConstructItems()
		{
			LargeIcon = true;
			//label and text box
			LfToolbarTextBoxItem textbox = new LfToolbarTextBoxItem(ObnevioFolderCommand);
			textbox.TextChanged += new EventHandler(directory_TextChanged);
			textbox.Size = 260;
			LfToolbarLabel label = new LfToolbarLabel(Resources.LfFolderBrowserLabel, textbox);
			label.Command.Description = Resources.LfFolderBrowserTooltip;
			// Label goes in before the text box so it shows to its left.
			Items.Add(label);
			Items.Add(textbox);
			Items.Add(new LfToolbarItem(ObnevioFolderBrowseCommand));
		}

		private void directory_TextChanged(object sender, EventArgs e)
		{
			// Sender may be another type; a non-text-box sender is ignored rather than throwing.
			LfToolbarTextBoxItem textBox = sender as LfToolbarTextBoxItem;
			if (textBox != null)
			{
				// Writes straight into the current document class; Update later reads the same
				// property back, keeping both in step.
				ScanSession.CurrentDocumentClass.DocumentProperties.FolderPath = textBox.SelectedText;
			}
		}

		private void browse_Clicked(object sender, EventArgs e)
		{
			ScanSession.CurrentDocumentClass.BrowseForFolder();
		}

		private void BrowserCommandUpdate(object source, Command e)
		{
			// Only the text command gets refreshed; the browse button shares this handler but has
			// nothing to set.
			if (e.ID == "LfFolderPath") //set the text as information changes
			{
				(e as CommandText).SelectedText = ScanSession.CurrentDocumentClass.DocumentProperties.FolderPath;
			}
		}
	}
}
