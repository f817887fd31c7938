using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// Helpers for the game windows.
	/// </summary>
	public static class F
	{
		/// <summary>
		/// Shows the accounts' game windows again (hidden, minimized or behind others).
		/// </summary>
		public static void HienGameBiMat(List<AutoAccount> accounts)
		{
			foreach (AutoAccount account in accounts)
			{
				account.CallBringWindowUp(account.Target.MainWindowHandle);
			}
		}
	}
}
