/*
 * Builds the main menu bar for standard scanning mode as five top-level menus, appended in order:
 * the file-style menu, edit, view, action and help. Entries are added as string IDs with no text
 * or handler set here, and separators group them. Nested menus are attached by wrapping a child
 * LfMenu in an LfMenuItem whose Menu points at it. The View menu's toolbar list is the only part
 * built from runtime data, with one entry per frame toolbar ID.
 */
using System;
using Obnevio.UI;
using Obnevio.Project;
using Obnevio.BatchProcessor.UI;
using MenuItemCategory = Obnevio.Base.Menu.MenuItemCategory;

namespace Obnevio.BatchProcessor.Scanning.StandardMode
{
	/// <summary>
	/// Main menu class for Obnevio Scanning Standard Mode.
	/// </summary>
	public class ScanMenu : BPMainMenu
	{
		/// <summary>
		/// Constructs the menus used in the application.
		/// </summary>
		protected override void ConstructMenus()
		{
			// menu, subMenu and menuItem are reused for each new menu. Reassigning them is safe
			// because each instance is already held by its parent collection before the variable
			// is overwritten.
			LfMenu menu, subMenu;
			LfMenuItem menuItem;

			//main menu
			menu = new LfMenu();
			menu.Name = Resources.FileMenu_Name;
			// Only this first menu uses the Standard category; the other top-level menus use
			// Popup.
			menu.MenuCategory = MenuItemCategory.Standard;
			menu.Items.Add("Scan.Start");
			menu.Items.Add("Scan.Stop");
			menu.Items.Add("Scan.Resume");
			menu.Items.Add("Scan.Rescan");
			menu.Items.AddSeparator();
			menu.Items.Add("Scan.ChooseEngine");
			menu.Items.AddSeparator();
			menu.Items.Add("Scan.ShowSetup");
			menu.Items.Add("Scan.ShowOptions");
			menu.Items.Add("Scan.ShowSettings");
			menu.Items.AddSeparator();
			menu.Items.Add("File.Options");
			menu.Items.Add("File.CustomizeKeyboard");
			menu.Items.Add("Help.RefreshCaches");
			menu.Items.AddSeparator();
			menu.Items.Add("File.Exit");
			MainMenu.Menus.Add(menu);
			//edit menu
			menu = new LfMenu();
			menu.Name = Resources.EditMenu_Name;
			menu.MenuCategory = MenuItemCategory.Popup;
			menu.Items.Add("Edit.Cut");
			menu.Items.Add("Edit.Copy");
			menu.Items.Add("Edit.Paste");
			menu.Items.Add("Edit.Rename");
			menu.Items.AddSeparator();
			menu.Items.Add("Edit.Delete");
			menu.Items.Add("Edit.DeletePage");
			menu.Items.AddSeparator();
			//rotate submenu
			subMenu = new LfMenu();
			subMenu.Name = Resources.RotateMenu_Name;
			menuItem = new LfMenuItem();
			menuItem.Name = Resources.RotateMenu_Name;
			menuItem.Menu = subMenu;
			subMenu.Items.Add("Image.Rotate90");
			subMenu.Items.Add("Image.Rotate270");
			subMenu.Items.Add("Image.Rotate180");
			menu.Items.Add(menuItem);
			menu.Items.AddSeparator();
			menu.Items.Add("Scan.InsertPage");
			MainMenu.Menus.Add(menu);
			//view menu
			menu = new LfMenu();
			menu.Name = Resources.ViewMenu_Name;
			menu.MenuCategory = MenuItemCategory.Popup;
			//toolbar submenu
			LfMenu viewMenu = new LfMenu();
			menuItem = new LfMenuItem();
			menuItem.Menu = viewMenu;
			viewMenu.Key = "ToolbarMenu";
			menuItem.Name = Resources.ToolbarMenu;
			// There is one entry per frame toolbar, in the order returned, so an ID such as
			// "StandardToolbar" yields "View.Toolbar.StandardToolbar". With no IDs the Toolbars
			// submenu is empty.
			foreach (string toolbarID in BaseProject.ToolbarSystem.GetFrameToolbarIDs())
			{
				viewMenu.Items.Add("View.Toolbar." + toolbarID);
			}
			menu.Items.Add(menuItem);
			menu.Items.Add("View.StatusBar");
			menu.Items.AddSeparator();
			//panes submenu
			subMenu = new LfMenu();
			menuItem = new LfMenuItem();
			menuItem.Menu = subMenu;
			menuItem.Name = Resources.PaneMenu;
			subMenu.Items.Add("View.Session");
			subMenu.Items.Add("View.Properties");
			subMenu.Items.Add("View.Thumbnails");
			subMenu.Items.Add("View.Output");
			subMenu.Items.AddSeparator();
			subMenu.Items.Add("View.RestoreDefault");
			subMenu.Items.Add("View.ErrorLog");
			menu.Items.Add(menuItem);
			//display submenu
			subMenu = new LfMenu();
			// Only the display submenu sets a category, PopupSingle; the other submenus keep the
			// LfMenu default.
			subMenu.MenuCategory = MenuItemCategory.PopupSingle;
			menuItem = new LfMenuItem();
			menuItem.Name = Resources.DisplayMenu;
			menuItem.Menu = subMenu;
			subMenu.Items.Add("Image.PanTool");
			subMenu.Items.AddSeparator();
			subMenu.Items.Add("View.Image");
			subMenu.Items.Add("View.Text");
			subMenu.Items.Add("View.ImageBeforeText");
			subMenu.Items.Add("View.ImageAfterText");
			subMenu.Items.Add("View.ImageAboveText");
			subMenu.Items.Add("View.ImageBelowText");
			menu.Items.Add(menuItem);
			menu.Items.AddSeparator();
			//navigation submenu
			subMenu = new LfMenu();
			menuItem = new LfMenuItem();
			menuItem.Menu = subMenu;
			menuItem.Name = Resources.NavigationMenu;
			subMenu.Items.Add("Navigate.PrevDocument");
			subMenu.Items.Add("Navigate.NextDocument");
			subMenu.Items.AddSeparator();
			subMenu.Items.Add("Navigate.PrevError");
			subMenu.Items.Add("Navigate.NextError");
			subMenu.Items.AddSeparator();
			subMenu.Items.Add("Navigate.FirstPage");
			subMenu.Items.Add("Navigate.PreviousPage");
			subMenu.Items.Add("Nagivate.NextPage");
			subMenu.Items.Add("Navigate.LastPage");
			subMenu.Items.Add("Navigate.GotoPage");
			menu.Items.Add(menuItem);
			//zoom submenu
			subMenu = new LfMenu();
			menuItem = new LfMenuItem();
			menuItem.Menu = subMenu;
			menuItem.Name = Resources.ImageScaleMenu;
			subMenu.Items.Add("Image.ZoomIn");
			subMenu.Items.Add("Image.ZoomOut");
			subMenu.Items.AddSeparator();
			subMenu.Items.Add("Image.ZoomFitHeight");
			subMenu.Items.Add("Image.ZoomFitWidth");
			subMenu.Items.Add("Image.ZoomFitWindow");
			menu.Items.Add(menuItem);
			// The View menu is appended only after all four of its submenus are attached.
			MainMenu.Menus.Add(menu);

			//action menu
			menu = new LfMenu();
			menu.Name = Resources.ActionMenu_Name;
			menu.MenuCategory = MenuItemCategory.Popup;
			menu.Items.Add("Action.AddOcr");
			menu.Items.Add("Action.SendImmediately");
			menu.Items.AddSeparator();
			menu.Items.Add("Action.CreateDocument");
			menu.Items.Add("Action.SplitDocument");
			menu.Items.Add("Action.MoveToNewFolder");
			menu.Items.Add("Action.ClearFields");
			menu.Items.AddSeparator();
			menu.Items.Add("Action.StoreItem");
			menu.Items.Add("Action.StoreAll");
			MainMenu.Menus.Add(menu);

			//help menu
			menu = new LfMenu();
			menu.Name = Resources.HelpMenu_Name;
			menu.MenuCategory = MenuItemCategory.Popup;
			menu.Items.Add("Help.About");
			menu.Items.Add("Help.Contents");
			menu.Items.Add("Help.Translate");
			MainMenu.Menus.Add(menu);
		}
	}
}
