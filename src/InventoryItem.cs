namespace SydeDex
{
	/// <summary>
	/// One bag slot.
	/// </summary>
	public class InventoryItem
	{
		/// <summary>
		/// 0 for an empty slot.
		/// </summary>
		public int ItemID;
		/// <summary>
		/// How many the stack holds.
		/// </summary>
		public int ItemCount;
		/// <summary>
		/// The item's name; empty for an empty slot.
		/// </summary>
		public string ItemName = "";
		/// <summary>
		/// The map a treasure map leads to; 0 until it is identified.
		/// </summary>
		public int BTDMapID;
		/// <summary>
		/// X of the treasure on its map.
		/// </summary>
		public int BTDposX;
		/// <summary>
		/// Y of the treasure on its map.
		/// </summary>
		public int BTDposY;
	}
}
