namespace SydeDex
{
	/// <summary>
	/// One item in the bag window that is showing.
	/// </summary>
	public class BocItem
	{
		/// <summary>
		/// The item's kind.
		/// </summary>
		public int ItemID;
		/// <summary>
		/// First half of the item's GUID, which the pick packet names.
		/// </summary>
		public int itemGUID1;
		/// <summary>
		/// Second half of the item's GUID.
		/// </summary>
		public int itemGUID2;
	}
}
