/*
 * STAND-IN for the purchase server. The real program pays for feature time through a server; these
 * machines have none, so this class answers in its place, inside the program. It answers "unpaid"
 * to every purchase; only a test's own call to SetPaid makes it answer "paid".
 */
namespace SydeDex
{
	/// <summary>
	/// Stand-in purchase server: every purchase is unpaid unless a test sets it paid.
	/// </summary>
	public static class PurchaseServer
	{
		static bool paid;

		/// <summary>
		/// For tests only: makes the following purchases paid (true) or unpaid (false).
		/// </summary>
		public static void SetPaid(bool value)
		{
			paid = value;
		}

		/// <summary>
		/// Buys one package of the feature key; true when paid.
		/// </summary>
		public static bool Buy(string key)
		{
			return paid;
		}
	}
}
