using System;
using System.Windows.Forms;

namespace SydeDex
{
	public static class Program
	{
		/// <summary>
		/// Sets up the program's one state object and runs the main window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			KhoiTao();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new frmMain());
		}

		/// <summary>
		/// The static state that every part reads: GAuto and SymeTia name one object, and the clock
		/// runs; the thread that opens the flagged login profiles is started once.
		/// </summary>
		public static void KhoiTao()
		{
			frmLogin.GAuto = new SmartClass();
			frmLogin.SymeTia = frmLogin.GAuto;
			frmLogin.GlobalTimer.Start();
			if (frmGLogin.MatchingThread == null)
			{
				frmGLogin.StartMatchingThread();
			}
		}
	}
}
