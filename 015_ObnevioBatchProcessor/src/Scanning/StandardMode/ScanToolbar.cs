/*
 * Builds the standard-mode main toolbar: a Start button with its text on the right, scan and store
 * buttons added disabled, hidden buttons for SendImmediately and each pane view, and a document
 * count box. The count box is bound both ways to the current document class: Update copies Count
 * into the box, and TextChanged writes the trimmed input back.
 */
using System;
using Obnevio.Project;
using Obnevio.Base;
using Obnevio.BatchProcessor.UI;

namespace Obnevio.BatchProcessor.Scanning.StandardMode
{
	/// <summary>
	/// Toolbar for standard mode.
	/// </summary>
	public class ScanToolbar : BPToolbar
	{
		/// <summary>
		/// Create the toolbar for standard scanning mode.
		/// </summary>
		public ScanToolbar()
			: base("StandardToolbar")
		{
			this.Name = Resources.MainToolbar_Name;
			ConstructItems();
		}

		private void ConstructItems()
		{
			LargeIcon = true;
			// Add and AddDisabled return -1 when no item is added, so each index is checked before
			// use.
			int showArrowIndex = Items.Add("Scan.Start");
			if (showArrowIndex != -1)
				Items[showArrowIndex].ShowTextOnRight = true;
			Items.AddDisabled("Scan.Stop");
			Items.AddDisabled("Action.StoreAll");

			Items.AddSeparator();

			Items.AddDisabled("Scan.Resume");
			Items.AddDisabled("Scan.Rescan");

			Items.AddSeparator();

			Items.AddDisabled("Action.AddOcr");
			int index = Items.AddDisabled("Action.SendImmediately", true);
			if (index != -1)
				Items[index].Visible = false;

			//document count field
			LfToolbarItem countLabel = new LfToolbarItem();
			countLabel.Name = Resources.CountCaption;
			countLabel.ItemType = LfToolbarItemType.TextLabel;
			LfToolbarTextBoxItem countItem = new LfToolbarTextBoxItem();
			countItem.ItemType = LfToolbarItemType.TextBox;
			countItem.Name = Resources.CountToolbarItem;
			countItem.Size = 50;
			countItem.ShowText = true;
			// The box starts disabled, and CountTextUpdate re-enables it whenever no engine is
			// running.
			countItem.Enabled = false;
			countItem.Command.Update += new CommandEventHandler(CountTextUpdate);
			((CommandText)countItem.Command).TextChanged += new EventHandler(CountTextChanged);
			countLabel.LinkedItem = countItem;
			Items.Add(countLabel);
			Items.Add(countItem);

			Items.AddSeparator();

			//"Show" button is hidden
			index = Items.AddDisabled("View.Session", true);
			if (index != -1)
				Items[index].Visible = false;
			//"Show" button is hidden
			index = Items.AddDisabled("View.Properties", true);
			if (index != -1)
				Items[index].Visible = false;
			//"Show" button is hidden
			index = Items.AddDisabled("View.Thumbnails", true);
			if (index != -1)
				Items[index].Visible = false;
			//"Show" button is hidden
			index = Items.AddDisabled("View.Output", true);
			if (index != -1)
				Items[index].Visible = false;
		}

		/// <summary>
		/// Input such as " 25 " is stored in Count as "25", and the trimmed text is written back to
		/// the box. Null or empty text is ignored, so clearing the box leaves Count unchanged.
		/// </summary>
		private static void CountTextChanged(object sender, EventArgs e)
		{
			CommandText textCommand = sender as CommandText;
			if (textCommand != null && !string.IsNullOrEmpty(textCommand.SelectedText))
			{
				string count = textCommand.SelectedText.Trim();
				ComponentModel.ScanSession.CurrentDocumentClass.Count = count;
				textCommand.SelectedText = count;
			}
		}

		private static void CountTextUpdate(object source, Command e)
		{
			CommandText textCommand = e as CommandText;
			if (textCommand != null)
			{
				textCommand.SelectedText = ComponentModel.ScanSession.CurrentDocumentClass.Count.ToString();
			}

			// This is set even when e is not a CommandText, so editing the count is blocked for as
			// long as an engine runs.
			e.Enabled = !ComponentModel.ScanSession.CurrentSession.EngineManager.IsEngineRunning;
		}
	}
}
