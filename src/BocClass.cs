using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// The bags and gathering nodes on the ground around the character, and the bag window's items.
	/// </summary>
	public class BocClass
	{
		/// <summary>
		/// Everything on the ground in sight.
		/// </summary>
		public List<NewBoc> AllBocs = new List<NewBoc>();
		/// <summary>
		/// The bags already opened: a ring of ten slots that CurrentPickedIndex walks.
		/// </summary>
		public List<NewBoc> PickedBocList = new List<NewBoc>();
		/// <summary>
		/// The ring slot the next opened bag is written to.
		/// </summary>
		public int CurrentPickedIndex;
		/// <summary>
		/// The items of the bag window that is showing.
		/// </summary>
		public List<BocItem> AllItems = new List<BocItem>();

		/// <summary>
		/// Fills the ring with ten empty slots.
		/// </summary>
		public BocClass()
		{
			for (int i = 0; i < 10; i++)
			{
				PickedBocList.Add(new NewBoc());
			}
		}
	}
}
