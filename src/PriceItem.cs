namespace SydeDex
{
	/// <summary>
	/// One entry of the price list: a package of a feature.
	/// </summary>
	public class PriceItem
	{
		/// <summary>
		/// The feature, e.g. "tnq12".
		/// </summary>
		public string Key = "";
		/// <summary>
		/// The package's time slot.
		/// </summary>
		public int Slot;
		/// <summary>
		/// The package's count.
		/// </summary>
		public int SlotCount;
		/// <summary>
		/// The price; 0 or less is free.
		/// </summary>
		public double Price;
		/// <summary>
		/// The price as shown.
		/// </summary>
		public string PriceDisplay = "";
		/// <summary>
		/// The package's name as shown.
		/// </summary>
		public string ItemDisplay = "";
	}
}
