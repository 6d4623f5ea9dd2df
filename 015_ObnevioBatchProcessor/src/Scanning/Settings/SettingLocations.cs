using System;

namespace Obnevio.BatchProcessor.Scanning.Settings
{
	/// <summary>
	/// Indicates the persistence locations of one or more settings (most of
	///	the logic for the user interface settings.
	/// </summary>
	[Flags]
	internal enum SettingLocations
	{
		/// <summary>
		/// Setting will not persist in any location.
		/// </summary>
		None = 0x00000000,

		/// <summary>
		/// Setting will be retrieved from the attribute sent by the trustee (login, web, or client).
		/// </summary>
		FromAttribute =   0x00000001,

		/// <summary>
		/// Setting will read from the registry
		/// </summary>
		FromRegistry =    0x00000002,

		/// <summary>
		/// Setting will not be persisted but rather not read from the registry
		/// </summary>
		FromScanning =    0x00000004,

		/// <summary>
		/// Setting has not been read from client, but is capable of being read from .config file
		/// </summary>
		FromClient =      0x00000008,
		
		/// <summary>
		/// Setting is instructed to be read as an attribute on a user.
		/// </summary>
		UserAttribute =   0x00000010 | FromAttribute,

		/// <summary>
		/// Setting is instructed to be read as an attribute on a group.
		/// </summary>
		GroupAttribute =  0x00000020 | FromAttribute,

		/// <summary>
		/// Setting is instructed to be read as an attribute on everyone.
		/// </summary>
		EveryoneAttribute =  0x00000040 | GroupAttribute,

		/// <summary>
		/// Setting is instructed to be read/written to the client, config file
		/// is persisted in the application's .config file
		/// </summary>
		LocalMachine = 0x00000100 | FromRegistry,

		/// <summary>
		/// Setting is instructed to be read/written to the client, config file
		/// is persisted in user's profile (note: This value is not yet supported)
		/// </summary>
		CurrentUser = 0x00000200 | FromRegistry
	}
}
