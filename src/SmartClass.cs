namespace SydeDex
{
	/// <summary>
	/// The program's one state object (frmLogin.GAuto).
	/// </summary>
	public class SmartClass
	{
		/// <summary>
		/// Removes the row at this position of the main window's account list.
		/// </summary>
		public static void RemoveAutoAccount(int index, bool removeRow, bool closeGame)
		{
			frmMain.frmMainInstance.lvAllAccounts.Items.RemoveAt(index);
		}
	}
}
