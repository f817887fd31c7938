namespace SydeDex.Forms
{
	/// <summary>
	/// The scheduler window of an account.
	/// </summary>
	public class frmScheduler : frmTaiKhoan
	{
		public frmScheduler() : base("Hẹn giờ")
		{
		}
	}
}
