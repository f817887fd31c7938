namespace SydeDex
{
	/// <summary>
	/// One bag item that an account uses again and again.
	/// </summary>
	public class ItemToUse
	{
		/// <summary>
		/// The item's name.
		/// </summary>
		public string Name = "";
		/// <summary>
		/// Seconds between two uses.
		/// </summary>
		public int DelaySeconds;
	}
}
