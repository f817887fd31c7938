/*
 * STAND-IN for the game-login server. The real program fetches the game's three server lists
 * over the network; these machines have none, so this class gives them in its place, inside the
 * program: one stand-in server in each list, where a stand-in client is started.
 */
using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// Stand-in game-login server: gives the three server lists.
	/// </summary>
	public static class GameLoginServer
	{
		/// <summary>
		/// The name of the one server in each list.
		/// </summary>
		public const string MayChuGiaLap = "Máy chủ giả lập";

		/// <summary>
		/// The server list of the VNG provider.
		/// </summary>
		public static List<string> GetVNGServers()
		{
			return new List<string> { MayChuGiaLap };
		}

		/// <summary>
		/// The server list of the TK provider.
		/// </summary>
		public static List<string> GetTKServers()
		{
			return new List<string> { MayChuGiaLap };
		}

		/// <summary>
		/// The minor server list of the TK provider.
		/// </summary>
		public static List<string> GetTKMinorServers()
		{
			return new List<string> { MayChuGiaLap };
		}
	}
}
