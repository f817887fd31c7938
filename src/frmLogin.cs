using System.Windows.Forms;

namespace SydeDex
{
	/// <summary>
	/// Holder of the program's static state. There is no login screen: this form is never shown.
	/// </summary>
	public class frmLogin : Form
	{
		/// <summary>
		/// The program's one state object; SymeTia is the same object under its second name.
		/// </summary>
		public static SmartClass GAuto;
		public static SmartClass SymeTia;
		public static GTimer GlobalTimer = new GTimer();
	}
}
