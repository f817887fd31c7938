namespace SydeDex
{
	/// <summary>
	/// One saved game login.
	/// </summary>
	public class LoginProfileClass
	{
		/// <summary>
		/// The game account's name.
		/// </summary>
		public string Username = "";
		/// <summary>
		/// The server's name.
		/// </summary>
		public string Server = "";
		/// <summary>
		/// The publisher of the server; "Others" or "Server khác" need no server list.
		/// </summary>
		public string NPH = "";
		/// <summary>
		/// True once a game runs for this profile.
		/// </summary>
		public bool IsHandled;
		/// <summary>
		/// True while a game waits to be opened for this profile.
		/// </summary>
		public bool NeedHandle;
	}
}
