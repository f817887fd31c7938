using System;

namespace SydeDex
{
	/// <summary>
	/// The game client an account is attached to: its process ID, window and version (filled by
	/// the attach and reading steps), and the client itself, which the account reads and writes.
	/// </summary>
	public class TargetProcess
	{
		/// <summary>
		/// The running client; null until the attach step sets it.
		/// </summary>
		public GameClient Client;
		/// <summary>
		/// The client's process ID (the Tag of the account's row in lvAllAccounts).
		/// </summary>
		public int ProcessID;
		/// <summary>
		/// The handle of the client's main window.
		/// </summary>
		public IntPtr MainWindowHandle;
		/// <summary>
		/// The game's version and sub-version (the code tests 3 and 4, and 2, 4, 10 and 12).
		/// </summary>
		public int VersionNum;
		public int SubVersion;
	}
}
