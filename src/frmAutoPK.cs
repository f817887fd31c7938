namespace SydeDex
{
	/// <summary>
	/// The Auto-PK window of an account.
	/// </summary>
	public class frmAutoPK : frmTaiKhoan
	{
		public frmAutoPK() : base("Auto PK")
		{
		}
	}
}
