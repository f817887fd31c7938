using System.Collections.Generic;
using System.Diagnostics;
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
		/// <summary>
		/// The program's one clock, started at start-up: every stamp in the code is its
		/// ElapsedMilliseconds.
		/// </summary>
		public static Stopwatch GlobalTimer = new Stopwatch();
		/// <summary>
		/// The last time the running game clients were looked for.
		/// </summary>
		public static long EnumProcessStamp;
		public static string CompilingLanguage = "VN";
		/// <summary>
		/// The sections of the user's path-point file.
		/// </summary>
		public static List<UserPathPoint> UserPathPoints = new List<UserPathPoint>();
		/// <summary>
		/// The name of the balance's unit.
		/// </summary>
		public static string GGUnit = "GG";
		/// <summary>
		/// The game-login server lists, filled by frmMain.GetGLoginServers.
		/// </summary>
		public static List<string> VNGServers = new List<string>();
		public static List<string> TKServers = new List<string>();
		public static List<string> TKMinorServers = new List<string>();
		/// <summary>
		/// The hash tables that the "delete hash table" menu empties.
		/// </summary>
		public static List<string> HashDB = new List<string>();
		public static List<string> MyHashList = new List<string>();
		public static List<string> BlackListHash = new List<string>();
		/// <summary>
		/// The single-instance dialogs, each made on first use, and the GlobalTimer time of their
		/// last opening.
		/// </summary>
		public static frmCheDo cheDoForm;
		public static long CheDoStamp;
		public static frmHotKeys hotkeyForm;
		public static long HotKeyClickStamp;
		public static frmGLogin formProfile;
		public static frmAutoPK pkForm;
		public static long PKFormStamp;
		public static Forms.frmScheduler schedulerForm;
		public static long SchedulerStamp;
		public static Forms.frmMuaBlock buyHourForm;
		public static long buyBlockStamp;
		static frmBuyLicense buyLicense;

		/// <summary>
		/// The buy-licence dialog that buys feature time, made on first use.
		/// </summary>
		public static frmBuyLicense frmBuyLicense
		{
			get
			{
				if (buyLicense == null)
				{
					buyLicense = new frmBuyLicense();
				}
				return buyLicense;
			}
		}
	}
}
