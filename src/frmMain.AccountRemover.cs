/*
 * Main form that holds a static notice text, a key-modifier enum and a small helper that removes
 * an account by its stored list position.
 */
using System.Windows.Forms;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using Newtonsoft.Json;
using System.Media;
using System.Security.Cryptography;
using System.Web;
using Microsoft.Win32;
namespace SydeDex
{
    public partial class frmMain : Form
    {
		public static string newMessage = "Like + share Facebook => gift code.";
		private enum KeyModifier
		{
			/// <summary>
			/// Values are powers of two, so they combine bitwise; Alt | Shift gives 5.
			/// </summary>
			None = 0,
			Alt = 1,
			Control = 2,
			Shift = 4,
			WinKey = 8
		}
		internal sealed class AccountRemover
		{
			public int index;
			public AccountRemover()
			{
			}
			/// <summary>
			/// Set index before calling this; it passes that position to
			/// SmartClass.RemoveAutoAccount.
			/// </summary>
			public void Remove()
			{
				SmartClass.RemoveAutoAccount(this.index, true, false);
			}
		}
	}
}
