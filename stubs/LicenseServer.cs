/*
 * STAND-IN for the licence server. The real program asks a licence server over the network; these
 * machines have none, so this class answers in its place, inside the program, and always refuses:
 * no licence, no session time, no quest price, no gift code.
 */
using System;

namespace SydeDex
{
	/// <summary>
	/// Stand-in licence server: refuses every request.
	/// </summary>
	public static class LicenseServer
	{
		/// <summary>
		/// The text of the refusal.
		/// </summary>
		public const string TuChoi = "Máy chủ bản quyền từ chối: chưa có bản quyền.";

		/// <summary>
		/// The keep-alive of the licence session: refused (false).
		/// </summary>
		public static bool KeepAlive()
		{
			return false;
		}

		/// <summary>
		/// The seconds left in the session of this feature key ("yto", "q1tc"): refused (false),
		/// no seconds.
		/// </summary>
		public static bool GetSessionExpire(string key, out int seconds)
		{
			seconds = 0;
			return false;
		}

		/// <summary>
		/// The server's price and duration for a quest key ("YTO"): refused (false), price and
		/// duration left as they are.
		/// </summary>
		public static bool CalcQuestPrice(string key, ref int price, ref TimeSpan ts)
		{
			return false;
		}

		/// <summary>
		/// Activates a gift code: refused (false).
		/// </summary>
		public static bool KichHoatGiftCode(string code)
		{
			return false;
		}
	}
}
