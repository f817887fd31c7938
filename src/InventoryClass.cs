using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// The character's bag.
	/// </summary>
	public class InventoryClass
	{
		/// <summary>
		/// The 80 bag slots; an empty slot has ItemID 0.
		/// </summary>
		public List<InventoryItem> AllItems = new List<InventoryItem>();

		/// <summary>
		/// Fills the bag with 80 empty slots.
		/// </summary>
		public InventoryClass()
		{
			for (int i = 0; i < 80; i++)
			{
				AllItems.Add(new InventoryItem());
			}
		}
	}
}
