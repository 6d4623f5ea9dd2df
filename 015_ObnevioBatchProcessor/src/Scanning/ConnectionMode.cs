namespace Obnevio.BatchProcessor.Scanning
{
	/// <summary>
	/// Indicates the type of connection the scanning application has to the repository server, it
	/// can be none, login, web, or client.
	/// </summary>
	public enum ConnectionMode
	{
		/// <summary>
		/// Scanning is not currently connected to a server.
		/// </summary>
		None,

		/// <summary>
		/// Scanning was launched with a connect/login tag.
		/// </summary>
		Login,

		/// <summary>
		/// Scanning is connected via Web Access
		/// </summary>
		Web,

		/// <summary>
		/// Scanning is connected via the client
		/// </summary>
		Client
	}
}
